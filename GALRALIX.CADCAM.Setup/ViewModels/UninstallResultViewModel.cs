/*
 * Removes leftover install folders as soon as the final uninstall page is built, then closes setup
 * when its button command runs. The constructor takes the shared BootstrapperApplicationModel from
 * the service locator and calls cleanupFolders. That method reads DeleteLogsFolder (set from the
 * logs checkbox on the uninstall settings page), IsUpdate, IsMaterialpack, InstallPath and
 * InstallRootPath, so these must be set before this page is created. Each folder delete gets one
 * retry after a short pause on IO or access errors, and if the retry also fails the failure is
 * only logged. NextCommand calls closeSetup, which may run the analytics log collector and then
 * broadcasts a "close" notification.
 */
using GALRALIX.CADCAM.Setup.Models;
using GALRALIX.CADCAM.Setup.Resources;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.CommandWpf;
using GalaSoft.MvvmLight.Messaging;
using CommonServiceLocator;
using System;
using System.IO;
using System.Threading;
using System.Windows;
using System.Windows.Input;

namespace GALRALIX.CADCAM.Setup.ViewModels
{
    /// <summary>
    /// Internal ViewModel representing the final page of the uninstall process
    /// </summary>
    /// <seealso cref="GalaSoft.MvvmLight.ViewModelBase" />
    /// <seealso cref="GALRALIX.CADCAM.Setup.ViewModels.IPageViewModel" />
    internal class UninstallResultViewModel : ViewModelBase, IPageViewModel
    {
        #region Fields

        private ICommand nextCommand;
        /// <summary>
        /// Not set in the field initializer, so it starts at Visibility.Visible, the enum's zero
        /// value.
        /// </summary>
        private Visibility nextVisibility;
        private string uninstallResultText = CustomBaRes.UNINSTALL_RESULT_VM_RESULTTEXT;
        private string stepText = CustomBaRes.UNINSTALL_RESULT_VM_STEPTEXT;
        /// <summary>
        /// The button shows the close text, because this is the last page and its command ends
        /// setup.
        /// </summary>
        private string nextLabelContent = CustomBaRes.CLOSE_TEXT;
        private bool nextIsEnabled = true;

        #endregion

        #region Constructor

        /// <summary>
        /// Base Constructor
        /// </summary>
        public UninstallResultViewModel()
        {
            // Must be assigned before cleanupFolders runs, because every step of the cleanup reads
            // the model.
            baModel = ServiceLocator.Current.GetInstance<BootstrapperApplicationModel>();
            // The cleanup runs synchronously on the thread that builds the page, so construction
            // waits for all deletes and any 10 ms retry pauses.
            cleanupFolders();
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
                // Created once and then reused, so every binding to NextCommand gets the same
                // command instance.
                if (nextCommand == null)
                {
                    nextCommand = new RelayCommand(() => closeSetup());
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
            get { return "UninstallResultVM"; }
        }

        /// <summary>
        /// Gets or sets the uninstall result text.
        /// </summary>
        public string UninstallResultText
        {
            get { return uninstallResultText; }
            set
            {
                // The equality check means PropertyChanged is raised only when the text really
                // changes.
                if (uninstallResultText != value)
                {
                    uninstallResultText = value;
                    RaisePropertyChanged("UninstallResultText");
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

        #endregion

        #region Private Methods

        /// <summary>
        /// Removes the loggings and with given uninstall command line parameters also remove files/folders that have been created.
        /// </summary>
        private void cleanupFolders()
        {
            // Marks in the setup log where the folder cleanup starts, so any retry messages that
            // follow can be traced to it.
            baModel.LogMessage("Folder Cleanup");

            try
            {
                // The Logs folder is removed only when the user asked for it; otherwise it stays,
                // and that also keeps InstallPath from being empty later.
                if (baModel.DeleteLogsFolder)
                {
                    DirectoryInfo logsDir = new DirectoryInfo(Path.Combine(baModel.InstallPath, "Logs"));
                    if (logsDir.Exists)
                    {
                        // A recursive delete, so all files and subfolders inside Logs are removed
                        // with it.
                        logsDir.Delete(true);
                    }
                }
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
            {
                // An IOException usually means a file is still held open, and access can be denied
                // on a read-only file, so one more attempt is made after a short pause instead of
                // failing the page.
                baModel.LogMessage("Retrying to delete log folder!");
                Thread.Sleep(10);
                // The DirectoryInfo is built again so that Exists reflects the folder's state
                // after the first attempt, which may already have removed it.
                DirectoryInfo logsDir = new DirectoryInfo(Path.Combine(baModel.InstallPath, "Logs"));
                if (logsDir.Exists)
                {
                    // This inner catch takes any exception, so a second failure is logged and the
                    // cleanup goes on to the next folder.
                    try
                    {
                        logsDir.Delete(true);
                    }
                    catch
                    {
                        baModel.LogMessage("The logs folder could not be deleted! Continuing ...");
                    }

                }
            }

            // Bin is removed only on a full uninstall; update and materialpack runs keep it.
            if (!baModel.IsUpdate && !baModel.IsMaterialpack)
            {
                try
                {
                    DirectoryInfo binDir = new DirectoryInfo(Path.Combine(baModel.InstallPath, "Bin"));
                    if (binDir.Exists)
                    {
                        binDir.Delete(true);
                    }
                }
                catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
                {
                    baModel.LogMessage("Retrying to delete bin folder!");
                    Thread.Sleep(10);
                    DirectoryInfo binDir = new DirectoryInfo(Path.Combine(baModel.InstallPath, "Bin"));
                    if (binDir.Exists)
                    {
                        try
                        {
                            binDir.Delete(true);
                        }
                        catch
                        {
                            baModel.LogMessage("The bin folder could not be deleted! Continuing ...");
                        }
                    }
                }
            }

            // Same condition as the Bin step, so TLibBio is kept for update and materialpack runs
            // and removed otherwise.
            if (!baModel.IsUpdate && !baModel.IsMaterialpack)
            {
                try
                {
                    DirectoryInfo tlib64BioDir = new DirectoryInfo(Path.Combine(baModel.InstallPath, "TLibBio"));
                    if (tlib64BioDir.Exists)
                    {
                        tlib64BioDir.Delete(true);
                    }
                }
                catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
                {
                    baModel.LogMessage("Retrying to delete TLibBio folder!");
                    Thread.Sleep(10);
                    DirectoryInfo tlib64BioDir = new DirectoryInfo(Path.Combine(baModel.InstallPath, "TLibBio"));
                    if (tlib64BioDir.Exists)
                    {
                        try
                        {
                            tlib64BioDir.Delete(true);
                        }
                        catch
                        {
                            baModel.LogMessage("The TLibBio folder could not be deleted! Continuing ...");
                        }
                    }
                }
            }

            try
            {
                // InstallPath is removed only when no entries remain. For example, if Logs was
                // kept, the folder still holds that entry and is left alone. If InstallPath is
                // already missing, isDirectoryEmpty throws DirectoryNotFoundException, an
                // IOException. The retry then finds Exists false and does nothing.
                if (isDirectoryEmpty(baModel.InstallPath))
                {
                    DirectoryInfo installDir = new DirectoryInfo(baModel.InstallPath);
                    if (installDir.Exists)
                    {
                        installDir.Delete(true);
                    }
                }
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
            {
                baModel.LogMessage("Retrying to delete installpath folder!");
                Thread.Sleep(10);
                DirectoryInfo installDir = new DirectoryInfo(baModel.InstallPath);
                if (installDir.Exists)
                {
                    try
                    {
                        installDir.Delete(true);
                    }
                    catch
                    {
                        baModel.LogMessage("The installpath folder could not be deleted! Continuing ...");
                    }
                }
            }

            try
            {
                // The root path is checked last, so entries removed by the earlier steps are
                // already gone when its emptiness is tested.
                if (isDirectoryEmpty(baModel.InstallRootPath))
                {
                    DirectoryInfo rootDir = new DirectoryInfo(baModel.InstallRootPath);
                    if (rootDir.Exists)
                    {
                        rootDir.Delete(true);
                    }
                }
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
            {
                baModel.LogMessage("Retrying to delete rootpath folder!");
                Thread.Sleep(10);
                DirectoryInfo rootDir = new DirectoryInfo(baModel.InstallRootPath);
                if (rootDir.Exists)
                {
                    try
                    {
                        rootDir.Delete(true);
                    }
                    catch
                    {
                        baModel.LogMessage("The rootpath folder could not be deleted! Continuing ...");
                    }
                }
            }
        }

        /// <summary>
        /// Check if directory is empty.
        /// </summary>
        /// <param name="path">path</param>
        /// <returns><c>true</c> if the directory has no entries; otherwise, <c>false</c>.</returns>
        private bool isDirectoryEmpty(string path)
        {
            // EnumerateFileSystemEntries yields entries lazily, so at most one entry is read
            // instead of listing the whole folder.
            using (var enumerator = Directory.EnumerateFileSystemEntries(path).GetEnumerator())
            {
                // MoveNext returns false only when there is no first entry. That means the folder
                // has no files and no subfolders.
                return !enumerator.MoveNext();
            }
        }

        /// <summary>
        /// Close the setup and send an event to close the application.
        /// </summary>
        private void closeSetup()
        {
            // The log collector runs only when the user chose to take part in analytics; otherwise
            // setup closes straight away.
            if (baModel.Analytics.ParticipateAnalytics)
            {
                baModel.Analytics.RunLogCollector(true);
            }

            // Sent on the default messenger as a plain NotificationMessage with the text "close",
            // so only a receiver registered for that message type and text acts on it.
            Messenger.Default.Send(new NotificationMessage("close"));
        }

        #endregion
    }
}
