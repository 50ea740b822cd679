/*
 * Drives the license check page. It runs a license status check in the background and then,
 * depending on the result, lets the user continue, check again, or launch an external
 * LicenseManager program followed by a fresh check. initLicenseCheck is the single entry point for
 * both jobs, with licenseCheckState choosing which one starts. The BackgroundWorker completion
 * handlers update the bound texts on the thread that started the worker. nextPage reads the
 * model's result and the skip checkbox to either send a ProgressViewModel through the messenger or
 * start another round.
 */
using GALRALIX.CADCAM.Setup.Enums;
using GALRALIX.CADCAM.Setup.Models;
using GALRALIX.CADCAM.Setup.Resources;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.CommandWpf;
using GalaSoft.MvvmLight.Messaging;
using CommonServiceLocator;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Input;

namespace GALRALIX.CADCAM.Setup.ViewModels
{
    internal class LicenseCheckViewModel : ViewModelBase, IPageViewModel
    {
        #region Backing fields ................................................................................................
        private ICommand nextCommand;
        private ICommand skipLicenseCheckCommand;
        /// <summary>
        /// Hidden until a result offers the skip option; only NoDongle and DemoLicense show it.
        /// </summary>
        private Visibility checkBoxVisibility = Visibility.Hidden;
        private string infoText = CustomBaRes.LICENSE_CHECK_VM_INFOTEXT;
        private string licenseCheckCBContent = CustomBaRes.LICENSE_CHECK_VM_CHECKBOXCONTENT;
        private string labelContent = CustomBaRes.LICENSE_CHECK_VM_LABEL;
        private string stepText = CustomBaRes.LICENSE_CHECK_VM_STEPTEXT;
        private string nextLabelContent = CustomBaRes.NEXT_TEXT;
        /// <summary>
        /// Defaults to Visibility.Visible; it is hidden while the manager runs and shown again when
        /// it closes.
        /// </summary>
        private Visibility nextVisibility;
        /// <summary>
        /// Next starts disabled and is enabled only when a status check finishes, so the button
        /// stays off while the first check runs.
        /// </summary>
        private bool nextIsEnabled = false;
        #endregion

        public LicenseCheckViewModel()
        {
            baModel = ServiceLocator.Current.GetInstance<BootstrapperApplicationModel>();
            licenseCheckModel = new LicenseCheckModel();
            
            // Starts the first check at once; the state is still unkown here, so initLicenseCheck
            // takes its checking branch.
            initLicenseCheck();
        }

        #region Commands ......................................................................................................
        public ICommand NextCommand
        {
            get
            {
                if (nextCommand == null)
                {
                    nextCommand = new RelayCommand(() => nextPage());
                }
                return nextCommand;
            }
        }

        public ICommand SkipLicenseCheckCommand
        {
            get
            {
                if (skipLicenseCheckCommand == null)
                {
                    // The checkbox's ticked state arrives as the bool parameter and only sets
                    // skipLicenseCheck; nothing moves on until Next is pressed.
                    skipLicenseCheckCommand = new RelayCommand<bool>((p) => 
                    { 
                        handleCheckboxCommand(p);
                    });
                }
                return skipLicenseCheckCommand;
            }
        }
        #endregion

        #region Properties ....................................................................................................
        public string Name
        {
            get
            {
                return "LicenseCheckVM";
            }
        }

        public Visibility CheckBoxVisibility
        {
            get { return checkBoxVisibility; }
            set
            {
                if(checkBoxVisibility != value)
                {
                    checkBoxVisibility = value;
                    RaisePropertyChanged("CheckBoxVisibility");
                }
            }
        }

        /// <summary>
        /// Unlike most other text setters here, InfoText and LicenseCheckCBContent raise
        /// PropertyChanged on every assignment, even when the value is unchanged.
        /// </summary>
        public string InfoText
        {
            get { return infoText; }
            set 
            { 
                infoText = value; 
                RaisePropertyChanged("InfoText"); 
            }
        }

        public string LicenseCheckCBContent
        {
            get { return licenseCheckCBContent; }
            set
            {
                licenseCheckCBContent = value;
                RaisePropertyChanged("LicenseCheckCBContent");
            }
        }

        public string LabelContent
        {
            get { return labelContent; }
            set
            {
                if(labelContent != value)
                {
                    labelContent = value;
                    RaisePropertyChanged("LabelContent");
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

        private LicenseCheckModel licenseCheckModel { get; set; }

        private LicenseCheckResult licenseCheckResult { get; set; } = LicenseCheckResult.unkown;

        /// <summary>
        /// Selects the job initLicenseCheck starts: RunLicenseManager launches the manager, and any
        /// other value runs a status check. It becomes CheckLicenses when a job starts and
        /// LicensesChecked when a check ends; only nextPage sets RunLicenseManager.
        /// </summary>
        private LicenseCheckState licenseCheckState { get; set; } = LicenseCheckState.unkown;

        private bool skipLicenseCheck { get; set; }
        #endregion

        #region Private methods................................................................................................

        /// <summary>
        /// Hides the checkbox, then starts one of two background jobs. For example, after Next on
        /// an ArgesDongle result, nextPage sets RunLicenseManager; this method hides Next, switches
        /// the state to CheckLicenses and starts the manager. When the manager exits,
        /// onLicenseManagerClosed calls back here, the else branch runs the status check, and its
        /// completion sets LicensesChecked and fills the result texts.
        /// </summary>
        private void initLicenseCheck()
        {
            CheckBoxVisibility = Visibility.Hidden;

            if (licenseCheckState == LicenseCheckState.RunLicenseManager)
            {
                LabelContent = String.Empty;
                InfoText = CustomBaRes.LICENSE_CHECK_VM_RUNLM_INFOTEXT;
                StepText = CustomBaRes.LICENSE_CHECK_VM_RUNLM_STEPTEXT;
                // Next is hidden while the external program is open; onLicenseManagerClosed shows
                // it again.
                NextVisibility = Visibility.Hidden;

                BackgroundWorker bgWorkerLmRun = new BackgroundWorker();
                bgWorkerLmRun.DoWork += new DoWorkEventHandler(doWork_RunLicenseManager);
                bgWorkerLmRun.RunWorkerCompleted += new RunWorkerCompletedEventHandler(onLicenseManagerClosed);

                if(!bgWorkerLmRun.IsBusy)
                {
                    // The state is switched before the worker starts, so the follow-up call from
                    // onLicenseManagerClosed takes the checking branch instead of launching the
                    // manager again.
                    licenseCheckState = LicenseCheckState.CheckLicenses;
                    bgWorkerLmRun.RunWorkerAsync();
                }
            }
            else
            {
                LabelContent = String.Empty;
                InfoText = CustomBaRes.LICENSE_CHECK_VM_CHECKING_INFOTEXT;
                StepText = String.Empty;

                BackgroundWorker bgWorkerLmCheck = new BackgroundWorker();
                bgWorkerLmCheck.DoWork += new DoWorkEventHandler(doWork_CheckLicenseStatus);
                bgWorkerLmCheck.RunWorkerCompleted += new RunWorkerCompletedEventHandler(onLicenseCheckDone);

                if(!bgWorkerLmCheck.IsBusy)
                {
                    licenseCheckState = LicenseCheckState.CheckLicenses;
                    bgWorkerLmCheck.RunWorkerAsync();
                }
            }
        }

        /// <summary>
        /// Runs on a worker thread and only calls the model. The result is read later from
        /// licenseCheckModel.LicenseCheckResult by the completion handler and nextPage, and no
        /// bound property is touched here.
        /// </summary>
        private void doWork_CheckLicenseStatus(object sender, DoWorkEventArgs e)
        {
            licenseCheckModel.CheckLicenseStatus();
        }

        /// <summary>
        /// Runs when the status check ends. For every result it hides the checkbox and enables
        /// Next; then each listed result clears the label and sets its own info and step text.
        /// NoDongle and DemoLicense also show the skip checkbox, each with its own caption. An
        /// unlisted result leaves the checking texts from initLicenseCheck in place.
        /// </summary>
        private void onLicenseCheckDone(object sender, RunWorkerCompletedEventArgs e)
        {
            licenseCheckState = LicenseCheckState.LicensesChecked;
            CheckBoxVisibility = Visibility.Hidden;
            NextIsEnabled = true;

            switch (licenseCheckModel.LicenseCheckResult)
            {
                case LicenseCheckResult.NoDongle:
                    LabelContent = String.Empty;
                    InfoText = CustomBaRes.LICENSE_CHECK_VM_NODONGLE_INFOTEXT;
                    CheckBoxVisibility = Visibility.Visible;
                    LicenseCheckCBContent = CustomBaRes.LICENSE_CHECK_VM_CHECKBOXCONTENT;
                    StepText = CustomBaRes.LICENSE_CHECK_VM_NODONGLE_STEPTEXT;
                    break;
                case LicenseCheckResult.ArgesDongle:
                    LabelContent = String.Empty;
                    InfoText = CustomBaRes.LICENSE_CHECK_VM_ARGES_INFOTEXT;
                    StepText = CustomBaRes.LICENSE_CHECK_VM_ARGES_STEPTEXT;
                    break;
                case LicenseCheckResult.NoBaseLicense:
                    LabelContent = String.Empty;
                    InfoText = CustomBaRes.LICENSE_CHECK_VM_NOBASE_INFOTEXT;
                    StepText = CustomBaRes.LICENSE_CHECK_VM_NOBASE_STEPTEXT;
                    break;
                case LicenseCheckResult.NoConnectUpgradeLicense:
                    LabelContent = String.Empty;
                    InfoText = CustomBaRes.LICENSE_CHECK_VM_NOCONNECTUPGRADE_INFOTEXT;
                    StepText = CustomBaRes.LICENSE_CHECK_VM_NOCONNECTUPGRADE_STEPTEXT;
                    break;
                case LicenseCheckResult.DemoLicense:
                    LabelContent = String.Empty;
                    InfoText = CustomBaRes.LICENSE_CHECK_VM_DEMO_INFOTEXT;
                    CheckBoxVisibility = Visibility.Visible;
                    LicenseCheckCBContent = CustomBaRes.LICENSE_CHECK_VM_DEMO_CHECKBOXCONTENT;
                    StepText = CustomBaRes.LICENSE_CHECK_VM_DEMO_STEPTEXT;
                    break;
                case LicenseCheckResult.FullLicenses:
                    LabelContent = String.Empty;
                    InfoText = CustomBaRes.LICENSE_CHECK_VM_FULL_LICENSES_INFOTEXT;
                    StepText = CustomBaRes.LICENSE_CHECK_VM_FULL_LICENSES_STEPTEXT;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Runs on the worker thread and blocks that thread, not the UI, until the manager exits.
        /// Both paths come from this assembly's folder: with the assembly in &lt;dir&gt;, the
        /// executable is &lt;dir&gt;\LicenseManager\LicenseManager.exe. The working directory is
        /// the parent of &lt;dir&gt;\LicenseManager, which is &lt;dir&gt; itself.
        /// </summary>
        private void doWork_RunLicenseManager(object sender, DoWorkEventArgs e)
        {
            string licenseManagerPath = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(this.GetType().Assembly.Location), "LicenseManager");
            string licenseManagerExePath = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(this.GetType().Assembly.Location), @"LicenseManager\LicenseManager.exe");

            System.IO.FileInfo licenesManagerFile = new System.IO.FileInfo(licenseManagerExePath);
            // A missing executable is only logged. The method returns normally, so the completion
            // handler still runs and a status check follows.
            if(!licenesManagerFile.Exists)
            {
                baModel.LogMessage("LicenseManager.exe not found! Maybe it is not included in the setup.");
                return;
            }

            //Start
            try
            {
                ProcessStartInfo psi = new ProcessStartInfo(licenseManagerExePath);
                // The setup language from baModel.SetupLanguage is passed to the manager as a
                // /culture= argument.
                psi.Arguments = "/culture=" + baModel.SetupLanguage;
                psi.RedirectStandardOutput = false;
                // With UseShellExecute false the process is started directly from the executable
                // path rather than through the shell.
                psi.UseShellExecute = false;

                System.IO.DirectoryInfo lmMainPathDI = new System.IO.DirectoryInfo(licenseManagerPath);
                psi.WorkingDirectory = lmMainPathDI.Parent.FullName;

                var process = new Process { StartInfo = psi };

                baModel.LogMessage("Running licensemanager!");
                process.Start();

                process.WaitForExit();

                baModel.LogMessage("Licensemanager closed!");
            }
            catch (Exception ex)
            {
                // Start failures are logged and not rethrown, so the worker still completes and a
                // status check follows.
                baModel.LogMessage(String.Format("Exception while trying to start the licensemanager! Message: {0}", ex.Message));
            }
        }

        /// <summary>
        /// Runs after the manager job whether the program exited, was missing or failed to start.
        /// It shows Next again and starts a fresh status check through initLicenseCheck.
        /// </summary>
        private void onLicenseManagerClosed(object sender, RunWorkerCompletedEventArgs e)
        {
            NextVisibility = Visibility.Visible;
            initLicenseCheck();
        }

        #endregion

        #region More Private methods................................................................................................

        /// <summary>
        /// Copies the box's state into skipLicenseCheck, which nextPage reads only for NoDongle and
        /// DemoLicense.
        /// </summary>
        private void handleCheckboxCommand(bool isChecked)
        {
            if(isChecked)
            {
                skipLicenseCheck = true;
            }
            else
            {
                skipLicenseCheck = false;
            }
        }
      
        /// <summary>
        /// Chooses the next step from the model's latest result. FullLicenses, and NoDongle or
        /// DemoLicense with the box ticked, send a new ProgressViewModel. ArgesDongle,
        /// NoBaseLicense, NoConnectUpgradeLicense and an unticked DemoLicense run the manager and
        /// then check again. An unticked NoDongle only checks again, and any other result does
        /// nothing.
        /// </summary>
        private void nextPage()
        {
            switch (licenseCheckModel.LicenseCheckResult)
            {
                case LicenseCheckResult.NoDongle:
                    if(skipLicenseCheck)
                    {
                        // The message carries a new ProgressViewModel as its content with the
                        // notification text "nextPage", sent to recipients registered for
                        // NotificationMessage<ViewModelBase>.
                        MessengerInstance.Send<NotificationMessage<ViewModelBase>>(new NotificationMessage<ViewModelBase>(new ProgressViewModel(), "nextPage"));
                    }
                    else
                    {
                        // The state is LicensesChecked here, so initLicenseCheck reruns only the
                        // status check without launching the manager.
                        initLicenseCheck();
                    }
                    break;
                case LicenseCheckResult.ArgesDongle:
                    licenseCheckState = LicenseCheckState.RunLicenseManager;
                    initLicenseCheck();
                    break;
                case LicenseCheckResult.NoBaseLicense:
                    licenseCheckState = LicenseCheckState.RunLicenseManager;
                    initLicenseCheck();
                    break;
                case LicenseCheckResult.NoConnectUpgradeLicense:
                    licenseCheckState = LicenseCheckState.RunLicenseManager;
                    initLicenseCheck();
                    break;
                case LicenseCheckResult.DemoLicense:
                    if (skipLicenseCheck)
                    {
                        MessengerInstance.Send<NotificationMessage<ViewModelBase>>(new NotificationMessage<ViewModelBase>(new ProgressViewModel(), "nextPage"));
                    }
                    else
                    {
                        licenseCheckState = LicenseCheckState.RunLicenseManager;
                        initLicenseCheck();
                    }
                    break;
                case LicenseCheckResult.FullLicenses:
                    MessengerInstance.Send<NotificationMessage<ViewModelBase>>(new NotificationMessage<ViewModelBase>(new ProgressViewModel(), "nextPage"));
                    break;
                default:
                    break;
            }
        }
        #endregion
    }
}
