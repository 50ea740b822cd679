/*
 * Backs the beta-disclaimer page of a setup wizard. It exposes display strings taken from resource
 * classes, an RTF disclaimer text and two commands for the view to bind. Ticking the acceptance
 * box runs DisclaimerCommand, which flips NextIsEnabled. NextCommand then picks the following page
 * from the product recorded in the shared BootstrapperApplicationModel. It moves on by
 * broadcasting a newly built page view model through the MVVM Light messenger, and the model must
 * be resolvable from ServiceLocator before this class is constructed.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.CommandWpf;
using GalaSoft.MvvmLight.Messaging;
using System.Windows.Input;
using GALRALIX.CADCAM.Setup.Models;
using System.Windows;
using CustomBaRes = GALRALIX.CADCAM.Setup.Resources.CustomBaRes;
using CustomBaSysRes = GALRALIX.CADCAM.Setup.Resources.CustomBaSysRes;
using GALRALIX.CADCAM.Setup.Enums;
using CommonServiceLocator;

namespace GALRALIX.CADCAM.Setup.ViewModels
{
    internal class BetaDisclaimerViewModel : ViewModelBase, IPageViewModel
    {
        #region Commands

        private ICommand nextCommand;
        public ICommand NextCommand
        {
            get
            {
                // Built on first read and cached, so every binding gets the same command instance;
                // it has no canExecute delegate, so it can run regardless of NextIsEnabled.
                if (nextCommand == null)
                {
                    nextCommand = new RelayCommand(nextPage);
                }
                return nextCommand;
            }
        }

        private ICommand disclaimerCommand;
        public ICommand DisclaimerCommand
        {
            get
            {
                if (disclaimerCommand == null)
                {
                    // The bool parameter carries the checkbox state, e.g. true after the user
                    // ticks the box, and is handed straight to handleCheckboxCommand.
                    disclaimerCommand = new RelayCommand<bool>((p) => handleCheckboxCommand(p));
                }
                return disclaimerCommand;
            }
        }

        #endregion
        #region Propertiesimplementation
        public string Name { get { return "BetaDisclaimerVM"; } }

        /// <summary>
        /// Holds raw RTF markup from the system resource class rather than plain text, so whatever
        /// displays it has to parse RTF.
        /// </summary>
        private string betaDisclaimerRtf = CustomBaSysRes.DISCLAIMER_RTF;
        public string BetaDisclaimerRtf
        {
            get
            {
                return betaDisclaimerRtf;
            }
            set
            {
                betaDisclaimerRtf = value;
                RaisePropertyChanged("BetaDisclaimerRtf");
            }
        }
        private string disclaimerInstruction = CustomBaRes.DISCLAIMER_VM_INSTRUCTION;
        public string DisclaimerInstruction
        {
            get
            {
                return disclaimerInstruction;
            }
            set
            {
                disclaimerInstruction = value;
                RaisePropertyChanged("DisclaimerInstruction");
            }
        }

        private string disclaimerCBContent = CustomBaRes.DISCLAIMER_VM_CHECKBOX_CONTENT;
        public string DisclaimerCBContent
        {
            get
            {
                return disclaimerCBContent;
            }
            set
            {
                disclaimerCBContent = value;
                RaisePropertyChanged("DisclaimerCBContent");
            }
        }

        private string labelContent = CustomBaRes.DISCLAIMER_VM_LABEL;
        public string LabelContent
        {
            get
            {
                return labelContent;
            }
            set
            {
                // Raises PropertyChanged only when the text actually differs, whereas the three
                // setters above raise on every assignment, even of the same value.
                if (labelContent != value)
                {
                    labelContent = value;
                    RaisePropertyChanged("LabelContent");
                }
            }
        }

        private string stepText = CustomBaRes.DISCLAIMER_VM_STEPTEXT;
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
        /// Never assigned in this class, so it keeps the enum default, Visibility.Visible; the
        /// private setter means only this class could change it.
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
        /// Starts false, so a fresh page has Next disabled until the disclaimer box is ticked.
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
        public BetaDisclaimerViewModel()
        {
            // Resolves the shared installer model through the global locator; nextPage reads it
            // later, so the locator must be configured before this page is created.
            baModel = ServiceLocator.Current.GetInstance<BootstrapperApplicationModel>();
        }

        #region Properties
        private BootstrapperApplicationModel baModel { get; set; }
        #endregion

        #region Private Methods
        /// <summary>
        /// Mirrors the checkbox into NextIsEnabled: ticking enables Next and unticking disables it
        /// again, while repeating the same state raises no change event because of the setter's
        /// guard.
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
            // inLab and inLabCAM go straight to the progress page; any other Products value goes
            // through the license check page first.
            if ((baModel.Product == Products.inLab) || (baModel.Product == Products.inLabCAM))
            {
                // A new target view model is built on every Next, so that page starts from its
                // field initialisers; MessengerInstance is the default messenger unless another
                // one was passed to the base constructor.
                this.MessengerInstance.Send(new NotificationMessage<ViewModelBase>(new ProgressViewModel(), "nextPage"));
            }
            else
            {
                this.MessengerInstance.Send(new NotificationMessage<ViewModelBase>(new LicenseCheckViewModel(), "nextPage"));
            }
        }
        #endregion // Private Methods
    }
}
