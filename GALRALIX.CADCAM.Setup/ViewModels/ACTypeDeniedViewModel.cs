/*
 * Backs a setup page that only shows text and offers no way forward. The info, label, step and
 * Next-button captions are read from CustomBaRes when the instance is built. After that they
 * change only through their setters, each of which raises PropertyChanged only when the value
 * really differs. The Next button is hidden at construction, and its command is bound to an empty
 * handler. Name gives the page a fixed identifier through IPageViewModel.
 */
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
    /// ACTypeDeniedViewModel - ViewModel for ACTypeDeniedView
    /// </summary>
    class ACTypeDeniedViewModel : ViewModelBase, IPageViewModel
    {
        #region Members
        private ICommand nextCommand;
        private Visibility nextVisibility;
        /// <summary>
        /// These four captions are read from the resources once, when the field initializers run. A
        /// later language change does not reach them unless something assigns the public setters.
        /// </summary>
        private string infoText = CustomBaRes.ACTYPE_DENIED_VM_INFOTEXT;
        private string labelContent = CustomBaRes.ACTYPE_DENIED_VM_LABEL;
        private string stepText = CustomBaRes.ACTYPE_DENIED_VM_STEPTEXT;
        private string nextLabelContent = CustomBaRes.NEXT_TEXT;
        /// <summary>
        /// Starts true and has only a private setter, so code outside this class cannot disable the
        /// button.
        /// </summary>
        private bool nextIsEnabled = true;
        #endregion Members

        #region Constructors
        /// <summary>
        /// Public constructor
        /// </summary>
        public ACTypeDeniedViewModel()
        {
            // Hidden, unlike Collapsed, still reserves the button's layout space. The button is
            // hidden from the start because nextPage does nothing on this page.
            NextVisibility = Visibility.Hidden;
        }
        #endregion Constructors

        #region Commands
        public ICommand NextCommand
        {
            get
            {
                // Created on the first read and reused after that, so every binding shares the
                // same RelayCommand instance.
                if (nextCommand == null)
                    nextCommand = new RelayCommand(nextPage);
                return nextCommand;
            }
        }
        #endregion Commands

        #region IPageViewModel
        /// <summary>
        /// A constant string, so each instance of this page reports the same name.
        /// </summary>
        public string Name { get { return "ACTypeDeniedVM"; } }
        #endregion

        #region Public Members
        /// <summary>
        /// View Model Text
        /// </summary>
        public string InfoText
        {
            get
            {
                return infoText;
            }
            set
            {
                // String inequality compares the contents, so assigning an equal text raises no
                // PropertyChanged and causes no redundant rebinding.
                if (infoText != value)
                {
                    infoText = value;
                    RaisePropertyChanged(() => InfoText);
                }
            }
        }

        /// <summary>
        /// Content string to be displayed in label 'lblText'
        /// </summary>
        public string LabelContent
        {
            get
            {
                return labelContent;
            }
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
            get
            {
                return stepText;
            }
            set
            {
                if (stepText != value)
                {
                    stepText = value;
                    RaisePropertyChanged(() => StepText);
                }
            }
        }

        /// <summary>
        /// Content string to be displayed in label 'lblNextText'
        /// </summary>
        public string NextLabelContent
        {
            get
            {
                return nextLabelContent;
            }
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
            // Private so that only this class decides whether Next is shown; bindings can only
            // read it.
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
        /// <summary>
        /// Event handler for 'NextCommand'; does nothing on this page.
        /// </summary>
        private void nextPage()
        {
        }
        #endregion Private Members
    }
}
