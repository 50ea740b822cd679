/*
 * Drives the page shown when setup ends without success. The constructor resolves the
 * BootstrapperApplicationModel from the service locator and fills the page texts according to
 * whether the run was cancelled or failed. The checkbox command keeps the instruction's visibility
 * and the collectLogs flag matching the box. The Next command, labelled with the close text, calls
 * getLogs when collectLogs is set and may start the analytics log collector before broadcasting a
 * "close" notification.
 */
using GALRALIX.CADCAM.Setup.Models;
using GALRALIX.CADCAM.Setup.Resources;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.CommandWpf;
using GalaSoft.MvvmLight.Messaging;
using CommonServiceLocator;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using System;
using System.Windows;
using System.Windows.Input;

namespace GALRALIX.CADCAM.Setup.ViewModels
{
    internal class ErrorViewModel : ViewModelBase, IPageViewModel
    {
        #region Backing fields ................................................................................................
        private ICommand checkboxCommand;
        private ICommand nextCommand;
        /// <summary>
        /// Starts hidden, and only the failure path in the constructor makes it visible.
        /// </summary>
        private Visibility checkboxVisibility = Visibility.Hidden;
        /// <summary>
        /// Starts ticked, which matches collectLogs being turned on for a failure, so the box and
        /// the flag agree before the user touches it.
        /// </summary>
        private bool isChecked = true;
        private string stepText = CustomBaRes.ERROR_VM_STEPTEXT;
        private string errorText = String.Empty;
        private Visibility errorInstructionVisibility = Visibility.Hidden;
        private string errorInstruction = String.Empty;
        private string checkboxContent = CustomBaRes.ERROR_VM_CHECKBOXCONTENT;
        private string nextLabelContent = CustomBaRes.CLOSE_TEXT;
        /// <summary>
        /// Left at the enum default, Visibility.Visible, so the close button shows; no code in this
        /// class changes it.
        /// </summary>
        private Visibility nextVisibility;
        private bool nextIsEnabled = true;
        #endregion

        public ErrorViewModel()
        {
            // Cancelled, FinalResult, BaRunMode, Analytics and the logger are all read from this
            // resolved model.
            baModel = ServiceLocator.Current.GetInstance<BootstrapperApplicationModel>();

            // A cancellation shows its own message and leaves collectLogs false. A failure shows
            // the final result code in the text, turns on log collection and shows the ticked
            // checkbox with its instruction, so the user can opt out.
            if (baModel.Cancelled)
            {
                baModel.LogMessage(LogLevel.Standard, "Setup was cancelled by user.");
                CheckboxVisibility = Visibility.Hidden;
                ErrorText = CustomBaRes.ERROR_VM_CANCELLED_ERRORTEXT;
            }
            else
            {
                collectLogs = true;
                // baModel.FinalResult is passed as the first format argument of the resource text.
                ErrorText = String.Format(CustomBaRes.ERROR_VM_ERRORTEXT, baModel.FinalResult);
                // Later the checkbox command keeps the instruction's visibility in step.
                ErrorInstruction = CustomBaRes.ERROR_VM_ERRORINSTRUCTION;
                CheckboxVisibility = Visibility.Visible;
                ErrorInstructionVisibility = Visibility.Visible;
            }
        }
        
        #region Commands ......................................................................................................
        /// <summary>
        /// Created on first read and cached. The bound checkbox is expected to pass its ticked
        /// state as a bool command parameter, which RelayCommand&lt;bool&gt; hands to
        /// handleCheckboxCommand.
        /// </summary>
        public ICommand CheckboxCommand
        {
            get
            {
                if (checkboxCommand == null)
                {
                    checkboxCommand = new RelayCommand<bool>((p) => handleCheckboxCommand(p));
                }
                return checkboxCommand;
            }
        }

        /// <summary>
        /// Lazily created and cached like CheckboxCommand, so bindings always receive the same
        /// instance.
        /// </summary>
        public ICommand NextCommand
        {
            get
            {
                if (nextCommand == null)
                {
                    nextCommand = new RelayCommand(() => closeSetup());
                }
                return nextCommand;
            }
        }
        #endregion

        #region Properties ....................................................................................................
        /// <summary>
        /// Fixed identifier this page reports through IPageViewModel.
        /// </summary>
        public string Name
        {
            get
            {
                return "ErrorVM";
            }
        }

        /// <summary>
        /// Like the other properties, the setter raises PropertyChanged only when the value
        /// actually changes; the visibility setters are private, so only this class shows or hides
        /// elements.
        /// </summary>
        public Visibility CheckboxVisibility
        {
            get { return checkboxVisibility; }
            private set
            {
                if(checkboxVisibility != value)
                {
                    checkboxVisibility = value;
                    RaisePropertyChanged("CheckboxVisibility");
                }
            }
        }

        public bool IsChecked
        {
            get { return isChecked; }
            private set
            {
                if(isChecked != value)
                {
                    isChecked = value;
                    RaisePropertyChanged("IsChecked");
                }
            }
        }

        public string StepText
        {
            get { return stepText; }
            set
            {
                if(stepText != value)
                {
                    stepText = value;
                    RaisePropertyChanged("StepText");
                }
            }
        }

        public string ErrorText
        {
            get { return errorText; }
            set
            {
                if(errorText != value)
                {
                    errorText = value;
                    RaisePropertyChanged("ErrorText");
                }
            }
        }

        public Visibility ErrorInstructionVisibility
        {
            get { return errorInstructionVisibility; }
            private set
            {
                if(errorInstructionVisibility != value)
                {
                    errorInstructionVisibility = value;
                    RaisePropertyChanged("ErrorInstructionVisibility");
                }
            }
        }

        public string ErrorInstruction
        {
            get { return errorInstruction; }
            set
            {
                if(errorInstruction != value)
                {
                    errorInstruction = value;
                    RaisePropertyChanged("ErrorInstruction");
                }
            }
        }

        public string CheckboxContent
        {
            get { return checkboxContent; }
            set
            {
                if(checkboxContent != value)
                {
                    checkboxContent = value;
                    RaisePropertyChanged("CheckboxContent");
                }
            }
        }

        public string NextLabelContent
        {
            get { return nextLabelContent; }
            set
            {
                if(nextLabelContent != value)
                {
                    nextLabelContent = value;
                    RaisePropertyChanged("NextLabelContent");
                }
            }
        }

        public Visibility NextVisibility
        {
            get { return nextVisibility; }
            private set
            {
                if(nextVisibility != value)
                {
                    nextVisibility = value;
                    RaisePropertyChanged("NextVisibility");
                }
            }
        }

        public bool NextIsEnabled
        {
            get { return nextIsEnabled; }
            private set
            {
                if(nextIsEnabled != value)
                {
                    nextIsEnabled = value;
                    RaisePropertyChanged("NextIsEnabled");
                }
            }
        }
        #endregion

        #region Private runtime props
        private BootstrapperApplicationModel baModel { get; set; }

        private bool collectLogs { get; set; }
        #endregion

        #region Private methods................................................................................................
        private void getLogs()
        {
        }

        /// <summary>
        /// Keeps three pieces of state in step with the box: ticking shows the instruction and
        /// turns log collection on, while unticking hides it and turns collection off. The box is
        /// only visible on the failure path, so a cancelled run keeps collectLogs false.
        /// </summary>
        private void handleCheckboxCommand(bool isChecked)
        {
            IsChecked = isChecked;

            if (IsChecked)
            {
                ErrorInstructionVisibility = Visibility.Visible;
                collectLogs = true;
            }
            else
            {
                ErrorInstructionVisibility = Visibility.Hidden;
                collectLogs = false;
            }
        }

        /// <summary>
        /// Runs when the user presses the close button. The close notification is sent last, after
        /// the log and analytics steps have returned.
        /// </summary>
        private void closeSetup()
        {
            if(collectLogs)
            {
                getLogs();
            }

            // The analytics log collector runs only if the user takes part in analytics and setup
            // ran as an install or an uninstall, both passing true. Any other launch action falls
            // through to default and skips it.
            if(baModel.Analytics.ParticipateAnalytics)
            {
                switch (baModel.BaRunMode)
                {
                    case LaunchAction.Install:
                        baModel.Analytics.RunLogCollector(true);
                        break;
                    case LaunchAction.Uninstall:
                        baModel.Analytics.RunLogCollector(true);
                        break;
                    default:
                        break;
                }
            } 
            
            // Broadcast on the default messenger with the text "close" to every recipient
            // registered for NotificationMessage.
            Messenger.Default.Send<NotificationMessage>(new NotificationMessage("close"));
        }
        #endregion
    }
}
