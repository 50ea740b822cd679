using GALRALIX.CADCAM.Setup.Models;
using GALRALIX.CADCAM.Setup.Resources;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.CommandWpf;
using GalaSoft.MvvmLight.Messaging;
using CommonServiceLocator;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Threading;
using System.Windows;
using System.Windows.Input;

namespace GALRALIX.CADCAM.Setup.ViewModels
{
    /// <summary>
    /// Internal ViewModel representing the RunningApplicationPage page
    /// </summary>
    /// <seealso cref="GalaSoft.MvvmLight.ViewModelBase" />
    /// <seealso cref="GALRALIX.CADCAM.Setup.ViewModels.IPageViewModel" />
    internal class RunningApplicationViewModel : ViewModelBase, IPageViewModel
    {
        #region Fields

        private ICommand nextCommand;
        private Visibility nextVisibility;
        private ObservableCollection<string> openApplications = new ObservableCollection<string>();
        private string labelContent = CustomBaRes.RUNNING_APPLICATION_VM_LABEL;
        private string stepText = CustomBaRes.RUNNING_APPLICATION_VM_STEPTEXT;
        private string nextLabelContent = CustomBaRes.NEXT_TEXT;
        private bool nextIsEnabled = true;

        #endregion

        #region Constructor

        /// <summary>
        /// Base Constructor
        /// </summary>
        public RunningApplicationViewModel()
        {
            baModel = ServiceLocator.Current.GetInstance<BootstrapperApplicationModel>();
            // This first scan runs on the UI thread while the page is being built, so the list is
            // already filled when the page appears.
            getRunningApplications();
        }

        #endregion

        #region Commands

        /// <summary>
        /// Gets the command triggered when clicking the "Next" Button.
        /// </summary>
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

        #endregion

        #region Properties

        /// <summary>
        /// Gets the this page' name.
        /// </summary>
        public string Name
        {
            get { return "RunningApplicationVM"; }
        }

        /// <summary>
        /// Gets the open applications name collection.
        /// </summary>
        public ObservableCollection<string> OpenApplications
        {
            get { return openApplications; }
            private set
            {
                if (openApplications != value)
                {
                    openApplications = value;
                    RaisePropertyChanged("OpenApplications");
                }
            }
        }

        /// <summary>
        /// Gets or sets the label content.
        /// </summary>
        public string LabelContent
        {
            get { return labelContent; }
            set
            {
                if (labelContent != value)
                {
                    labelContent = value;
                    RaisePropertyChanged("LabelContent");
                }
            }
        }

        /// <summary>
        /// Gets or sets the current step text.
        /// </summary>
        public string StepText
        {
            get { return stepText; }
            set
            {
                if (stepText != value)
                {
                    stepText = value;
                    RaisePropertyChanged("StepText");
                }
            }
        }

        /// <summary>
        /// Gets or sets the content of the <see cref="Next"/> button.
        /// </summary>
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

        /// <summary>
        /// Gets the visibility of the <see cref="Next"/> button.
        /// </summary>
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

        /// <summary>
        /// Gets a value indicating whether the <see cref="Next"/> button is enabled.
        /// </summary>
        /// <value>
        ///   <c>true</c> if enabled; otherwise, <c>false</c>.
        /// </value>
        public bool NextIsEnabled
        {
            get { return nextIsEnabled; }
            private set
            {
                if (nextIsEnabled != value)
                {
                    nextIsEnabled = value;
                    RaisePropertyChanged("NextIsEnabled");
                }
            }
        }

        /// <summary>
        /// Gets or sets the Bootstrapper application model.
        /// </summary>
        private BootstrapperApplicationModel baModel
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether some app is running and validation failed.
        /// </summary>
        /// <value>
        ///   <c>true</c> if [app is running]; otherwise, <c>false</c>.
        /// </value>
        private bool appRunning
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the application names.
        /// </summary>
        private List<string> appNames { get; set; } = new List<string>();

        #endregion

        #region Private Methods

        /// <summary>
        /// Gets the running applications to show the user which one still has to be closed.
        /// </summary>
        private void getRunningApplications()
        {
            OpenApplications.Clear();
            foreach (Process process in Process.GetProcesses())
            {
                // Matching is by case-insensitive substring, so any process whose name contains
                // cerec is listed unless it also contains materialpack or update, which lets those
                // helper processes keep running.
                if (process.ProcessName.ToLower().Contains("cerec") && !process.ProcessName.ToLower().Contains("materialpack") && !process.ProcessName.ToLower().Contains("update"))
                {
                    OpenApplications.Add(process.ProcessName);
                }

                // A process that matches more than one rule, such as cerec and inlab together, is
                // added once for each rule it matches.
                if (process.ProcessName.ToLower().Contains("connectwin10") || process.ProcessName.ToLower().Contains("connectsw"))
                {
                    OpenApplications.Add(process.ProcessName);
                }

                if (process.ProcessName.ToLower().Contains("inlab") && !process.ProcessName.ToLower().Contains("materialpack"))
                {
                    OpenApplications.Add(process.ProcessName);
                }
            }
        }

        /// <summary>
        /// Recheck running applications on button click
        /// </summary>
        private void recheckRunningApplications()
        {
            OpenApplications.Clear();
            StepText = CustomBaRes.RUNNING_APPLICATION_VM_CHECKTEXT;
            appRunning = false;
            // Next stays disabled while the background check runs, so the user cannot start a
            // second recheck at the same time.
            NextIsEnabled = false;

            // Start the Background Worker to recheck running applications
            BackgroundWorker worker = new BackgroundWorker();
            worker.DoWork += new DoWorkEventHandler(doWork_CheckRunningApplications);
            worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(onCheckDone);

            // The worker is new here, so IsBusy is always false at this point.
            if (!worker.IsBusy)
            {
                worker.RunWorkerAsync();
            }
        }

        #region BackgroundWorker for App Checking

        /// <summary>
        /// Main Method for recheck running applications in Background.
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event args</param>
        private void doWork_CheckRunningApplications(object sender, DoWorkEventArgs e)
        {
            // Wait for UI to update
            Thread.Sleep(5000);

            // These filters must stay identical to the ones in getRunningApplications, or the
            // first list and the recheck will disagree.
            foreach (Process process in Process.GetProcesses())
            {
                if (process.ProcessName.ToLower().Contains("cerec") && !process.ProcessName.ToLower().Contains("materialpack") && !process.ProcessName.ToLower().Contains("update"))
                {
                    appRunning = true;
                    // appNames is filled on the worker thread and copied into OpenApplications
                    // only in onCheckDone, because an ObservableCollection bound to the UI must
                    // not be changed off the UI thread.
                    appNames.Add(process.ProcessName);
                }

                if (process.ProcessName.ToLower().Contains("connectwin10") || process.ProcessName.ToLower().Contains("connectsw"))
                {
                    appRunning = true;
                    appNames.Add(process.ProcessName);
                }

                if (process.ProcessName.ToLower().Contains("inlab") && !process.ProcessName.ToLower().Contains("materialpack"))
                {
                    appRunning = true;
                    appNames.Add(process.ProcessName);
                }
            }
        }

        /// <summary>
        /// Recheck done.
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event args</param>
        private void onCheckDone(object sender, RunWorkerCompletedEventArgs e)
        {
            // Storing the result in the model means that, when no program is running, the nextPage
            // call below goes straight on instead of checking again.
            baModel.ApplicationRunning = appRunning;
            NextIsEnabled = true;

            if (!appRunning)
            {
                nextPage();
            }
            else
            {
                StepText = CustomBaRes.RUNNING_APPLICATION_VM_STEPTEXT;

                if (appNames.Count > 0)
                {
                    foreach (string appName in appNames)
                    {
                        OpenApplications.Add(appName);
                    }
                }
                // The list is cleared so that the next recheck does not show names left over from
                // this one.
                appNames.Clear();
            }
        }

        #endregion

        /// <summary>
        /// Navigate to the next page of the installation.
        /// </summary>
        private void nextPage()
        {
            // On the first click this depends on ApplicationRunning set elsewhere; afterwards
            // onCheckDone sets it, so Next keeps rechecking until every matching process is gone.
            if (baModel.ApplicationRunning)
            {
                recheckRunningApplications();
                return;
            }

            // An uninstall goes to the log settings page and skips the account-type and GPU
            // checks, which only apply to installs.
            if (baModel.BaCommand.Action == LaunchAction.Uninstall)
            {
                MessengerInstance.Send(new NotificationMessage<ViewModelBase>(new UninstallSettingsViewModel(), "nextPage"));
            }
            else if (baModel.ACTypeDenied)
            {
                MessengerInstance.Send(new NotificationMessage<ViewModelBase>(new ACTypeDeniedViewModel(), "nextPage"));
            }
            else if (!baModel.GpuValidated)
            {
                MessengerInstance.Send(new NotificationMessage<ViewModelBase>(new GraphicsCheckViewModel(), "nextPage"));
            }
            else if (!baModel.GpuDriverValidated)
            {
                MessengerInstance.Send(new NotificationMessage<ViewModelBase>(new GraphicsCheckViewModel(), "nextPage"));
            }
            else if (baModel.IsReinstall || baModel.IsMaterialpack || baModel.IsUpdate)
            {
                MessengerInstance.Send(new NotificationMessage<ViewModelBase>(new ProgressViewModel(), "nextPage"));
            }
            else
            {
                MessengerInstance.Send(new NotificationMessage<ViewModelBase>(new ApplicationDestinationViewModel(), "nextPage"));
            }
        }

        #endregion
    }
}
