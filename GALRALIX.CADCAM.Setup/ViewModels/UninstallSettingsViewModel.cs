using GALRALIX.CADCAM.Setup.Models;
using GALRALIX.CADCAM.Setup.Resources;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.CommandWpf;
using GalaSoft.MvvmLight.Messaging;
using CommonServiceLocator;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using System.IO;
using System.Windows;
using System.Windows.Input;

namespace GALRALIX.CADCAM.Setup.ViewModels
{
    /// <summary>
    /// Internal ViewModel representing the UninstallSettings page
    /// </summary>
    /// <seealso cref="GalaSoft.MvvmLight.ViewModelBase" />
    /// <seealso cref="GALRALIX.CADCAM.Setup.ViewModels.IPageViewModel" />
    internal class UninstallSettingsViewModel : ViewModelBase, IPageViewModel
    {
        #region Fields

        private ICommand uninstallLogsCommand;
        private ICommand nextCommand;
        private Visibility nextVisibility;
        /// <summary>
        /// The checkbox stays Hidden, not Collapsed, until a Logs folder is found, so the layout
        /// keeps its space either way.
        /// </summary>
        private Visibility logsVisibility = Visibility.Hidden;
        private string labelText = string.Empty;
        private string stepText = CustomBaRes.UNINSTALL_SETTINGS_VM_STEPTEXT;
        private string uninstallLogsCBText = CustomBaRes.UNINSTALL_SETTINGS_VM_LOGS_CHECKBOXTEXT;
        private string uninstallLogsCBPath = string.Empty;
        private string nextLabelContent = CustomBaRes.NEXT_TEXT;
        private bool nextIsEnabled = true;

        #endregion

        #region Constructor

        /// <summary>
        /// Base Constructor
        /// </summary>
        public UninstallSettingsViewModel()
        {
            baModel = ServiceLocator.Current.GetInstance<BootstrapperApplicationModel>();

            // BundleDisplayName is put into the localized label template through the {0}
            // placeholder.
            LabelText = string.Format(CustomBaRes.UNINSTALL_SETTINGS_VM_LABEL, baModel.BundleDisplayName);

            // The log checkbox is only shown when a Logs folder is found, so this check must run
            // while the page is being built.
            initUninstallPathes();
        }

        #endregion

        #region Commands

        /// <summary>
        /// Gets the command to handle the Logcheckbox changes.
        /// </summary>
        public ICommand UninstallLogsCommand
        {
            get
            {
                if (uninstallLogsCommand == null)
                {
                    // The CommandParameter is expected to be the checkbox's bool state;
                    // RelayCommand<bool> will not run with a parameter of any other type.
                    uninstallLogsCommand = new RelayCommand<bool>(p => handleUninstallLogsCommand(p));
                }

                return uninstallLogsCommand;
            }
        }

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
            get { return "UninstallSettingsVM"; }
        }

        /// <summary>
        /// Gets the visibility of loggings.
        /// </summary>
        public Visibility LogsVisibility
        {
            get { return logsVisibility; }
            private set
            {
                if (logsVisibility != value)
                {
                    logsVisibility = value;
                    RaisePropertyChanged("LogsVisibility");
                }
            }
        }

        /// <summary>
        /// Gets or sets the label text.
        /// </summary>
        public string LabelText
        {
            get { return labelText; }
            set
            {
                if (labelText != value)
                {
                    labelText = value;
                    RaisePropertyChanged("LabelText");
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
        /// Gets or sets the uninstall logs CB text.
        /// </summary>
        public string UninstallLogsCBText
        {
            get { return uninstallLogsCBText; }
            set
            {
                if (uninstallLogsCBText != value)
                {
                    uninstallLogsCBText = value;
                    RaisePropertyChanged("UninstallLogsCBText");
                }
            }
        }

        /// <summary>
        /// Gets or sets the uninstall logs CB path.
        /// </summary>
        public string UninstallLogsCBPath
        {
            get { return uninstallLogsCBPath; }
            set
            {
                if (uninstallLogsCBPath != value)
                {
                    uninstallLogsCBPath = value;
                    RaisePropertyChanged("UninstallLogsCBPath");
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
        /// Initializes the loggings pathes and ui.
        /// </summary>
        private void initUninstallPathes()
        {
            baModel.LogMessage(LogLevel.Debug, "Enter InitUninstallPathes()");

            // The path is built the same way as in UninstallResultViewModel, so the folder shown
            // here is the one that will be deleted.
            if (new DirectoryInfo(Path.Combine(baModel.InstallPath, "Logs")).Exists)
            {
                baModel.LogMessage(LogLevel.Verbose, "InitUninstallPathes() - Logs Folder exists!");

                // When no Logs folder exists, the checkbox stays hidden and DeleteLogsFolder keeps
                // whatever value the model already had.
                LogsVisibility = Visibility.Visible;
                UninstallLogsCBPath = Path.Combine(baModel.InstallPath, "Logs");
            }

            baModel.LogMessage(LogLevel.Debug, "Exit InitUninstallPathes()");
        }

        /// <summary>
        /// Handles the Logcheckbox commands.
        /// </summary>
        /// <param name="isChecked">special checkbox value</param>
        private void handleUninstallLogsCommand(bool isChecked)
        {
            // Only the flag is stored here; the actual deletion happens later, on the result page,
            // after the uninstall has run.
            baModel.DeleteLogsFolder = isChecked;
        }

        /// <summary>
        /// Navigate to the next page of the installation.
        /// </summary>
        private void nextPage()
        {
            // A new ProgressViewModel is created on every click; the shell receives it through the
            // "nextPage" message and shows it.
            MessengerInstance.Send(new NotificationMessage<ViewModelBase>(new ProgressViewModel(), "nextPage"));
        }

        #endregion
    }
}
