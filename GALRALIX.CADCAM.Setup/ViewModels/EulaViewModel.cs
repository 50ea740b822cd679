/*
 * Backs the license-agreement page of the setup wizard, exposing resource-based labels, the
 * agreement as RTF text and two bound commands. DocumentCBCommand copies the acceptance checkbox
 * state into NextIsEnabled, which starts false. NextCommand always moves on to the
 * quality-improvement page by broadcasting a new QualityImprovementViewModel through the
 * messenger. There is no branching here, so every run that accepts the agreement reaches the same
 * next page.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.CommandWpf;
using GalaSoft.MvvmLight.Messaging;
using System.Windows.Input;
using GALRALIX.CADCAM.Setup.Models;
using System.Windows;
using CustomBaRes = GALRALIX.CADCAM.Setup.Resources.CustomBaRes;
using CustomBaSysRes = GALRALIX.CADCAM.Setup.Resources.CustomBaSysRes;
using CommonServiceLocator;

namespace GALRALIX.CADCAM.Setup.ViewModels
{
    internal class EulaViewModel : ViewModelBase, IPageViewModel
    {
        #region Commands

        private ICommand nextCommand;
        public ICommand NextCommand
        {
            get
            {
                // Created lazily and cached; without a canExecute delegate the command executes
                // even while NextIsEnabled is false.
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
                    // The bool argument is the checkbox state passed as the command parameter, so
                    // a tick yields true and enables Next.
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

        public string Name { get { return "EulaVM"; } }

        /// <summary>
        /// Labels come from CustomBaRes while the agreement body comes from CustomBaSysRes, so
        /// captions and the document live in separate resource classes.
        /// </summary>
        private string labelContent = CustomBaRes.LICENSE_AGREEMENT_VM_LABEL;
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
        private string documentLabelContent = CustomBaRes.LICENSE_AGREEMENT_VM_INSTRUCTION;
        public string DocumentLabelContent
        {
            get
            {
                return documentLabelContent;
            }
            set
            {
                // Unlike LabelContent, this setter raises PropertyChanged even when the assigned
                // value is unchanged.
                documentLabelContent = value;
                RaisePropertyChanged("DocumentLabelContent");
            }
        }

        /// <summary>
        /// Raw RTF markup for the agreement, read from the resource class once when the instance is
        /// created.
        /// </summary>
        private string documentRtf = CustomBaSysRes.EULA_RTF;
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

        private string documentCBContent = CustomBaRes.LICENSE_AGREEMENT_VM_CHECKBOX_TEXT;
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

        private string stepText = CustomBaRes.LICENSE_AGREEMENT_VM_STEPTEXT;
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

        /// <summary>
        /// Not assigned anywhere in this class, so it stays at the enum default,
        /// Visibility.Visible.
        /// </summary>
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
        /// False until the agreement box is ticked, so every newly built page starts with Next
        /// disabled.
        /// </summary>
        private bool nextIsEnabled;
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

        public EulaViewModel()
        {
            // The model is taken from the global service locator, which therefore has to be set up
            // before this page is built.
            baModel = ServiceLocator.Current.GetInstance<BootstrapperApplicationModel>();
        }

        #region Private Methods
        /// <summary>
        /// Sets NextIsEnabled to the checkbox state, so unticking after ticking disables Next
        /// again.
        /// </summary>
        private void handleCheckboxCommand(bool isChecked)
        {
            if (isChecked)
            {
                NextIsEnabled = true;
            }
            else
            {
                NextIsEnabled = false;
            }
        }

        private void nextPage()
        {
            // Each press builds a new instance, and its constructor already writes the
            // participation registry value before the message is even sent.
            this.MessengerInstance.Send(new NotificationMessage<ViewModelBase>(new QualityImprovementViewModel(), "nextPage"));
        }
        #endregion // Private Methods
    }
}
