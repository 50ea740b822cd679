/*
 * Runs the wizard's last page, where the installer's outcome decides what the user is offered. The
 * constructor reads the shared bootstrapper model from the service locator. It picks the texts and
 * link visibility from the product and from whether a reboot is pending. The checkbox command then
 * updates IsChecked, the button label, the step text and the private launchRequested flag. The
 * next command reads those values: it registers a restart, launches the installed program, or does
 * neither, then runs analytics and sends "close". The constructor must finish before the commands
 * run, since they read the state it sets.
 */
using GALRALIX.CADCAM.Setup.Enums;
using GALRALIX.CADCAM.Setup.Models;
using GALRALIX.CADCAM.Setup.Resources;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.CommandWpf;
using GalaSoft.MvvmLight.Messaging;
using CommonServiceLocator;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using System;
using System.Diagnostics;
using System.IO;
using System.Windows;
using System.Windows.Input;

namespace GALRALIX.CADCAM.Setup.ViewModels
{
    /// <summary>
    /// Page view model that binds texts, link visibilities and four commands for the result page;
    /// its state is read and changed only through the shared model and its own commands.
    /// </summary>
    class ResultViewModel : ViewModelBase, IPageViewModel
    {
        #region Fields
        /// <summary>
        /// The commands are created lazily by their getters and then cached, so each binding gets
        /// the same instance for the life of the view model.
        /// </summary>
        private ICommand newsletterCommand, myInLabCommand, checkboxCommand, nextCommand;
        /// <summary>
        /// Hidden keeps the element's layout space in WPF, while Collapsed for the second link
        /// removes it; the constructor switches either one to Visible depending on the product.
        /// </summary>
        private Visibility newsletterVisibility = Visibility.Hidden;
        private Visibility myInLabVisibility = Visibility.Collapsed;
        /// <summary>
        /// Neither field is initialised, so both start at the enum's zero value, which is
        /// Visibility.Visible.
        /// </summary>
        private Visibility checkboxVisibility, nextVisibility;

        /// <summary>
        /// Starts ticked, which matches what both constructor branches assign, so those assignments
        /// raise no change notification.
        /// </summary>
        private bool isChecked = true;
        private string stepText = String.Empty, resultText = String.Empty, linkInstruction = String.Empty, urlText = String.Empty, myInLabInstruction = CustomBaRes.RESULT_VM_MYINLABINSTRUCTION, myInLabUrl = CustomBaRes.RESULT_VM_MYINLAB_URL;
        private string checkboxText = String.Empty;
        /// <summary>
        /// The button reads the start text unless the constructor finds a pending reboot and
        /// replaces it with the restart text.
        /// </summary>
        private string nextLabelContent = CustomBaRes.START_TEXT;
        private bool nextIsEnabled = true;
        #endregion

        #region Constructor
        public ResultViewModel()
        {
            //get injected reference
            this.baModel = ServiceLocator.Current.GetInstance<BootstrapperApplicationModel>();

            this.StepText = CustomBaRes.RESULT_VM_START_STEPTEXT;
            this.LinkInstruction = CustomBaRes.RESULT_VM_LINKINSTRUCTION;
            // Product values not listed here leave the newsletter link hidden and UrlText empty,
            // so the newsletter command returns without opening anything; the second pair of cases
            // is the only one that also shows the second link.
            switch (this.baModel.Product)
            {
                case Products.CEREC:
                case Products.Connect:
                    this.NewsletterVisibility = Visibility.Visible;
                    this.UrlText = CustomBaRes.NEWSLETTER_URL_CEREC;
                    break;

                case Products.inLab:
                case Products.inLabCAM:
                    this.NewsletterVisibility = Visibility.Visible;
                    this.MyInLabVisibility = Visibility.Visible;
                    this.UrlText = CustomBaRes.NEWSLETTER_URL_INLAB;
                    break;
            }

            // The reboot check runs after the product switch on purpose, so a pending reboot hides
            // the newsletter link even for products that just made it visible.
            if (this.baModel.IsRebootNeeded)
            {
                this.NextLabelContent = CustomBaRes.RESTART_TEXT;
                this.NewsletterVisibility = Visibility.Hidden;
                this.ResultText = CustomBaRes.RESULT_VM_RESTART_RESULTTEXT;
                // launchRequested is left as initialized (true) here, but it is not checked for
                // reboots; IsChecked decides the restart.
                this.CheckboxText = CustomBaRes.RESULT_VM_RESTART_CHECKBOXTEXT;
                this.IsChecked = true;
                this.StepText = CustomBaRes.RESULT_VM_RESTART_STEPTEXT;
            }
            else
            {
                // Explicit reset of the result text, so the page shows no result message when no
                // reboot is needed.
                this.ResultText = string.Empty;
                this.CheckboxText = CustomBaRes.RESULT_VM_START_CHECKBOXTEXT;
                this.StepText = CustomBaRes.RESULT_VM_START_STEPTEXT;
                this.IsChecked = true;
                this.launchRequested = true;
            }
        }

        #endregion

        #region Commands
        public ICommand NewsletterCommand
        {
            get
            {
                if (newsletterCommand == null)
                    newsletterCommand = new RelayCommand(this.openNewsletterUrl);
                return newsletterCommand;
            }
        }

        public ICommand MyInLabCommand
        {
            get
            {
                if (myInLabCommand == null)
                    myInLabCommand = new RelayCommand(this.openMyInLabUrl);
                return myInLabCommand;
            }
        }

        public ICommand CheckboxCommand
        {
            get
            {
                if (checkboxCommand == null)
                    checkboxCommand = new RelayCommand<bool>(p => this.handleCheckboxCommand(p));
                return checkboxCommand;
            }
        }

        public ICommand NextCommand
        {
            get
            {
                if (nextCommand == null)
                    nextCommand = new RelayCommand(this.closeSetup);
                return nextCommand;
            }
        }

        #endregion
        #region Properties
        public string Name
        {
            // Fixed identifier string for this page, returned through the page interface.
            get { return "ResultVM"; }
        }

        public Visibility NewsletterVisibility
        {
            get { return this.newsletterVisibility; }
            private set
            {
                // Each setter raises PropertyChanged only when the value differs, so assigning the
                // current value again causes no UI refresh.
                if (this.newsletterVisibility != value)
                {
                    this.newsletterVisibility = value;
                    this.RaisePropertyChanged("NewsletterVisibility");
                }
            }
        }

        public Visibility MyInLabVisibility
        {
            get { return this.myInLabVisibility; }
            private set
            {
                if (this.myInLabVisibility != value)
                {
                    this.myInLabVisibility = value;
                    this.RaisePropertyChanged("MyInLabVisibility");
                }
            }
        }

        public Visibility CheckboxVisibility
        {
            get { return this.checkboxVisibility; }
            private set
            {
                if (this.checkboxVisibility != value)
                {
                    this.checkboxVisibility = value;
                    this.RaisePropertyChanged("CheckboxVisibility");
                }
            }
        }

        public bool IsChecked
        {
            get { return this.isChecked; }
            private set
            {
                if (this.isChecked != value)
                {
                    this.isChecked = value;
                    this.RaisePropertyChanged("IsChecked");
                }
            }
        }

        public string StepText
        {
            get { return this.stepText; }
            set
            {
                if (this.stepText != value)
                {
                    this.stepText = value;
                    this.RaisePropertyChanged("StepText");
                }
            }
        }

        public string ResultText
        {
            get { return this.resultText; }
            set
            {
                if (this.resultText != value)
                {
                    this.resultText = value;
                    this.RaisePropertyChanged("ResultText");
                }
            }
        }

        public string LinkInstruction
        {
            get { return this.linkInstruction; }
            set
            {
                if (this.linkInstruction != value)
                {
                    this.linkInstruction = value;
                    this.RaisePropertyChanged("LinkInstruction");
                }
            }
        }

        public string UrlText
        {
            get { return this.urlText; }
            set
            {
                if (this.urlText != value)
                {
                    this.urlText = value;
                    this.RaisePropertyChanged("UrlText");
                }
            }
        }
        public string MyInLabInstruction
        {
            get { return this.myInLabInstruction; }
            set
            {
                if (this.myInLabInstruction != value)
                {
                    this.myInLabInstruction = value;
                    this.RaisePropertyChanged("MyInLabInstruction");
                }
            }
        }

        public string MyInLabUrl
        {
            get { return this.myInLabUrl; }
            set
            {
                if (this.myInLabUrl != value)
                {
                    this.myInLabUrl = value;
                    this.RaisePropertyChanged("MyInLabUrl");
                }
            }
        }

        public string CheckboxText
        {
            get { return this.checkboxText; }
            set
            {
                if (this.checkboxText != value)
                {
                    this.checkboxText = value;
                    this.RaisePropertyChanged("CheckboxText");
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
                    RaisePropertyChanged("NextLabelContent");
                }
            }
        }

        public Visibility NextVisibility
        {
            get { return nextVisibility; }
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
            get { return this.nextIsEnabled; }
            private set
            {
                if (this.nextIsEnabled != value)
                {
                    this.nextIsEnabled = value;
                    this.RaisePropertyChanged("NextIsEnabled");
                }
            }
        }

        /// <summary>
        /// The shared bootstrapper model, filled in by the constructor from the service locator;
        /// every command reads product, reboot and install data from it.
        /// </summary>
        BootstrapperApplicationModel baModel { get; set; }
        bool oldConfigPresent { get; set; }
        /// <summary>
        /// Defaults to true, so without any checkbox change the next command launches the installed
        /// program when no reboot is pending.
        /// </summary>
        bool launchRequested { get; set; } = true;
        #endregion
        #region Methods

        void openNewsletterUrl()
        {
            // An empty URL makes the command do nothing; a non-empty value that is not an absolute
            // URI makes the Uri constructor throw.
            if (String.IsNullOrEmpty(this.UrlText)) return;
            Uri uri = new Uri(this.UrlText);
            // The normalised absolute URI is handed to Process.Start as the file name to open.
            Process.Start(new ProcessStartInfo(uri.AbsoluteUri));
        }

        void openMyInLabUrl()
        {
            // Same guard as the newsletter link; MyInLabUrl comes from resources at field
            // initialisation, so it is only empty if that resource is empty.
            if (String.IsNullOrEmpty(this.MyInLabUrl)) return;
            Uri uri = new Uri(this.MyInLabUrl);
            Process.Start(new ProcessStartInfo(uri.AbsoluteUri));
        }

        /// <summary>
        /// With a reboot pending the button always reads restart and launchRequested is never
        /// changed; IsChecked and the step text say whether the restart was declined.
        /// </summary>
        void handleCheckboxCommand(bool isChecked)
        {
            // Four outcomes: ticked with reboot gives restart label and restart text; ticked
            // without reboot gives start label and sets launchRequested; unticked with reboot
            // keeps the restart label with the declined text; unticked without reboot gives close
            // label and clears launchRequested.
            this.IsChecked = isChecked;
            if (isChecked)
            {
                if (this.baModel.IsRebootNeeded)
                {
                    this.NextLabelContent = CustomBaRes.RESTART_TEXT;
                    this.StepText = CustomBaRes.RESULT_VM_RESTART_STEPTEXT;
                }
                else
                {
                    this.NextLabelContent = CustomBaRes.START_TEXT;
                    this.StepText = CustomBaRes.RESULT_VM_START_STEPTEXT;
                    this.launchRequested = true;
                }
            }
            else
            {
                if (this.baModel.IsRebootNeeded)
                {
                    this.NextLabelContent = CustomBaRes.RESTART_TEXT;
                    this.StepText = CustomBaRes.RESULT_VM_RESTART_DENIED_STEPTEXT;
                }
                else
                {
                    this.NextLabelContent = CustomBaRes.CLOSE_TEXT;
                    this.StepText = CustomBaRes.RESULT_VM_CLOSE_STEPTEXT;
                    this.launchRequested = false;
                }
            }
        }

        /// <summary>
        /// Order matters: the launch is attempted before the log collector runs and before "close"
        /// is sent, which ends the wizard. With a reboot pending nothing is launched; a ticked
        /// checkbox asks Burn to restart when the engine shuts down after "close".
        /// </summary>
        void closeSetup()
        {
            if (this.baModel.IsRebootNeeded)
            {
                // The lambda sets the engine's Shutdown result to Restart; unticking the box
                // before pressing the button means no handler is added and no restart is
                // requested.
                if (this.IsChecked) this.baModel.BA.Shutdown += (sender, e) => e.Result = Result.Restart;
            }
            else if (this.launchRequested) startCadcamSoftware();
            // The analytics log collector runs after any launch and before "close", whichever
            // branch was taken above.
            if (this.baModel.Analytics.ParticipateAnalytics)
            {
                baModel.Analytics.RunLogCollector(true);
            }
            // Sent on the default messenger; whatever listens for "close" ends the wizard.
            Messenger.Default.Send<NotificationMessage>(new NotificationMessage("close"));
        }

        void startCadcamSoftware()
        {
            // Stays empty for product values not in the switch, and the guard below then skips the
            // launch.
            string softwareexe = String.Empty;
            switch (this.baModel.Product)
            {
                case Products.CEREC:
                    // Example: with InstallPath "C:\App" this gives "C:\App\Bin\CERECSW.exe";
                    // every case follows the same Bin subfolder pattern.
                    softwareexe = Path.Combine(this.baModel.InstallPath, "Bin", "CERECSW.exe");
                    break;
                case Products.CERECOrtho:
                    softwareexe = Path.Combine(this.baModel.InstallPath, "Bin", "CERECOrthoSW.exe");
                    break;
                case Products.inLab:
                    softwareexe = Path.Combine(this.baModel.InstallPath, "Bin", "inLabSW.exe");
                    break;
                case Products.inLabCAM:
                    softwareexe = Path.Combine(this.baModel.InstallPath, "Bin", "inLabCAMSW.exe");
                    break;

                case Products.Connect:
                    softwareexe = Path.Combine(this.baModel.InstallPath, "Bin", "ConnectSW.exe");
                    break;
            }

            // Launches only if a path was chosen and the file exists on disk; otherwise the method
            // returns silently.
            if (!String.IsNullOrEmpty(softwareexe) && new FileInfo(softwareexe).Exists)
            {
                ProcessStartInfo psi = new ProcessStartInfo();
                // explorer.exe is started with the full executable path as its argument and the
                // install folder as working directory, so the shell opens the program instead of
                // setup starting it directly.
                psi.FileName = "explorer.exe";
                psi.WorkingDirectory = this.baModel.InstallPath;
                psi.Arguments = softwareexe;
                Process.Start(psi);
            }
        }

        #endregion
    }
}
