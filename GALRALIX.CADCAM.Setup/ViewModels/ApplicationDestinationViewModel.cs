/*
 * Lets the user pick an install folder and keeps the shared bootstrapper model and the engine's
 * INSTALLFOLDER variable in step with that pick. The browse handler opens a folder dialog and
 * checks the pick with ValidatePath and IsDirectoryEmpty. A good pick is combined with the
 * engine's ApplicationDirectory variable and written back. A bad pick shows a resource message in
 * place of the path and disables Next. Cancelling the dialog or using the reset command restores
 * the path captured in the constructor. invalidCounter and InvalidInstallPathSelected are shared
 * by these handlers and decide whether Next is enabled.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Input;
using GALRALIX.CADCAM.Setup.Enums;
using GALRALIX.CADCAM.Setup.Models;
using GALRALIX.CADCAM.Setup.Resources;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.CommandWpf;
using GalaSoft.MvvmLight.Messaging;
using CommonServiceLocator;

namespace GALRALIX.CADCAM.Setup.ViewModels
{
    class ApplicationDestinationViewModel : ViewModelBase, IPageViewModel
    {
        #region Members
        /// <summary>
        /// Shared bootstrapper model taken from the service locator; this page reads the starting
        /// path and product from it and writes the chosen root and install path back to it.
        /// </summary>
        private BootstrapperApplicationModel baModel { get; set; }
        
        private ICommand nextCommand;
        private ICommand resetInstallPathCommand;
        private ICommand browseInstallPathCommand;
        
        /// <summary>
        /// Tracks the invalid state. It rises only when InvalidInstallPathSelected goes from false
        /// to true and falls only when that flag is cleared, so from its start at 0 it stays 0 or
        /// 1. Next is enabled only at 0.
        /// </summary>
        private int invalidCounter { get; set; }
        private string savedInstallRootPath { get; set; }
        /// <summary>
        /// Set in the constructor and never changed afterwards, so cancel and reset both return to
        /// the starting path, not to the last valid pick.
        /// </summary>
        private string savedInstallFolderPath { get; set; }

        private string installFolderPath;
        private bool invalidInstallPathSelected;

        /// <summary>
        /// Starts hidden; any confirmed dialog pick shows the reset control, and cancel or reset
        /// hides it again.
        /// </summary>
        private Visibility resetInstallPathVisibility = Visibility.Hidden;
        
        
        private string installDirectoryGroupBoxHeaderText = CustomBaRes.APPLICATION_DESTINATION_VM_INSTALLDIR_GB_HEADER;
        private string labelText = CustomBaRes.APPLICATION_DESTINATION_VM_LABEL;
        
    	private string stepText = CustomBaRes.APPLICATION_DESTINATION_VM_STEPTEXT;
        private string nextLabelContent = CustomBaRes.NEXT_TEXT;
        /// <summary>
        /// Never assigned in this class, so it keeps the enum default Visibility.Visible.
        /// </summary>
        private Visibility nextVisibility;
        private bool nextIsEnabled = true;

        #endregion

        #region Constructor
        /// <summary>
        /// The shown path and the saved fallback both start from the model's InstallPath, so the
        /// model must already be available from the locator with its path set when this page is
        /// built.
        /// </summary>
        public ApplicationDestinationViewModel()
        {
            this.baModel = ServiceLocator.Current.GetInstance<BootstrapperApplicationModel>();

            
            this.InstallFolderPath = this.baModel.InstallPath;
            this.savedInstallFolderPath = this.baModel.InstallPath;
        }
        #endregion

        #region Properties, Commands
        /// <summary>
        /// Each command is created on first read and cached, so every binding gets the same
        /// instance.
        /// </summary>
        public ICommand NextCommand
        {
            get
            {
                if (this.nextCommand == null)
                {
                    this.nextCommand = new RelayCommand(this.nextPage);
                }
                return this.nextCommand;
            }
        }
        public ICommand ResetInstallPathCommand
        {
            get
            {
                if (this.resetInstallPathCommand == null)
                {
                    this.resetInstallPathCommand = new RelayCommand(this.handleResetInstallPathCommand);
                }
                return this.resetInstallPathCommand;
            }
        }
        public ICommand BrowseInstallPathCommand
        {
            get
            {
                if (this.browseInstallPathCommand == null)
                {
                    this.browseInstallPathCommand = new RelayCommand(this.handleInstallPathCommand);
                }
                return this.browseInstallPathCommand;
            }
        }

        public string Name => "ApplicationDestinationVM";
        
        public Visibility ResetInstallPathVisibility
        {
            get
            {
                return resetInstallPathVisibility;
            }
            set
            {
                if (resetInstallPathVisibility != value)
                {
                    resetInstallPathVisibility = value;
                    RaisePropertyChanged("ResetInstallPathVisibility");
                }
            }
        }
        /// <summary>
        /// Bound display text: it holds a real path or, after a rejected pick, the invalid-path
        /// resource message, so read InvalidInstallPathSelected before treating it as a path.
        /// </summary>
        public string InstallFolderPath
        {
            get
            {
                return installFolderPath;
            }
            set
            {
                if (installFolderPath != value)
                {
                    installFolderPath = value;
                    RaisePropertyChanged("InstallFolderPath");
                }
            }
        }
        public bool InvalidInstallPathSelected
        {
            get
            {
                return invalidInstallPathSelected;
            }
            set
            {
                if (invalidInstallPathSelected != value)
                {
                    invalidInstallPathSelected = value;
                    RaisePropertyChanged("InvalidInstallPathSelected");
                }
            }
        }
        public string InstallDirectoryGroupBoxHeaderText
        {
            get
            {
                return installDirectoryGroupBoxHeaderText;
            }
            set
            {
                if (installDirectoryGroupBoxHeaderText != value)
                {
                    installDirectoryGroupBoxHeaderText = value;
                    RaisePropertyChanged("InstallDirectoryGroupBoxHeaderText");
                }
            }
        }
        public string LabelText
        {
            get
            {
                return labelText;
            }
            set
            {
                if (labelText != value)
                {
                    labelText = value;
                    RaisePropertyChanged("LabelText");
                }
            }
        }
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
        /// The private setter means only the browse and reset handlers change it, and they do so
        /// through the invalidCounter checks.
        /// </summary>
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

        #region Private Methods
        /// <summary>
        /// Checks the candidate folder against these rules in turn: blank text, a UNC share prefix,
        /// inside the model's program files folder, inside the SpecialFolder.ProgramFiles folder,
        /// inside the Windows folder, and text that GetFullPath refuses. Each rejection logs its
        /// reason through the model and returns false.
        /// </summary>
        private bool ValidatePath(string checkpath)
        {
            
            if (string.IsNullOrWhiteSpace(checkpath))
            {
                this.baModel.LogMessage("ValidatePath: checkpath is NullOrWhiteSpace");
                return false;
            }
            if (checkpath.StartsWith(@"\\"))
            {
                this.baModel.LogMessage("ValidatePath: checkpath is UNC path");
                return false;
            }

            
            var programFilesPath = this.baModel.ProgramFilesFolderPath;
            // Dropping one trailing backslash lets the prefix test also match the folder itself:
            // C:\Program Files\ becomes C:\Program Files, which matches both C:\Program Files and
            // C:\Program Files\App. As a plain prefix it also matches siblings that begin the same
            // way, such as C:\Program Files (x86).
            if(programFilesPath.EndsWith("\\", StringComparison.InvariantCultureIgnoreCase))
            {
                programFilesPath = programFilesPath.Remove(programFilesPath.Length-1);
            }
            if(checkpath.StartsWith(programFilesPath, StringComparison.InvariantCultureIgnoreCase))
            {
                this.baModel.LogMessage("ValidatePath: ProgramFiles denied");
                return false;
            }

            
            // Compares against the folder returned for SpecialFolder.ProgramFiles as given, with
            // no trailing-separator trimming.
            var x86 = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);
            if (checkpath.StartsWith(x86, StringComparison.InvariantCultureIgnoreCase))
            {
                this.baModel.LogMessage("ValidatePath: ProgramFilesX86 denied");
                return false;
            }

            
            var windowsFolder = Environment.GetFolderPath(Environment.SpecialFolder.Windows);
            if (checkpath.StartsWith(windowsFolder, StringComparison.InvariantCultureIgnoreCase))
            {
                this.baModel.LogMessage("ValidatePath: Windowsfolder denied");
                return false;
            }

        
            // Only whether GetFullPath throws matters here: text it cannot normalise, such as a
            // path with illegal characters, fails validation.
            try
            {
                var res = Path.GetFullPath(checkpath); 
            }
            catch
            {
                this.baModel.LogMessage("ValidatePath: GetFullPath Exception");
                return false;
            }

            return true;
        
        }
        /// <summary>
        /// Opens a folder dialog seeded with the current text and handles one of three outcomes. A
        /// valid empty folder becomes the new root. A rejected or non-empty folder puts the page in
        /// the invalid state. A cancelled dialog restores the saved path.
        /// </summary>
        private void handleInstallPathCommand()
        {
            
            var folderBrowserDialog = new FolderBrowserDialog();
            folderBrowserDialog.Description = CustomBaRes.SELECT_INSTALL_FOLDER_TEXT;
            folderBrowserDialog.RootFolder = Environment.SpecialFolder.MyComputer;
            folderBrowserDialog.SelectedPath = this.InstallFolderPath;
            
            var result = folderBrowserDialog.ShowDialog();

            if (result == DialogResult.OK)
            {
                
                if (ValidatePath(folderBrowserDialog.SelectedPath))   
                {
                    
                    // Emptiness is tested on the chosen folder itself, not on the subfolder
                    // appended below.
                    if (!IsDirectoryEmpty(folderBrowserDialog.SelectedPath))
                    {
                        
                        // Counting only on the false-to-true change keeps repeated bad picks from
                        // raising the counter above 1.
                        if(!this.InvalidInstallPathSelected)
                        {
                            this.invalidCounter += 1;
                        }

                        this.NextIsEnabled = false;
                        this.ResetInstallPathVisibility = Visibility.Visible;
                        this.InvalidInstallPathSelected = true;
                        // The message replaces the path text, but savedInstallFolderPath is
                        // untouched, so reset can still bring the old path back.
                        this.InstallFolderPath = CustomBaRes.APPLICATION_DESTINATION_VM_INVALIDPATH;
                        
                    }
                    else
                    {

                        this.baModel.InstallRootPath = folderBrowserDialog.SelectedPath;
                        // The install folder is the chosen root plus the engine's
                        // ApplicationDirectory string variable. For example, root D:\Apps with
                        // value Sub gives D:\Apps\Sub, which then goes into the INSTALLFOLDER
                        // engine variable and the model's InstallPath.
                        this.InstallFolderPath = Path.Combine(folderBrowserDialog.SelectedPath, this.baModel.BaEngine.StringVariables["ApplicationDirectory"]);
                        this.baModel.BaEngine.StringVariables["INSTALLFOLDER"] = this.InstallFolderPath;
                        this.baModel.InstallPath = this.InstallFolderPath;
                        
                        this.ResetInstallPathVisibility = Visibility.Visible;


                        
                        // Leaving the invalid state undoes its single increment: a counter of 1
                        // with the flag set drops to 0, which enables Next just below.
                        if (this.InvalidInstallPathSelected && this.invalidCounter > 0)
                        {
                            this.invalidCounter -= 1;
                        }
                        this.InvalidInstallPathSelected = false;
                        
                        if (invalidCounter < 1)
                        {
                            this.NextIsEnabled = true;
                        }
                        
                    }
                }
                else
                {
                    
                    if (!this.InvalidInstallPathSelected)
                    {
                        this.invalidCounter += 1;
                    }

                    this.NextIsEnabled = false;
                    this.ResetInstallPathVisibility = Visibility.Visible;
                    this.InvalidInstallPathSelected = true;
                    this.InstallFolderPath = CustomBaRes.APPLICATION_DESTINATION_VM_INVALIDPATH;

                }
            }
            else
            {
                
                // On cancel only the shown path and INSTALLFOLDER go back to the saved value; the
                // model's InstallPath and InstallRootPath keep whatever the last valid pick
                // stored.
                this.InstallFolderPath = this.savedInstallFolderPath;
                this.baModel.BaEngine.StringVariables["INSTALLFOLDER"] = this.savedInstallFolderPath;
                if (this.InvalidInstallPathSelected && this.invalidCounter > 0)
                {
                    this.invalidCounter -= 1;
                }
                this.ResetInstallPathVisibility = Visibility.Hidden;
                this.InvalidInstallPathSelected = false;
            }
            
            // Final check shared by every outcome; after an invalid pick the counter is at least
            // 1, so Next stays disabled.
            if (invalidCounter < 1)
            {
                this.NextIsEnabled = true;
            }
        }
        /// <summary>
        /// Does the same restore as a cancelled dialog. The saved path goes into the display and
        /// INSTALLFOLDER, the invalid state is cleared and its counter step undone, and the reset
        /// control is hidden. Next is enabled once the counter is 0.
        /// </summary>
        private void handleResetInstallPathCommand()
        {
            this.InstallFolderPath = this.savedInstallFolderPath;
            this.baModel.BaEngine.StringVariables["INSTALLFOLDER"] = this.InstallFolderPath;

            
            if (this.InvalidInstallPathSelected && this.invalidCounter > 0)
            {
                this.invalidCounter -= 1;
            }
            this.InvalidInstallPathSelected = false;

            
            this.ResetInstallPathVisibility = Visibility.Hidden;

            
            if (invalidCounter < 1)
            {
                this.NextIsEnabled = true;
            }
        }

        /// <summary>
        /// Stops after the first entry instead of listing the whole folder. It throws if the path
        /// does not exist; a folder that cannot be listed counts as not empty.
        /// </summary>
        private bool IsDirectoryEmpty(string path)
        {
            try
            {
                using (IEnumerator<string> enumerator = Directory.EnumerateFileSystemEntries(path).GetEnumerator())
                {
                    return !enumerator.MoveNext();
                }
            }
            catch (UnauthorizedAccessException)
            {
                return false;
            }
        }

        /// <summary>
        /// Posts a new page view model as a nextPage notification on the default Messenger. For
        /// either of the two Products values tested here, the license check page is skipped and the
        /// progress page follows.
        /// </summary>
        private void nextPage()
        {
            if(this.baModel.Product == Products.inLab || this.baModel.Product == Products.inLabCAM)
            {
                Messenger.Default.Send(new NotificationMessage<ViewModelBase>(new ProgressViewModel(), "nextPage"));
            }
            else
            {
                Messenger.Default.Send(new NotificationMessage<ViewModelBase>(new LicenseCheckViewModel(), "nextPage"));
            }

            
        }

        #endregion
    }
}
