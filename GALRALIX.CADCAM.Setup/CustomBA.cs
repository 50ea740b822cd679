// Burn finds the bootstrapper application of this assembly through this attribute.
[assembly: Microsoft.Tools.WindowsInstallerXml.Bootstrapper.BootstrapperApplication(typeof(GALRALIX.CADCAM.Setup.CustomBA))]

namespace GALRALIX.CADCAM.Setup
{
    using System;
    using System.IO;
    using System.Media;
    using System.Threading;
    using System.Windows;
    using System.Windows.Threading;

    using GALRALIX.CADCAM.Setup.ViewModels;
    using GALRALIX.CADCAM.Setup.Models;

    using GalaSoft.MvvmLight.Ioc;
    using GalaSoft.MvvmLight.Messaging;

    using CommonServiceLocator;
    using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;

    public class CustomBA : BootstrapperApplication
    {
        #region Private Properties

        /// <summary>
        /// Static so that HandleMessage can reach the dispatcher that Run captured. InvokeShutdown
        /// on it may be called from any thread.
        /// </summary>
        private static Dispatcher currentDispatcher { get; set; }
        /// <summary>
        /// Set to true when the action is not Install, or when /SkipLauncherCheck is passed. It is
        /// read once, at the launcher check, after the command line has been parsed.
        /// </summary>
        private bool skipLauncherCheck { get; set; }

        #endregion

        #region Overrides

        protected override void Run()
        {
            // This must be captured before Dispatcher.Run, so that a later "close" message shuts
            // down the loop running on this thread.
            currentDispatcher = Dispatcher.CurrentDispatcher;

            Engine.Log(LogLevel.Standard, "Running the CustomBA.");

            var command = this.Command;
            // For example, Uninstall or Repair skips the launcher wait, while Install keeps it
            // unless a switch disables it.
            if (LaunchAction.Install != command.Action)
            {
                // Only an install has to be started from the SetupLauncher
                skipLauncherCheck = true;
            }

            // The locator provider must be set before any GetInstance call. SimpleIoc then hands
            // out one cached instance per registered type, so parseCommandLine gets this same
            // model.
            ServiceLocator.SetLocatorProvider(() => SimpleIoc.Default);
            SimpleIoc.Default.Register<BootstrapperApplicationModel>(() => new BootstrapperApplicationModel(this));
            var model = ServiceLocator.Current.GetInstance<BootstrapperApplicationModel>();
            SimpleIoc.Default.Register<ApplicationViewModel>();
            var applicationViewModel = ServiceLocator.Current.GetInstance<ApplicationViewModel>();

            // Any of these four AC types marks the system as AC 2. Every other type leaves
            // IsAC2System unchanged.
            if (Enums.ACType.ACIITypeFullCCT == model.ACType ||
                Enums.ACType.ACIITypeFullQCC == model.ACType ||
                Enums.ACType.ACIITypeConnectCCT == model.ACType ||
                Enums.ACType.ACIITypeConnectQCC == model.ACType)
            {
                Engine.Log(LogLevel.Standard, "AC 2 System detected!");

                model.IsAC2System = true;
            }

            new BurnSettingsModel(model);
            // The command is read again and its arguments are parsed only after the model exists,
            // because parseCommandLine writes into it. This happens before the launcher check,
            // because /SkipLauncherCheck must be known there.
            command = this.Command;
            parseCommandLine(command.GetCommandLineArgs());

            // The launcher handshake applies only to a plain install that is neither an update nor
            // a material pack.
            if (!skipLauncherCheck && !model.IsUpdate && !model.IsMaterialpack)
            {
                Engine.Log(LogLevel.Verbose, "Checking if started from SetupLauncher.");
                // OpenOrWait retries every 50 ms while its counter is at most 3000, which gives 61
                // attempts. It returns null if the event never appears.
                var eventHandle = NamedEvents.OpenOrWait("DSSetupLauncher", 3000);
                if (eventHandle == null)
                {
                    Engine.Log(LogLevel.Verbose, "Unable to acquire DSSetupLauncher handle.");
                    // Exit code 0 ends the bundle without running anything when the launcher's
                    // event is absent.
                    Engine.Quit(0);
                    return;
                }

                // This has no timeout: the thread blocks until the launcher signals the event.
                eventHandle.WaitOne();
                Engine.Log(LogLevel.Verbose, "Started from SetupLauncher.");
                eventHandle.Close();
            }

            // get the product set up
            model.Product = Enums.Products.unknown;

            // These checks are not exclusive, so for a name that holds several tags the last
            // match wins.
            if (!string.IsNullOrEmpty(model.BundleDisplayName))
            {
                if (model.BundleDisplayName.Contains("CEREC SW"))
                {
                    model.Product = Enums.Products.CEREC;
                    Engine.Log(LogLevel.Verbose, "Setup product is CEREC");
                }

                if (model.BundleDisplayName.Contains("CEREC Ortho SW"))
                {
                    model.Product = Enums.Products.CERECOrtho;
                    Engine.Log(LogLevel.Verbose, "Setup product is CERECOrtho");
                }

                if (model.BundleDisplayName.Contains("Connect SW"))
                {
                    model.Product = Enums.Products.Connect;
                    Engine.Log(LogLevel.Verbose, "Setup product is Connect");
                }

                if (model.BundleDisplayName.Contains("inLab SW"))
                {
                    model.Product = Enums.Products.inLab;
                    Engine.Log(LogLevel.Verbose, "Setup product is inLab");
                }

                if (model.BundleDisplayName.Contains("inLab CAM SW"))
                {
                    model.Product = Enums.Products.inLabCAM;
                    Engine.Log(LogLevel.Verbose, "Setup product is inLabCAM");
                }

                if (model.BundleDisplayName.Contains("Beta"))
                {
                    model.IsBetaSetup = true;
                    Engine.Log(LogLevel.Verbose, "Setup product is a Beta Version");
                }

                // "RC" only produces a log line; no model flag records it. Contains is a
                // case-sensitive ordinal match.
                if (model.BundleDisplayName.Contains("RC"))
                {
                    Engine.Log(LogLevel.Verbose, "Setup product is a Release Candidate");
                }
            }

            // initialize analytics
            model.InitAnalytics();

            // wait until we know what we need..
            while (!model.DetectFinished)
            {
                // Detection finishes outside this method. The loop polls every 15 ms with no
                // timeout, so Run waits here until DetectFinished becomes true.
                Thread.Sleep(15);
            }

            // These three calls run only after detection has finished, in the order shown.
            model.ResolvePathes();
            model.CheckSetupLanguage();
            model.ConfigureAutoUpdate();

            // From here the display mode comes from the model's BaCommand, not from this.Command
            // read earlier.
            command = model.BaCommand;
            // Full and Passive show a product window. Every other display mode takes the branch
            // without UI.
            if (Display.Full == command.Display || Display.Passive == command.Display)
            {
                // we need to listen to this message globally so just store a reference in here so it doesn't get GCd
                Messenger.Default.Register<NotificationMessage>(this, this.HandleMessage);

                // Passive starts directly on the progress page, while Full starts on setup
                // language selection.
                if (Display.Passive == command.Display)
                {
                    applicationViewModel.CurrentPageViewModel = new ProgressViewModel();
                }
                else
                {
                    applicationViewModel.CurrentPageViewModel = new SetupLanguageSelectionViewModel();
                }

                // Create the view and bind it to the window.
                Window window = null;
                // If the product stayed unknown, because the name was empty or no tag matched, no
                // case sets a window and Run quits with -1.
                switch (model.Product)
                {
                    case Enums.Products.CEREC:
                        window = new Views.CERECSetupWindow();
                        model.SetWindowHandle(window);
                        break;
                    case Enums.Products.CERECOrtho:
                        window = new Views.CERECOrthoSetupWindow();
                        model.SetWindowHandle(window);
                        break;

                    case Enums.Products.inLab:
                        window = new Views.inLabSetupWindow();
                        model.SetWindowHandle(window);
                        break;

                    case Enums.Products.inLabCAM:
                        window = new Views.inLabCAMSetupWindow();
                        model.SetWindowHandle(window);
                        break;

                    case Enums.Products.Connect:
                        window = new Views.ConnectSetupWindow();
                        model.SetWindowHandle(window);
                        break;
                }

                // show product specific window
                if (window != null)
                {
                    // Every product window shares the same application view model, whose
                    // CurrentPageViewModel was set above.
                    window.DataContext = applicationViewModel;
                    window.Show();
                }
                else
                {
                    Engine.Log(LogLevel.Verbose, "No product window found!");
                    Engine.Log(LogLevel.Verbose, "Leaving the CustomBA.");
                    Engine.Quit(-1);
                    return;
                }

                // If no event of this name exists, it is created signaled and manual-reset. If one
                // exists, it is opened as it is and these arguments have no effect. The handle
                // stays open for as long as the dispatcher loop runs.
                var progressEvent = NamedEvents.OpenOrCreate("DSCbaVisibility", true, EventResetMode.ManualReset);
                // This blocks until HandleMessage receives "close" and calls InvokeShutdown. Only
                // after that do the cleanup and Quit below run.
                Dispatcher.Run();
                progressEvent.Close();

                // Clear our setup analytics participation setting
                model.Analytics.ClearSetupAnalyticsParticipation();

                // close all analytics object
                model.Analytics.Close();

                Engine.Log(LogLevel.Standard, "Leaving the CustomBA.");
                // The model's FinalResult becomes the exit code that Burn reports.
                this.Engine.Quit(model.FinalResult);
            }
            else
            {
                // Unlike the UI branch, Run returns right after constructing the progress view
                // model, without a dispatcher loop.
                Engine.Log(LogLevel.Verbose, "Running without UI!");
                NamedEvents.OpenOrCreate("DSCbaVisibility", true, EventResetMode.ManualReset);
                new ProgressViewModel();
            }
        }

        #endregion

        #region Private Members

        /// <summary>
        /// Every argument is tested against every switch, and unknown arguments are ignored. A
        /// repeated switch overwrites the earlier value. Switch names are compared
        /// case-insensitively.
        /// </summary>
        private void parseCommandLine(string[] args)
        {
            var model = ServiceLocator.Current.GetInstance<BootstrapperApplicationModel>();

            foreach (string arg in args)
            {
                if (String.Equals(arg, "/SkipLauncherCheck", StringComparison.OrdinalIgnoreCase))
                {
                    skipLauncherCheck = true;
                }

                if (arg.StartsWith("/InstallFolder=", StringComparison.OrdinalIgnoreCase))
                {
                    // The value is the text between the first and second '=', trimmed. For
                    // example, "/InstallFolder= D:\Apps " gives "D:\Apps", which GetFullPath
                    // resolves, turning a relative path into one based on the current directory.
                    // An empty value makes GetFullPath throw ArgumentException.
                    var installDir = arg.Split(new[] { '=' })[1].Trim();
                    model.InstallRootPath = Path.GetFullPath(installDir);
                    // Only the install folder is also passed to Burn as a string variable. The
                    // other folders are stored on the model alone.
                    Engine.StringVariables["INSTALLFOLDER"] = model.InstallRootPath;
                }

                if (arg.StartsWith("/DataFolder=", StringComparison.OrdinalIgnoreCase))
                {
                    var dataFolder = arg.Split(new[] { '=' })[1].Trim();
                    model.DataFolderPath = Path.GetFullPath(dataFolder);
                }

                if (arg.StartsWith("/CamDataFolder=", StringComparison.OrdinalIgnoreCase))
                {
                    var camDataFolder = arg.Split(new[] { '=' })[1].Trim();
                    model.CamDataFolderPath = Path.GetFullPath(camDataFolder);
                }

                if (arg.StartsWith("/CommonDataFolder=", StringComparison.OrdinalIgnoreCase))
                {
                    var commonDataFolder = arg.Split(new[] { '=' })[1].Trim();
                    model.CommonDataFolderPath = Path.GetFullPath(commonDataFolder);
                }

                if (arg.StartsWith("/CamArchiveFolder=", StringComparison.OrdinalIgnoreCase))
                {
                    var camArchiveFolder = arg.Split(new[] { '=' })[1].Trim();
                    model.CamArchiveFolderPath = Path.GetFullPath(camArchiveFolder);
                }

                // This matches only the exact text "=true", so "/CreateRollbackData=1" is ignored.
                // Neither this flag nor ReportProgress can be set back to false here.
                if (String.Equals(arg, "/CreateRollbackData=true", StringComparison.OrdinalIgnoreCase))
                {
                    model.CreateRollbackData = true;
                }

                if (String.Equals(arg, "/ReportProgress=true", StringComparison.OrdinalIgnoreCase))
                {
                    model.ReportProgress = true;
                }

                if (arg.StartsWith("/SessionID=", StringComparison.OrdinalIgnoreCase))
                {
                    var sessionID = arg.Split(new[] { '=' });
                    // A malformed GUID makes Guid.Parse throw FormatException. Nothing here
                    // catches it, so the exception leaves Run.
                    model.SessionID = Guid.Parse(sessionID[1].Trim());
                }
            }
        }

        /// <summary>
        /// This receives every NotificationMessage sent through the default messenger after the
        /// registration in Run.
        /// </summary>
        private void HandleMessage(NotificationMessage message)
        {
            // Only the exact, case-sensitive text "close" ends the UI loop. Other notifications
            // are ignored.
            if (message.Notification == "close")
            {
                currentDispatcher.InvokeShutdown();
            }
        }
        #endregion
    }
}
