/*
 * Backs the software-improvement page of the setup wizard, where the user opts in or out of
 * participation, and records that choice in the current user's registry. The page starts opted in:
 * the constructor calls handleCheckboxCommand(true), which sets IsChecked and writes a DWORD value
 * of 1 before the view shows. Every later checkbox change goes through DocumentCBCommand to that
 * same method, so the registry follows each toggle at once rather than waiting for Next. Next is
 * enabled from the start, and NextCommand sends either the beta disclaimer or the progress page,
 * depending on the shared model's IsBetaSetup flag.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.CommandWpf;
using GalaSoft.MvvmLight.Messaging;
using System.Windows.Input;
using GALRALIX.CADCAM.Setup.Models;
using CustomBaRes = GALRALIX.CADCAM.Setup.Resources.CustomBaRes;
using CustomBaSysRes = GALRALIX.CADCAM.Setup.Resources.CustomBaSysRes;
using CommonServiceLocator;
using System.Windows;
using Microsoft.Win32;

namespace GALRALIX.CADCAM.Setup.ViewModels
{
    internal class QualityImprovementViewModel : ViewModelBase, IPageViewModel
    {
        #region Commands

        private ICommand nextCommand;
        public ICommand NextCommand
        {
            get
            {
                // Lazily created and cached, with no canExecute delegate, so it runs whatever the
                // checkbox state.
                if (nextCommand == null)
                {
                    nextCommand = new RelayCommand(nextPage);
                }
                return nextCommand;
            }
        }

        private ICommand documentCBCommand;
        public ICommand DocumentCBCommand
        {
            get
            {
                if (documentCBCommand == null)
                {
                    // Receives the checkbox state as a bool; each invocation both updates
                    // IsChecked and rewrites the registry value.
                    documentCBCommand = new RelayCommand<bool>((p) => handleCheckboxCommand(p));
                }
                return documentCBCommand;
            }
        }

        #endregion
        #region Properties
        private BootstrapperApplicationModel baModel { get; set; }

        #endregion


        #region Propertiesimplementation

        public string Name { get { return "QualityImprovementVM"; } }

        private string labelContent = CustomBaRes.SOFTWARE_IMPROVEMENT_VM_LABEL;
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

        private string documentLabelContent = CustomBaRes.SOFTWARE_IMPROVEMENT_VM_INSTRUCTION;
        public string DocumentLabelContent
        {
            get
            {
                return documentLabelContent;
            }
            set
            {
                // This setter raises PropertyChanged on every assignment, even when the text is
                // unchanged.
                documentLabelContent = value;
                RaisePropertyChanged("DocumentLabelContent");
            }
        }
        /// <summary>
        /// RTF markup from CustomBaSysRes, loaded when the instance is created and shown as a
        /// document rather than plain text.
        /// </summary>
        private string documentRtf = CustomBaSysRes.QUALITY_IMPROVEMENT_RTF;
        public string DocumentRtf
        {
            get
            {
                return documentRtf;
            }
            set
            {
                documentRtf = value;
                RaisePropertyChanged("DocumentRtf");
            }
        }

        /// <summary>
        /// The private setter means the view cannot write this through the property; changes arrive
        /// only through DocumentCBCommand and the constructor.
        /// </summary>
        private bool isChecked;
        public bool IsChecked
        {
            get
            {
                return isChecked;
            }

            private set
            {
                if (isChecked != value)
                {
                    isChecked = value;
                    RaisePropertyChanged("IsChecked");
                }
            }
        }

        private string documentCBContent = CustomBaRes.SOFTWARE_IMPROVEMENT_VM_CHECKBOX_TEXT;
        public string DocumentCBContent
        {
            get
            {
                return documentCBContent;
            }
            set
            {
                documentCBContent = value;
                RaisePropertyChanged("DocumentCBContent");
            }
        }

        private string stepText = CustomBaRes.SOFTWARE_IMPROVEMENT_VM_STEPTEXT;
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

        private string nextLabelContent = CustomBaRes.NEXT_TEXT;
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

        private Visibility nextVisibility;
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

        /// <summary>
        /// Starts true and nothing in this class changes it, so Next is available whether or not
        /// the box is ticked.
        /// </summary>
        private bool nextIsEnabled = true;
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

        public QualityImprovementViewModel()
        {
            baModel = ServiceLocator.Current.GetInstance<BootstrapperApplicationModel>();
            // Runs at construction, so the value 1 is written as soon as the previous page builds
            // this view model, even if the user never touches the box.
            handleCheckboxCommand(true);
        }

        #region Private Methods
        private void handleCheckboxCommand(bool isChecked)
        {
            // IsChecked is updated before the registry write, so if the write throws, the property
            // already shows the new state.
            IsChecked = isChecked;
            setSoftwareImprovementParticipation(isChecked);
        }       

        /// <summary>
        /// Set registry value recording whether the user participates in software improvement
        /// </summary>
        /// <param name="isChecked">True if user participates</param>
        private void setSoftwareImprovementParticipation(bool isChecked)
        {
            // Opens HKEY_CURRENT_USER in its 64-bit view; the using blocks dispose both handles,
            // also when SetValue throws.
            using (RegistryKey registryHKCU = RegistryKey.OpenBaseKey(RegistryHive.CurrentUser, RegistryView.Registry64))
            {
                // CreateSubKey opens the key if it exists and creates it otherwise, writable
                // because of the true argument; the null check skips the write when no key comes
                // back.
                using (var key = registryHKCU.CreateSubKey(@"Software\Evvovik Dental Systems\CADCAM\Common\Settings", true))
                {
                    if (key != null)
                    {
                        // Stores a DWORD of 1 when participating and 0 when not, e.g. unticking
                        // the box writes 0 over the earlier 1.
                        if (isChecked)
                        {
                            key.SetValue("ParticipateSoftwareImprovement", 1, RegistryValueKind.DWord);
                        }
                        else
                        {
                            key.SetValue("ParticipateSoftwareImprovement", 0, RegistryValueKind.DWord);
                        }
                    }
                }

            }

        }

        private void nextPage()
        {
            // Beta setups show the disclaimer page next, which itself chooses between progress and
            // license check; non-beta setups go straight to progress.
            if (baModel.IsBetaSetup)
            {
                this.MessengerInstance.Send(new NotificationMessage<ViewModelBase>(new BetaDisclaimerViewModel(), "nextPage"));
            }
            else
            {
                this.MessengerInstance.Send(new NotificationMessage<ViewModelBase>(new ProgressViewModel(), "nextPage"));
            }
        }

        #endregion
    }
}
