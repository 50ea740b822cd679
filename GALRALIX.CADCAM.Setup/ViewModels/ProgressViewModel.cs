/*
 * Drives the progress page of a WiX bootstrapper setup. The constructor attaches handlers to
 * engine events on the shared BootstrapperApplicationModel, sets the step and cancel texts for the
 * run mode, and then starts planning. Cache and execute events feed two percentages, which are
 * merged into Progress and passed to an ExternalProgress object or, for embedded runs, to the
 * parent engine. Cancelling only sets the model's Cancelled flag, and the next engine callback
 * answers Result.Cancel. ApplyComplete or Error detach the handlers and record the final result; a
 * full UI then gets its next page through the messenger, and any other display mode quits the
 * engine with the result code.
 */
using GALRALIX.CADCAM.Setup.Analytics.Data;
using GALRALIX.CADCAM.Setup.Enums;
using GALRALIX.CADCAM.Setup.Models;
using GALRALIX.CADCAM.Setup.Resources;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.CommandWpf;
using GalaSoft.MvvmLight.Messaging;
using CommonServiceLocator;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Input;

namespace GALRALIX.CADCAM.Setup.ViewModels
{
    /// <summary>
    /// Page view model named ProgressVM. Each bound setter raises PropertyChanged only when the
    /// value really changes, so repeated progress events with the same number do not refresh the
    /// view.
    /// </summary>
    class ProgressViewModel : ViewModelBase, IPageViewModel
    {
        /// <summary>
        /// Built on the first read of CancelCommand and reused after that.
        /// </summary>
        private ICommand _cancelCommand;
        /// <summary>
        /// Label shown until the first cache or MSI action message replaces it.
        /// </summary>
        private string _progressLabelContent = CustomBaRes.PROGRESS_VM_INITIALIZING_LABELCONTENT;
        private int _progress;
        /// <summary>
        /// Left at default(Visibility), which is Visible, and only this class can change it.
        /// </summary>
        private Visibility _progressVisibility;
        private string _stepText = string.Empty;
        /// <summary>
        /// Starts as Visible, the default enum value, and the constructor hides it for passive,
        /// reinstall and uninstall runs.
        /// </summary>
        private Visibility _cancelVisibility;
        private string _cancelLabelContent = CustomBaRes.CANCEL_TEXT;
        private bool _cancelIsEnabled = true;
        /// <summary>
        /// Number of apply phases reported by ApplyPhaseCount. Starting at 1 keeps the progress
        /// division defined if cache or execute events arrive before that count.
        /// </summary>
        private int _progressPhases = 1;

        /// <summary>
        /// Shared model from the service locator. It carries the engine, run mode, display mode and
        /// the Cancelled flag that every cancelable handler reads.
        /// </summary>
        private BootstrapperApplicationModel baModel { get; set; }
        /// <summary>
        /// Null when the bundle runs embedded, so every use checks for null first. Being
        /// getter-only, it can be assigned only in the constructor.
        /// </summary>
        private ExternalProgress externalProgress { get; }

        /// <summary>
        /// Overall cache percentage, 0 to 100, taken from CacheAcquireProgress and forced to 100 by
        /// CacheComplete.
        /// </summary>
        private int cacheProgress { get; set; }
        /// <summary>
        /// Overall execute percentage, 0 to 100, taken from ExecuteProgress.
        /// </summary>
        private int executeProgress { get; set; }

        /// <summary>
        /// The handlers are attached before PlanAction runs at the end, so no plan or apply event
        /// can arrive before this page is listening.
        /// </summary>
        public ProgressViewModel()
        {
            // The model must already be registered with the service locator, because every handler
            // and the constructor itself read it.
            baModel = ServiceLocator.Current.GetInstance<BootstrapperApplicationModel>();

            // Register events from BootstrapperApplication
            baModel.BA.PlanBegin += new EventHandler<PlanBeginEventArgs>(onPlanBegin);
            baModel.BA.PlanPackageComplete += new EventHandler<PlanPackageCompleteEventArgs>(onPlanPackageComplete);
            baModel.BA.ApplyPhaseCount += new EventHandler<ApplyPhaseCountArgs>(onApplyPhaseCount);
            baModel.BA.CacheAcquireProgress += new EventHandler<CacheAcquireProgressEventArgs>(onCacheAcquireProgress);
            baModel.BA.CacheComplete += new EventHandler<CacheCompleteEventArgs>(onCacheComplete);
            baModel.BA.ExecutePackageBegin += new EventHandler<ExecutePackageBeginEventArgs>(onExecutePackageBegin);
            baModel.BA.ExecuteMsiMessage += new EventHandler<ExecuteMsiMessageEventArgs>(onExecuteMsiMessage);
            baModel.BA.ExecuteProgress += new EventHandler<ExecuteProgressEventArgs>(onExecuteProgress);
            baModel.BA.ApplyComplete += new EventHandler<ApplyCompleteEventArgs>(onApplyComplete);
            baModel.BA.ExecuteFilesInUse += new EventHandler<ExecuteFilesInUseEventArgs>(onExecuteFilesInUse);
            baModel.BA.Error += new EventHandler<Microsoft.Tools.WindowsInstallerXml.Bootstrapper.ErrorEventArgs>(onError);
            // Sent through this view model's messenger so that a listener can hide the close
            // control while setup runs.
            MessengerInstance.Send(new NotificationMessage("hideClose"));

            //Hide the cancel button at silent installation or reinstallation
            if (baModel.BaDisplayMode == Display.Passive || baModel.IsReinstall)
            {
                CancelVisibility = Visibility.Hidden;
            }

            // Launch actions other than Install and Uninstall match no case, so StepText stays
            // empty.
            switch (baModel.BaRunMode)
            {
                case LaunchAction.Uninstall:
                    StepText = CustomBaRes.PROGRESS_VM_UNINSTALL_STEPTEXT;
                    // Uninstall hides the cancel button even with a full UI, on top of the passive
                    // and reinstall rule above.
                    CancelVisibility = Visibility.Hidden;
                    break;
                case LaunchAction.Install:
                    StepText = CustomBaRes.PROGRESS_VM_STEPTEXT;
                    break;
            }

            //Remove configfiles from deployment
            baModel.ClearExeConfigs();

            //Create ExternalProgress object
            if (baModel.BaCommand.Display != Display.Embedded)
            {
                // Embedded runs report to the parent engine inside onExecuteProgress instead, so
                // no external reporter is built for them.
                externalProgress = new ExternalProgress();
            }

            //Log PROGRESS pages start
            baModel.Analytics.Log(baModel.Product.ToString(), "CustomBA", "BeginProgress");

            //Plan event fire execution
            baModel.PlanAction();
        }
        /// <summary>
        /// Binds the cancel button to cancelEngineApply. RelayCommand is built without a
        /// can-execute check, so the button's enabled state comes from CancelIsEnabled alone.
        /// </summary>
        public ICommand CancelCommand
        {
            get
            {
                if (_cancelCommand == null)
                {
                    _cancelCommand = new RelayCommand(cancelEngineApply);
                }

                return _cancelCommand;
            }
        }

        /// <summary>
        /// Fixed identifier this page exposes through IPageViewModel.
        /// </summary>
        public string Name
        {
            get
            {
                return "ProgressVM";
            }
        }

        /// <summary>
        /// Text above the bar, either the formatted caching message or the id of the package whose
        /// MSI action just started.
        /// </summary>
        public string ProgressLabelContent
        {
            get
            {
                return _progressLabelContent;
            }
            set
            {
                if (_progressLabelContent != value)
                {
                    _progressLabelContent = value;
                    RaisePropertyChanged("ProgressLabelContent");
                }
            }
        }

        /// <summary>
        /// Percentage shown in the bar, computed by the handlers as the sum of cacheProgress and
        /// executeProgress divided by the phase count.
        /// </summary>
        public int Progress
        {
            get
            {
                return _progress;
            }
            set
            {
                if (_progress != value)
                {
                    _progress = value;
                    RaisePropertyChanged("Progress");
                }
            }
        }

        public Visibility ProgressVisibility
        {
            get
            {
                return _progressVisibility;
            }
            private set
            {
                if (_progressVisibility != value)
                {
                    _progressVisibility = value;
                    RaisePropertyChanged("ProgressVisibility");
                }
            }
        }

        /// <summary>
        /// Describes the running step: install or uninstall from the constructor, or the cancel
        /// text once cancel is pressed.
        /// </summary>
        public string StepText
        {
            get
            {
                return _stepText;
            }
            set
            {
                if (_stepText != value)
                {
                    _stepText = value;
                    RaisePropertyChanged("StepText");
                }
            }
        }

        public string CancelLabelContent
        {
            get
            {
                return _cancelLabelContent;
            }
            set
            {
                if (_cancelLabelContent != value)
                {
                    _cancelLabelContent = value;
                    RaisePropertyChanged("CancelLabelContent");
                }
            }
        }

        public Visibility CancelVisibility
        {
            get
            {
                return _cancelVisibility;
            }
            private set
            {
                if (_cancelVisibility != value)
                {
                    _cancelVisibility = value;
                    RaisePropertyChanged("CancelVisibility");
                }
            }
        }

        /// <summary>
        /// Cleared by cancelEngineApply so a second cancel press cannot happen.
        /// </summary>
        public bool CancelIsEnabled
        {
            get
            {
                return _cancelIsEnabled;
            }
            private set
            {
                if (_cancelIsEnabled != value)
                {
                    _cancelIsEnabled = value;
                    RaisePropertyChanged("CancelIsEnabled");
                }
            }
        }
        #region BootstrapperApplication event handling
        private void onPlanBegin(object sender, PlanBeginEventArgs e)
        {
        }

        private void onPlanPackageComplete(object sender, PlanPackageCompleteEventArgs e)
        {
        }

        /// <summary>
        /// The two percentages are divided by this count, so together they share a single 0 to 100
        /// range.
        /// </summary>
        private void onApplyPhaseCount(object sender, ApplyPhaseCountArgs e)
        {
            _progressPhases = e.PhaseCount;
        }

        private void onCacheAcquireProgress(object sender, CacheAcquireProgressEventArgs e)
        {
            // Locking this view model serializes engine callbacks with cancelEngineApply, so the
            // shared percentages and the Cancelled flag are read and written one at a time.
            lock (this)
            {
                cacheProgress = e.OverallPercentage;
                // With two phases, cache at 100 and execute at 50 give (100 + 50) / 2 = 75.
                // Integer division drops fractions, so 33 and 0 give 16.
                Progress = (cacheProgress + executeProgress) / _progressPhases;
                // The resource format takes the package or container id as its placeholder.
                ProgressLabelContent = string.Format(CustomBaRes.PROGRESS_VM_CACHING_LABELCONTENT, e.PackageOrContainerId);
                if (externalProgress != null)
                { externalProgress.SendExternalProgress(Progress); }
                // Answering Cancel from this callback is how a cancel request reaches the engine;
                // answering Ok lets acquisition go on.
                if (baModel.Cancelled)
                {
                    e.Result = Result.Cancel;
                }
                else e.Result = Result.Ok;
            }
        }

        private void onCacheComplete(object sender, CacheCompleteEventArgs e)
        {
            lock (this)
            {
                // Forces the cache share to full, so the bar reaches at least half with two
                // phases, whatever the last acquire percentage was.
                cacheProgress = 100;
                Progress = (cacheProgress + executeProgress) / _progressPhases;
                if (externalProgress != null)
                { externalProgress.SendExternalProgress(Progress); }
            }
        }

        private void onExecutePackageBegin(object sender, ExecutePackageBeginEventArgs e)
        {
            lock (this)
            {
                // Each package start is logged to analytics with its package id appended to the
                // event name.
                baModel.Analytics.Log(baModel.Product.ToString(), "CustomBA", "BeginPackage_" + e.PackageId);
            }
        }

        private void onExecuteMsiMessage(object sender, ExecuteMsiMessageEventArgs e)
        {
            lock (this)
            {
                //Show the package which is currently processed when the message is a ActionStart
                if (e.MessageType == InstallMessage.ActionStart)
                {
                    // Only ActionStart messages change the label, and they set it to the package
                    // id rather than to the message text.
                    ProgressLabelContent = e.PackageId;
                }
                if (baModel.Cancelled)
                {
                    e.Result = Result.Cancel;
                }
                else e.Result = Result.Ok;
            }
        }

        private void onExecuteProgress(object sender, ExecuteProgressEventArgs e)
        {
            lock (this)
            {
                // Replaces the execute share, while the cache share keeps its last value.
                executeProgress = e.OverallPercentage;
                Progress = (cacheProgress + executeProgress) / _progressPhases;
                if (externalProgress != null)
                { externalProgress.SendExternalProgress(Progress); }
                if (baModel.BaCommand.Display == Display.Embedded)
                {
                    // The parent engine gets both the current package percentage and the merged
                    // overall value.
                    baModel.BaEngine.SendEmbeddedProgress(e.ProgressPercentage, Progress);
                }
                if (baModel.Cancelled)
                {
                    e.Result = Result.Cancel;
                }
                else e.Result = Result.Ok;
            }
        }

        /// <summary>
        /// Runs when apply ends. Handlers are detached first so that late events cannot update a
        /// finished page, and FinalResult is stored before it is logged or passed to Quit. Cancel
        /// is checked before the status, so a cancelled run goes to the analytics or error page
        /// even when the status is nonzero.
        /// </summary>
        private void onApplyComplete(object sender, ApplyCompleteEventArgs e)
        {
            baModel.LogMessage(LogLevel.Debug, "Begin onApplyComplete()");
            unregisterEventHandler();

            //Send external progress object information that the installation is complete
            if (externalProgress != null)
            {
                // After the final value is sent, the reporter is closed, so it is not used again.
                externalProgress.SendExternalProgress(-1);
                externalProgress.Close();
            }

            //Get the installation result code
            baModel.FinalResult = e.Status;

            //Log the installation result code
            ErrorCodeData errorCodeData = new ErrorCodeData(baModel.FinalResult);
            baModel.Analytics.Log(baModel.Product.ToString(), "CustomBA", "FinalResult", errorCodeData);

            //Set a flag that a reboot is needed if requested
            if (ApplyRestart.RestartRequired == e.Restart)
            {
                // Only RestartRequired sets the flag; other restart values leave it as it was.
                baModel.IsRebootNeeded = true;
            }

            //When the bootstrapper is canceled during installation
            if (baModel.Cancelled)
            {
                baModel.LogMessage(LogLevel.Debug, "baModel.Cancelled = true");
                //Transition to SetupAnalyticsView when the customer has not opted into analytics
                if (!baModel.Analytics.ParticipateAnalytics)
                {
                    baModel.LogMessage(LogLevel.Debug, "Message: NextPage SetupAnalyticsView");
                    Messenger.Default.Send(new NotificationMessage<ViewModelBase>(new SetupAnalyticsViewModel(), "nextPage"));
                }
                else
                {
                    //Transition to ErrorView when the customer has opted into analytics
                    baModel.LogMessage(LogLevel.Debug, "Message: NextPage ErrorView");
                    Messenger.Default.Send(new NotificationMessage<ViewModelBase>(new ErrorViewModel(), "nextPage"));
                }
                // Tells the engine the run was cancelled and skips the post-install steps below.
                e.Result = Result.Cancel;
                baModel.LogMessage(LogLevel.Debug, "End onApplyComplete()");
                return;
            }


            // If the bootstrapper has behaved the installation in a different way than expected and e.Status is not 0
            if (e.Status != 0)
            {
                baModel.LogMessage(LogLevel.Debug, "e.Status is not 0");

                // Turns the status into a system error text. For example, status 1603 is shown as
                // that text followed by ", Code: 0x00000643", and a negative HRESULT such as
                // -2147024891 prints as 0x80070005.
                string errorMsg = (new Win32Exception(e.Status)).Message;
                baModel.ErrorText = String.Format("{0}, Code: 0x{1:x8}", errorMsg, e.Status);
                baModel.LogMessage("ErrorText = " + baModel.ErrorText);
                e.Result = Result.Error;
                // Without a full UI no page can be shown, so the engine is told to quit with the
                // failing status as its exit code.
                switch (baModel.BaCommand.Display)
                {
                    case Display.Full:
                        //Transition to SetupAnalyticsView when the customer has not opted into analytics
                        if (!baModel.Analytics.ParticipateAnalytics)
                        {
                            baModel.LogMessage(LogLevel.Debug, "Message: NextPage SetupAnalyticsView");
                            Messenger.Default.Send(new NotificationMessage<ViewModelBase>(new SetupAnalyticsViewModel(), "nextPage"));
                        }
                        else
                        {
                            //Transition to ErrorView when the customer has opted into analytics
                            baModel.LogMessage(LogLevel.Debug, "Message: NextPage ErrorView");
                            Messenger.Default.Send(new NotificationMessage<ViewModelBase>(new ErrorViewModel(), "nextPage"));
                        }
                        break;
                    default:
                        baModel.BaEngine.Quit(baModel.FinalResult);
                        break;
                }
                baModel.LogMessage(LogLevel.Debug, "End onApplyComplete()");
                return;
            }

            //Trigger result model
            ResultModel resultModel = new ResultModel();
            if (LaunchAction.Uninstall != baModel.BaRunMode)
            {
                // One try covers all four steps, so an exception in one skips the steps after it,
                // yet setup still goes on to the result page.
                try
                {
                    resultModel.CleanupConnectPortalFolder();
                    resultModel.SetupDefaultRegkey();
                    resultModel.SetupProgramdataFolderPermission();
                    resultModel.CreateAppInitFile();
                }
                catch (Exception)
                {
                    baModel.LogMessage("Exception in resultModel - Final configuration is incomplete!");
                }
            }
            //We can always try to maintain the FirstTimeSetup regkey value
            try
            {
                // Runs for uninstalls too, and has its own try so that a failure in the block
                // above cannot skip it.
                resultModel.ResetFirstTimeSetupDialog();
            }
            catch (Exception)
            {
                baModel.LogMessage("Exception in resultModel - FirstTimeSetup reset failed!");
            }

            //Transition to a new View
            switch (baModel.BaCommand.Display)
            {
                case Display.Full:
                    // Only Install and Uninstall choose a result page. Any other run mode with a
                    // full UI only writes a log line, with no page change and no Quit here.
                    switch (baModel.BaRunMode)
                    {
                        case LaunchAction.Install:
                            //Transition to SetupAnalyticsView when the customer has not opted into analytics
                            if (!baModel.Analytics.ParticipateAnalytics)
                            {
                                baModel.LogMessage(LogLevel.Debug, "Message: NextPage SetupAnalyticsView");
                                Messenger.Default.Send(new NotificationMessage<ViewModelBase>(new SetupAnalyticsViewModel(), "nextPage"));
                            }
                            else
                            {
                                //Transition to ResultView when the customer has opted into analytics
                                baModel.LogMessage(LogLevel.Debug, "Message: NextPage ResultView");
                                Messenger.Default.Send(new NotificationMessage<ViewModelBase>(new ResultViewModel(), "nextPage"));
                            }
                            break;
                        case LaunchAction.Uninstall:
                            //Transition to SetupAnalyticsView when the customer has not opted into analytics
                            if (!baModel.Analytics.ParticipateAnalytics)
                            {
                                baModel.LogMessage(LogLevel.Debug, "Message: NextPage SetupAnalyticsView");
                                Messenger.Default.Send(new NotificationMessage<ViewModelBase>(new SetupAnalyticsViewModel(), "nextPage"));
                            }
                            else
                            {
                                //Transition to UninstallResultView when the customer has opted into analytics
                                baModel.LogMessage(LogLevel.Debug, "Message: NextPage UninstallResultView");
                                Messenger.Default.Send(new NotificationMessage<ViewModelBase>(new UninstallResultViewModel(), "nextPage"));
                            }
                            break;
                        default:
                            baModel.LogMessage("onApplyComplete(): BaRunMode switch default reached!");
                            break;
                    }
                    break;
                default:
                    // Non-full display modes end the engine with the success status stored in
                    // FinalResult.
                    baModel.BaEngine.Quit(baModel.FinalResult);
                    break;
            }
            baModel.LogMessage(LogLevel.Debug, "End onApplyComplete()");
        }
        #endregion

        /// <summary>
        /// Cancel does not stop the engine directly: it sets the shared flag that the next cache,
        /// MSI message or execute callback turns into Result.Cancel, and onApplyComplete then picks
        /// the cancel page.
        /// </summary>
        private void cancelEngineApply()
        {
            lock (this)
            {
                baModel.Cancelled = true;
                StepText = CustomBaRes.PROGRESS_VM_CANCEL_STEPTEXT;
                CancelIsEnabled = false;
            }
        }

        /// <summary>
        /// Only writes log lines; args.Result is left as the engine passed it.
        /// </summary>
        private void onExecuteFilesInUse(object sender, ExecuteFilesInUseEventArgs args)
        {
            lock (this)
            {
                baModel.LogMessage(LogLevel.Debug, "Begin onExecuteFilesInUse()");

                baModel.LogMessage(LogLevel.Debug, "End onExecuteFilesInUse()");
            }
        }

        /// <summary>
        /// Detaching here also removes onApplyComplete, so a later ApplyComplete does not reach
        /// this view model. After an error, the page change or Quit below is therefore the last one
        /// made here, and a cancelled run gets neither from this handler.
        /// </summary>
        private void onError(object sender, Microsoft.Tools.WindowsInstallerXml.Bootstrapper.ErrorEventArgs e)
        {
            lock (this)
            {
                baModel.LogMessage(LogLevel.Debug, "Begin onError()");
                //Unregister it in case onApplyComplete has not reached yet
                unregisterEventHandler();

                //Send external progress object information that the installation is complete
                if (externalProgress != null)
                {
                    externalProgress.SendExternalProgress(-1);
                    externalProgress.Close();
                }

                //Get the installation result code
                baModel.FinalResult = e.ErrorCode;

                //Log the installation result code
                ErrorCodeData errorCodeData = new ErrorCodeData(baModel.FinalResult);
                baModel.Analytics.Log(baModel.Product.ToString(), "CustomBA", "FinalResult", errorCodeData);

                //When the bootstrapper is canceled during installation
                if (baModel.Cancelled)
                {
                    baModel.LogMessage(LogLevel.Debug, "onError() cancelled!");
                    e.Result = Result.Cancel;
                }
                else
                {
                    // Uses the engine's own message text instead of the system lookup. For
                    // example, ErrorCode 1603 shows as that text plus ", Code: 0x00000643".
                    baModel.ErrorText = String.Format("{0}, Code: 0x{1:x8}", e.ErrorMessage, e.ErrorCode);
                    baModel.LogMessage("ErrorText = " + baModel.ErrorText);

                    // As in onApplyComplete, only a full UI moves to another page. Passive, silent
                    // and embedded runs end the engine with the error code as the exit code.
                    switch (baModel.BaCommand.Display)
                    {
                        case Display.Full:
                            //Transition to SetupAnalyticsView when the customer has not opted into analytics
                            if (!baModel.Analytics.ParticipateAnalytics)
                            {
                                baModel.LogMessage(LogLevel.Debug, "Message: NextPage SetupAnalyticsView");
                                Messenger.Default.Send(new NotificationMessage<ViewModelBase>(new SetupAnalyticsViewModel(), "nextPage"));
                            }
                            else
                            {
                                //Transition to ErrorView when the customer has opted into analytics
                                baModel.LogMessage(LogLevel.Debug, "Message: NextPage ErrorView");
                                Messenger.Default.Send(new NotificationMessage<ViewModelBase>(new ErrorViewModel(), "nextPage"));
                            }
                            break;
                        default:
                            baModel.BaEngine.Quit(baModel.FinalResult);
                            break;
                    }

                }
                baModel.LogMessage(LogLevel.Debug, "End onError()");
            }
        }

        /// <summary>
        /// Each -= builds a new delegate, which still removes the earlier subscription because
        /// delegates compare by target and method. Removing one that is already detached does
        /// nothing, so calling this from both onError and onApplyComplete is harmless.
        /// </summary>
        private void unregisterEventHandler()
        {
            baModel.LogMessage(LogLevel.Debug, "Begin unregisterEventHandler()");
            // Unregister events from BootstrapperApplication
            baModel.BA.PlanBegin -= new EventHandler<PlanBeginEventArgs>(onPlanBegin);
            baModel.BA.PlanPackageComplete -= new EventHandler<PlanPackageCompleteEventArgs>(onPlanPackageComplete);
            baModel.BA.ApplyPhaseCount -= new EventHandler<ApplyPhaseCountArgs>(onApplyPhaseCount);
            baModel.BA.CacheAcquireProgress -= new EventHandler<CacheAcquireProgressEventArgs>(onCacheAcquireProgress);
            baModel.BA.CacheComplete -= new EventHandler<CacheCompleteEventArgs>(onCacheComplete);
            baModel.BA.ExecuteMsiMessage -= new EventHandler<ExecuteMsiMessageEventArgs>(onExecuteMsiMessage);
            baModel.BA.ExecuteProgress -= new EventHandler<ExecuteProgressEventArgs>(onExecuteProgress);
            baModel.BA.ApplyComplete -= new EventHandler<ApplyCompleteEventArgs>(onApplyComplete);
            baModel.BA.Error -= new EventHandler<Microsoft.Tools.WindowsInstallerXml.Bootstrapper.ErrorEventArgs>(onError);
            baModel.LogMessage(LogLevel.Debug, "End unregisterEventHandler()");
        }
    }
}
