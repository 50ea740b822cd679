/*
 * Shows an analytics consent page with an RTF document and a checkbox that starts checked. On Next
 * it turns the checkbox state into a SetAnalyticsParticipation or TryDeleteAnalyticsJson call on
 * the shared model's Analytics before moving on. The checkbox command is the only thing that
 * changes IsChecked. After the consent step, navigation reads the shared model: a cancelled run
 * goes to the error page. Otherwise the run mode and FinalResult choose between the error,
 * uninstall result and result pages, each sent as a new view model over the default Messenger.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.CommandWpf;
using CommonServiceLocator;
using GALRALIX.CADCAM.Setup.Models;
using GALRALIX.CADCAM.Setup.Resources;
using System.Windows.Input;
using System.Windows;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using GalaSoft.MvvmLight.Messaging;
using System.Windows.Resources;
using System.Windows.Controls;

namespace GALRALIX.CADCAM.Setup.ViewModels
{
    class SetupAnalyticsViewModel : ViewModelBase, IPageViewModel
    {

        #region Members
        private BootstrapperApplicationModel baModel { get; set; }
        
        private ICommand checkboxCommand;
        private ICommand nextCommand;
        private string labelContent = CustomBaRes.SETUP_ANALYTICS_VM_LABEL;
        private string textBoxLabelContent = CustomBaRes.SETUP_ANALYTICS_VM_INSTRUCTION;
        /// <summary>
        /// RTF content from a system resource string, exposed unchanged through Document.
        /// </summary>
        private string document = CustomBaSysRes.SETUP_ANALYTICS_RTF;
        private string checkboxContent = CustomBaRes.SETUP_ANALYTICS_VM_CHECKBOX_TEXT;
        
        /// <summary>
        /// Never assigned in this class, so this and nextVisibility keep the enum default
        /// Visibility.Visible.
        /// </summary>
        private Visibility checkboxVisibility;
        /// <summary>
        /// Consent starts checked, so pressing Next without touching the box calls
        /// SetAnalyticsParticipation.
        /// </summary>
        private bool isChecked = true;

        private string stepText = CustomBaRes.SETUP_ANALYTICS_VM_STEPTEXT;
        private string nextLabelContent = CustomBaRes.NEXT_TEXT;
        private Visibility nextVisibility;
        private bool nextIsEnabled = true;
        #endregion

        #region Constructor
        public SetupAnalyticsViewModel()
        {
            this.baModel = ServiceLocator.Current.GetInstance<BootstrapperApplicationModel>();
        }
        #endregion

        #region Properties, Commands
        public ICommand CheckboxCommand
        {
            get
            {
                if (this.checkboxCommand == null)
                {
                    // RelayCommand<bool> expects the view to pass the checkbox state as a bool
                    // command parameter, which the handler copies into IsChecked.
                    this.checkboxCommand = new RelayCommand<bool>((p) => this.handleCheckboxCommand(p));
                }
                return this.checkboxCommand;
            }

        }
        public ICommand NextCommand
        {
            get
            {
                if (this.nextCommand == null)
                {
                    this.nextCommand = new RelayCommand(this.nextPage);
                }
                return this.nextCommand;
            }
        }

        public string Name => "SetupAnalyticsVM";
        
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
                    RaisePropertyChanged("LabelContent");
                }
            }
        }
        public string TextBoxLabelContent
        {
            get
            {
                return textBoxLabelContent;
            }
            set
            {
                if (textBoxLabelContent != value)
                {
                    textBoxLabelContent = value;
                    RaisePropertyChanged("TextBoxLabelContent");
                }
            }
        }
        public string Document
        {
            get
            {
                return document;
            }
            // Unlike the other setters, this one raises PropertyChanged even when the value is
            // unchanged.
            set
            {
                document = value;
                RaisePropertyChanged("Document");
            }
        }
        public string CheckboxContent
        {
            get
            {
                return checkboxContent;
            }
            set
            {
                if (checkboxContent != value)
                {
                    checkboxContent = value;
                    RaisePropertyChanged("CheckboxContent");
                }
            }
        }
        public Visibility CheckboxVisibility
        {
            get
            {
                return checkboxVisibility;
            }
            private set
            {
                if (checkboxVisibility != value)
                {
                    checkboxVisibility = value;
                    RaisePropertyChanged("CheckboxVisibility");
                }
            }
        }
        public bool IsChecked
        {
            get
            {
                return isChecked;
            }
            // The private setter means only handleCheckboxCommand changes it.
            private set
            {
                if (isChecked != value)
                {
                    isChecked = value;
                    RaisePropertyChanged("IsChecked");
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
                    RaisePropertyChanged("StepText");
                }
            }
        }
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
                    RaisePropertyChanged("NextLabelContent");
                }
            }
        }
        public Visibility NextVisibility
        {
            get
            {
                return nextVisibility;
            }
            private set
            {
                if (nextVisibility != value)
                {
                    nextVisibility = value;
                    RaisePropertyChanged("NextVisibility");
                }
            }
        }
        public bool NextIsEnabled
        {
            get
            {
                return nextIsEnabled;
            }
            private set
            {
                if (nextIsEnabled != value)
                {
                    nextIsEnabled = value;
                    RaisePropertyChanged("NextIsEnabled");
                }
            }
        }


        #endregion

        #region Private Methods
        private void handleCheckboxCommand(bool isChecked)
        {
            this.IsChecked = isChecked;
        }

        /// <summary>
        /// The consent choice is applied first, so it takes effect even when the run was cancelled
        /// and the error page follows.
        /// </summary>
        private void nextPage()
        {
            if (IsChecked)
            {
                this.baModel.Analytics.SetAnalyticsParticipation();
            }
            else
            {
                this.baModel.Analytics.TryDeleteAnalyticsJson();
            }

            // Cancellation overrides run mode and result: it is logged at debug level and the
            // error page is shown.
            if (this.baModel.Cancelled)
            {
                this.baModel.LogMessage(LogLevel.Debug, "baModel.Cancelled = true");
                this.baModel.LogMessage(LogLevel.Debug, "Message: NextPage ErrorView");
                Messenger.Default.Send(new NotificationMessage<ViewModelBase>(new ErrorViewModel(), "nextPage"));
                return;
            }

            // Only Uninstall and Install are handled; for any other run mode no message is sent
            // and this page stays on screen.
            switch (this.baModel.BaRunMode)
            {
                case LaunchAction.Uninstall:
                    // FinalResult values 0 and 3010 count as success. For example, 3010 leads to
                    // the uninstall result page, while 5 leads to the error page.
                    if (this.baModel.FinalResult != 0 && 3010 != this.baModel.FinalResult)
                    {
                        Messenger.Default.Send(new NotificationMessage<ViewModelBase>(new ErrorViewModel(), "nextPage"));
                        break;
                    }
                    else
                    {
                        Messenger.Default.Send(new NotificationMessage<ViewModelBase>(new UninstallResultViewModel(), "nextPage"));
                        break;
                    }

                case LaunchAction.Install:
                    // Uses the same success rule as uninstall, but success goes to the install
                    // result page.
                    if (this.baModel.FinalResult != 0 && 3010 != this.baModel.FinalResult)
                    {
                        Messenger.Default.Send(new NotificationMessage<ViewModelBase>(new ErrorViewModel(), "nextPage"));
                        break;
                    }
                    else
                    {
                        Messenger.Default.Send(new NotificationMessage<ViewModelBase>(new ResultViewModel(), "nextPage"));
                        break;
                    }
            }
        }

        #endregion
    }
}
