/*
 * Backs the first page of the setup window. It reads the shared BootstrapperApplicationModel from
 * the service locator once, in the constructor. When that model reports a downgrade or a missing
 * base version, it swaps the instruction and step texts and hides Next. Otherwise the page keeps
 * its default resource texts, and NextCommand asks the page host, through the MVVM Light
 * messenger, to move on to a new RunningApplicationViewModel. Each bound property raises
 * PropertyChanged only when its value actually changes.
 */
using System.Windows;
using System.Windows.Input;
using CommonServiceLocator;
using GALRALIX.CADCAM.Setup.Models;
using GALRALIX.CADCAM.Setup.Resources;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.CommandWpf;
using GalaSoft.MvvmLight.Messaging;

namespace GALRALIX.CADCAM.Setup.ViewModels
{
    /// <summary>
    /// WelcomeViewModel - ViewModel for WelcomeView, the first page of every run that is not an
    /// uninstall.
    /// </summary>
    class WelcomeViewModel : ViewModelBase, IPageViewModel
    {
        #region Members
        /// <summary>
        /// Created on first read of NextCommand, so every binding gets the same command object.
        /// </summary>
        private ICommand nextCommand;
        /// <summary>
        /// The default value of Visibility is Visible, so Next shows unless the constructor hides
        /// it.
        /// </summary>
        private Visibility nextVisibility;
        private string infoText = CustomBaRes.WELCOME_VM_SETUPINSTRUCTION;
        private string labelContent = CustomBaRes.WELCOME_VM_LABEL;
        private string stepText = CustomBaRes.WELCOME_VM_STEPTEXT;
        private string nextLabelContent = CustomBaRes.NEXT_TEXT;
        /// <summary>
        /// Starts true, and its setter is private, so only this class can change it.
        /// </summary>
        private bool nextIsEnabled = true;
        #endregion Members

        #region Constructors
        /// <summary>
        /// Public constructor
        /// </summary>
        public WelcomeViewModel()
        {
            // The model must already be registered with the locator. Its flags are read once here,
            // so a later change to IsDowngrade or NoBaseVersion does not update the page.
            baModel = ServiceLocator.Current.GetInstance<BootstrapperApplicationModel>();

            // A downgrade, or an update or material pack without its base version, cannot be
            // installed: Next is hidden, so the only way on is Close.
            if (baModel.IsDowngrade || baModel.NoBaseVersion)
            {
                // When both flags are set, the downgrade text wins.
                InfoText = baModel.IsDowngrade ? CustomBaRes.WELCOME_VM_DOWNGRADEINSTRUCTION : CustomBaRes.WELCOME_VM_NOBASEVERSION;
                StepText = CustomBaRes.WELCOME_VM_CLOSE_STEPTEXT;
                // Hidden, unlike Collapsed, keeps the button's space in the layout, so the rest of
                // the page does not shift.
                NextVisibility = Visibility.Hidden;
            }
        }
        #endregion Constructors

        #region Commands
        public ICommand NextCommand
        {
            get
            {
                // A RelayCommand given no canExecute can always run; whether Next is usable rests
                // only on NextVisibility and NextIsEnabled.
                if (nextCommand == null)
                    nextCommand = new RelayCommand(nextPage);
                return nextCommand;
            }
        }
        #endregion Commands

        #region IPageViewModel
        /// <summary>
        /// A fixed identifier that the page host can use to tell pages apart.
        /// </summary>
        public string Name { get { return "WelcomeVM"; } }
        #endregion

        #region Public Members
        /// <summary>
        /// The instruction shown on the page.
        /// </summary>
        public string InfoText
        {
            get { return infoText; }
            set
            {
                // Strings compare by value, so setting the same text again raises no notification.
                if (infoText != value)
                {
                    infoText = value;
                    RaisePropertyChanged(() => InfoText);
                }
            }
        }

        public string LabelContent
        {
            get { return labelContent; }
            set
            {
                if (labelContent != value)
                {
                    labelContent = value;
                    RaisePropertyChanged(() => LabelContent);
                }
            }
        }

        public string StepText
        {
            get { return stepText; }
            set
            {
                if (stepText != value)
                {
                    stepText = value;
                    RaisePropertyChanged(() => StepText);
                }
            }
        }

        public string NextLabelContent
        {
            get { return nextLabelContent; }
            set
            {
                if (nextLabelContent != value)
                {
                    nextLabelContent = value;
                    RaisePropertyChanged(() => NextLabelContent);
                }
            }
        }

        public Visibility NextVisibility
        {
            get { return nextVisibility; }
            // Private, so only the constructor's downgrade or no-base-version branch hides Next.
            private set
            {
                if (nextVisibility != value)
                {
                    nextVisibility = value;
                    RaisePropertyChanged(() => NextVisibility);
                }
            }
        }

        public bool NextIsEnabled
        {
            get { return nextIsEnabled; }
            private set
            {
                if (nextIsEnabled != value)
                {
                    nextIsEnabled = value;
                    RaisePropertyChanged(() => NextIsEnabled);
                }
            }
        }
        #endregion Public Members

        #region Private Members
        private BootstrapperApplicationModel baModel { get; set; }

        /// <summary>
        /// Event handler for 'NextCommand': the install route starts with the running programs.
        /// </summary>
        private void nextPage()
        {
            // Each click builds a fresh RunningApplicationViewModel. Only a recipient registered
            // for NotificationMessage<ViewModelBase> that checks the "nextPage" notification will
            // switch to it.
            MessengerInstance.Send(new NotificationMessage<ViewModelBase>(new RunningApplicationViewModel(), "nextPage"));
        }
        #endregion Private Members
    }
}
