/*
 * Hosts the current setup page and the shared button bar, and reacts to messenger notifications.
 * Plain NotificationMessages reload the button captions or show and hide the close button. A
 * NotificationMessage<ViewModelBase> named "nextPage" swaps in a new page view model. CloseCommand
 * receives the window's CancelEventArgs. It vetoes closing while the progress page is current, and
 * otherwise broadcasts "close". The window title is built from the BootstrapperApplicationModel
 * taken from the service locator in the constructor.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using GALRALIX.CADCAM.Setup.Models;
using GALRALIX.CADCAM.Setup.Resources;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.CommandWpf;
using GalaSoft.MvvmLight.Messaging;
using CommonServiceLocator;

namespace GALRALIX.CADCAM.Setup.ViewModels
{
    /// <summary>
    /// ApplicationViewModel - ViewModel for ApplicationView that controls the Navigation and the ButtonBar.
    /// </summary>
    class ApplicationViewModel : ViewModelBase
    {
        #region Members
        // Private stuff
        private ICommand closeCommand;
        private ViewModelBase currentPageViewModel;
        private Visibility closeVisibility;
        private string nextText;
        private string closeText;
        #endregion

        #region Constructors
        /// <summary>
        /// Public constructor
        /// </summary>
        public ApplicationViewModel()
        {
            // register message receiver
            MessengerInstance.Register<NotificationMessage>(this, handleChangeMessages);
            // Navigation arrives as its own generic message type, so page changes and the plain
            // string notifications go to separate handlers.
            MessengerInstance.Register<NotificationMessage<ViewModelBase>>(this, handleNavigationMessages);

            // The model must already be registered with the service locator before this view model
            // is built. WindowTitle reads it on every access.
            baModel = ServiceLocator.Current.GetInstance<BootstrapperApplicationModel>();
        }
        #endregion Constructors

        #region Public Commands
        public ICommand CloseCommand
        {
            get
            {
                // The generic RelayCommand passes the window's CancelEventArgs through, so close
                // can cancel the pending close.
                if (closeCommand == null)
                    closeCommand = new RelayCommand<CancelEventArgs>(p => close(p));
                return closeCommand;
            }
        }
        #endregion Public Commands

        #region Public Members
        public ViewModelBase CurrentPageViewModel
        {
            get { return currentPageViewModel; }
            set
            {
                // This is a reference comparison, so sending the page object that is already
                // current raises nothing.
                if (currentPageViewModel != value)
                {
                    currentPageViewModel = value;
                    RaisePropertyChanged(() => CurrentPageViewModel);
                }
            }
        }
        #endregion Public Members

        #region Private Members
        private void updateResources()
        {
            // Both cached captions are reloaded here, in the new language.
            NextText = CustomBaRes.NEXT_TEXT;
            // Both setters raise PropertyChanged only when the text actually differs, which
            // relabels any bound buttons.
            CloseText = CustomBaRes.CLOSE_TEXT;
        }
        private void showClose()
        {
            CloseVisibility = Visibility.Visible;
        }

        private void hideClose()
        {
            // Hidden keeps the button's space in the layout, so the button bar does not shift.
            CloseVisibility = Visibility.Hidden;
        }
        private void close(CancelEventArgs args)
        {
            // An exact type match: only while ProgressViewModel is the current page does the close
            // request get cancelled.
            if(currentPageViewModel.GetType() == typeof(ProgressViewModel))
            {
                // Setting Cancel keeps the window open, and no "close" message is sent.
                args.Cancel = true;
                return;
            }
            // handleChangeMessages has no case for "close", so if it receives this message it
            // passes through the switch without any effect.
            Messenger.Default.Send<NotificationMessage>(new NotificationMessage("close"));
        }

        /// <summary>
        /// Gets the bootstrapper application model.
        /// </summary>
        private BootstrapperApplicationModel baModel { get; set; }
        #endregion Private Members

        #region Private Properties
        private bool skipLicenseCheck { get; set; }
        #endregion Private Properties

        #region Messaging
        /// <summary>
        /// Handles receiving message 
        /// 
        /// Custom BA messages:
        ///
        /// "updateResources" - reloads the localized button texts.
        /// "showClose" - shows the close button.
        /// "hideClose" - hides the close button.
        ///
        /// @param msg Message to handle
        /// </summary>
        private void handleChangeMessages(NotificationMessage msg)
        {
            // Matching is exact and case-sensitive, and any other notification text is ignored.
            switch (msg.Notification)
            {
                case "updateResources":
                    {
                        updateResources();
                        break;
                    }
                case "showClose" :
                    {
                        showClose();
                        break;
                    }
                case "hideClose":
                    {
                        hideClose();
                        break;
                    }
            }
        }

        private void handleNavigationMessages(NotificationMessage<ViewModelBase> msg)
        {
            // An ordinal comparison; a generic message with any other notification leaves the
            // current page unchanged.
            if (String.Equals("nextPage", msg.Notification, StringComparison.Ordinal))
            {
                CurrentPageViewModel = msg.Content;
            }
        }


        #endregion

        #region Public Members
        public Visibility CloseVisibility
        {
            get { return closeVisibility; }
            private set
            {
                if (closeVisibility != value)
                {
                    closeVisibility = value;
                    RaisePropertyChanged(() => CloseVisibility);
                }
            }
        }

        public string WindowTitle
        {
            get
            {
                // Built on each read, with no change notification. For example, a
                // BundleDisplayName of "X" gives "X Setup".
                return baModel.BundleDisplayName + " Setup";
            }
        }

        public string NextText
        {
            get
            {
                // A null or empty cache is refilled from the resources. So storing an empty string
                // through the setter still yields the resource text on the next read.
                if (string.IsNullOrEmpty(nextText))
                {
                    nextText = CustomBaRes.NEXT_TEXT;
                }
                return nextText;
            }
            private set
            {
                if (nextText != value)
                {
                    nextText = value;
                    RaisePropertyChanged(() => NextText);
                }
            }
        }
        public string CloseText
        {
            get
            {
                // Loaded lazily like NextText, and both are replaced later by updateResources.
                if (string.IsNullOrEmpty(closeText))
                {
                    closeText = CustomBaRes.CLOSE_TEXT;
                }
                return closeText;
            }
            private set
            {
                if (closeText != value)
                {
                    closeText = value;
                    RaisePropertyChanged(() => CloseText);
                }
            }
        }
        #endregion

    }// class ApplicationViewModel
}// namespace GALRALIX.CADCAM.Setup.ViewModels
