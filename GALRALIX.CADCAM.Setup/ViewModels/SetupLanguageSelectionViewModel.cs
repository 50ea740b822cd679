/*
 * Runs the wizard's first page: it lets the user pick the setup language and decides which page
 * follows. The constructor builds a fixed list of six cultures and selects one from the saved
 * setting, the machine's installed UI culture, or an en-US fallback. It sets both resource classes
 * to that culture and writes it to the engine's SETUPLANGUAGE variable before the page texts are
 * read. It also scans running processes and records in the shared model whether a related program
 * is open. Changing the language repeats the culture and variable update and broadcasts
 * "updateResources" so other views refresh. The next command routes by the launch action and that
 * running flag.
 */
using GALRALIX.CADCAM.Setup.Models;
using GALRALIX.CADCAM.Setup.Resources;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.CommandWpf;
using GalaSoft.MvvmLight.Messaging;
using CommonServiceLocator;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using System;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Globalization;
using System.Windows;
using System.Windows.Input;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Controls;

namespace GALRALIX.CADCAM.Setup.ViewModels
{
    /// <summary>
    /// Page view model for language selection; it shares state with later pages through the
    /// bootstrapper model from the service locator.
    /// </summary>
    class SetupLanguageSelectionViewModel : ViewModelBase, IPageViewModel
    {
        #region Fields

        /// <summary>
        /// Filled once by initSetupLanguages in the fixed order de-DE, en-GB, en-US, fr-FR, it-IT,
        /// es-ES, which is the order the selection list shows.
        /// </summary>
        private ObservableCollection<SetupLanguageModel> setupLanguages = new ObservableCollection<SetupLanguageModel>();
        private ICommand updateSetupLanguageCommand;
        private ICommand nextCommand;
        private Visibility nextVisibility;
        /// <summary>
        /// These initialisers read resources before the constructor sets the culture, so
        /// initSetupLanguages reads the same keys again once the culture is set.
        /// </summary>
        private string labelText = CustomBaRes.SETUP_LANGUAGE_SELECTION_VM_LABEL;
        private string stepText = CustomBaRes.SETUP_LANGUAGE_SELECTION_VM_STEPTEXT;
        private string nextLabelContent = CustomBaRes.NEXT_TEXT;
        private bool nextIsEnabled = true;

        #endregion

        #region Constructor

        /// <summary>
        /// baModel must be assigned first, because both methods called below read and write it.
        /// </summary>
        public SetupLanguageSelectionViewModel()
        {
            //get injected reference
            this.baModel = ServiceLocator.Current.GetInstance<BootstrapperApplicationModel>();

            initSetupLanguages();
            checkApplicationsRunning();
        }

        #endregion

        #region Commands

        public ICommand UpdateSetupLanguage
        {
            get
            {
                if (updateSetupLanguageCommand == null)
                    updateSetupLanguageCommand = new RelayCommand<string>(p => this.changeResourceCulture(p));
                return updateSetupLanguageCommand;
            }
        }

        public ICommand NextCommand
        {
            get
            {
                if (nextCommand == null)
                    nextCommand = new RelayCommand(this.nextPage);
                return nextCommand;
            }
        }
        #endregion

        #region Properties
        public string Name
        {
            get { return "SetupLanguageSelectionVM"; }
        }

        public ObservableCollection<SetupLanguageModel> SetupLanguages
        {
            get { return setupLanguages; }
            private set
            {
                // The setter raises a change notification only when a different collection
                // instance is assigned; adding items goes through the collection's own
                // notifications.
                if (setupLanguages != value)
                {
                    setupLanguages = value;
                    RaisePropertyChanged("SetupLanguages");
                }
            }
        }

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
            get { return this.nextVisibility; }
            private set
            {
                if (this.nextVisibility != value)
                {
                    this.nextVisibility = value;
                    this.RaisePropertyChanged("NextVisibility");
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
        /// Shared model holding SetupLanguage, the engine, the launch command and the
        /// running-application flag used here.
        /// </summary>
        BootstrapperApplicationModel baModel { get; set; }
        #endregion
        #region Methods
        /// <summary>
        /// Initialize all setup languages
        /// </summary>
        void initSetupLanguages()
        {
            // Each language block follows one pattern: select it if the saved language matches
            // exactly; otherwise, if nothing is saved and the installed UI culture matches, select
            // it, save it and switch both resources.
            var germanCultureInfo = CultureInfo.GetCultureInfo("de-DE");
            var setupLanguage = new SetupLanguageModel(germanCultureInfo.Name, germanCultureInfo.DisplayName, germanCultureInfo.NativeName);
            if (this.baModel.SetupLanguage == germanCultureInfo.Name)
            {
                setupLanguage.IsSelected = true;
                CustomBaRes.Culture = CultureInfo.GetCultureInfo("de-DE");
                CustomBaSysRes.Culture = CultureInfo.GetCultureInfo("de-DE");
            }
            else if (String.IsNullOrEmpty(this.baModel.SetupLanguage) && CultureInfo.InstalledUICulture.Name == germanCultureInfo.Name)
            {
                setupLanguage.IsSelected = true;
                this.baModel.SetupLanguage = germanCultureInfo.Name;
                CustomBaRes.Culture = CultureInfo.GetCultureInfo("de-DE");
                CustomBaSysRes.Culture = CultureInfo.GetCultureInfo("de-DE");
            }
            this.SetupLanguages.Add(setupLanguage);

            // Matching is on the exact culture name, so a UI culture such as en-AU matches none of
            // the blocks and falls through to the default below.
            var englishGbCultureInfo = CultureInfo.GetCultureInfo("en-GB");
            setupLanguage = new SetupLanguageModel(englishGbCultureInfo.Name, englishGbCultureInfo.DisplayName, englishGbCultureInfo.NativeName);
            if (this.baModel.SetupLanguage == englishGbCultureInfo.Name)
            {
                setupLanguage.IsSelected = true;
                CustomBaRes.Culture = CultureInfo.GetCultureInfo("en-GB");
                CustomBaSysRes.Culture = CultureInfo.GetCultureInfo("en-GB");
            }
            else if (String.IsNullOrEmpty(this.baModel.SetupLanguage) && CultureInfo.InstalledUICulture.Name == englishGbCultureInfo.Name)
            {
                setupLanguage.IsSelected = true;
                this.baModel.SetupLanguage = englishGbCultureInfo.Name;
                CustomBaRes.Culture = CultureInfo.GetCultureInfo("en-GB");
                CustomBaSysRes.Culture = CultureInfo.GetCultureInfo("en-GB");
            }
            this.SetupLanguages.Add(setupLanguage);

            var englishUsCultureInfo = CultureInfo.GetCultureInfo("en-US");
            var englishUsSetup = new SetupLanguageModel(englishUsCultureInfo.Name, englishUsCultureInfo.DisplayName, englishUsCultureInfo.NativeName);
            // Remembered as the fallback item that the final check selects when no block matched.
            var defaultLanguage = englishUsSetup;
            if (this.baModel.SetupLanguage == englishUsCultureInfo.Name)
            {
                englishUsSetup.IsSelected = true;
                CustomBaRes.Culture = CultureInfo.GetCultureInfo("en-US");
                CustomBaSysRes.Culture = CultureInfo.GetCultureInfo("en-US");
            }
            else if(String.IsNullOrEmpty(this.baModel.SetupLanguage) && CultureInfo.InstalledUICulture.Name == englishUsCultureInfo.Name)
            {
                englishUsSetup.IsSelected = true;
                this.baModel.SetupLanguage = englishUsCultureInfo.Name;
                CustomBaRes.Culture = CultureInfo.GetCultureInfo("en-US");
                CustomBaSysRes.Culture = CultureInfo.GetCultureInfo("en-US");
            }
            this.SetupLanguages.Add(englishUsSetup);

            var frenchCultureInfo = CultureInfo.GetCultureInfo("fr-FR");
            var frenchSetup = new SetupLanguageModel(frenchCultureInfo.Name, frenchCultureInfo.DisplayName, frenchCultureInfo.NativeName);
            if (this.baModel.SetupLanguage == frenchCultureInfo.Name)
            {
                frenchSetup.IsSelected = true;
                CustomBaRes.Culture = CultureInfo.GetCultureInfo("fr-FR");
                CustomBaSysRes.Culture = CultureInfo.GetCultureInfo("fr-FR");
            }
            else if (String.IsNullOrEmpty(this.baModel.SetupLanguage) && CultureInfo.InstalledUICulture.Name == frenchCultureInfo.Name)
            {
                frenchSetup.IsSelected = true;
                this.baModel.SetupLanguage = frenchCultureInfo.Name;
                CustomBaRes.Culture = CultureInfo.GetCultureInfo("fr-FR");
                CustomBaSysRes.Culture = CultureInfo.GetCultureInfo("fr-FR");
            }
            this.SetupLanguages.Add(frenchSetup);

            var italianCultureInfo = CultureInfo.GetCultureInfo("it-IT");
            var italianSetup = new SetupLanguageModel(italianCultureInfo.Name, italianCultureInfo.DisplayName, italianCultureInfo.NativeName);
            if (this.baModel.SetupLanguage == italianCultureInfo.Name)
            {
                italianSetup.IsSelected = true;
                CustomBaRes.Culture = CultureInfo.GetCultureInfo("it-IT");
                CustomBaSysRes.Culture = CultureInfo.GetCultureInfo("it-IT");
            }
            else if (String.IsNullOrEmpty(this.baModel.SetupLanguage) && CultureInfo.InstalledUICulture.Name == italianCultureInfo.Name)
            {
                italianSetup.IsSelected = true;
                this.baModel.SetupLanguage = italianCultureInfo.Name;
                CustomBaRes.Culture = CultureInfo.GetCultureInfo("it-IT");
                CustomBaSysRes.Culture = CultureInfo.GetCultureInfo("it-IT");
            }
            this.SetupLanguages.Add(italianSetup);

            var spanishCultureInfo = CultureInfo.GetCultureInfo("es-ES");
            var spanishSetup = new SetupLanguageModel(spanishCultureInfo.Name, spanishCultureInfo.DisplayName, spanishCultureInfo.NativeName);
            if (this.baModel.SetupLanguage == spanishCultureInfo.Name)
            {
                spanishSetup.IsSelected = true;
                CustomBaRes.Culture = CultureInfo.GetCultureInfo("es-ES");
                CustomBaSysRes.Culture = CultureInfo.GetCultureInfo("es-ES");
            }
            else if (String.IsNullOrEmpty(this.baModel.SetupLanguage) && CultureInfo.InstalledUICulture.Name == spanishCultureInfo.Name)
            {
                spanishSetup.IsSelected = true;
                this.baModel.SetupLanguage = spanishCultureInfo.Name;
                CustomBaRes.Culture = CultureInfo.GetCultureInfo("es-ES");
                CustomBaSysRes.Culture = CultureInfo.GetCultureInfo("es-ES");
            }
            this.SetupLanguages.Add(spanishSetup);

            // Only an empty value triggers the fallback. Example: a saved "pt-PT" matches no block
            // and is not empty, so no item is selected, the resource cultures keep their current
            // value, and "pt-PT" is still written to the engine variable.
            if (String.IsNullOrEmpty(this.baModel.SetupLanguage))
            {
                defaultLanguage.IsSelected = true;
                this.baModel.SetupLanguage = defaultLanguage.LanguageCode;

                //at this point resources are not evaluated
                CustomBaRes.Culture = CultureInfo.GetCultureInfo("en-US");
                CustomBaSysRes.Culture = CultureInfo.GetCultureInfo("en-US");
            }

            //Set setup language to the bootstrapper enginge
            this.baModel.BaEngine.StringVariables["SETUPLANGUAGE"] = this.baModel.SetupLanguage;

            //at this point we can initialize the resources
            this.LabelText = CustomBaRes.SETUP_LANGUAGE_SELECTION_VM_LABEL;
            this.StepText = CustomBaRes.SETUP_LANGUAGE_SELECTION_VM_STEPTEXT;
            this.NextLabelContent = CustomBaRes.NEXT_TEXT;
        }

        /// <summary>
        /// Change resource culture based on the seleced type
        /// </summary>
        /// <param name="requestedCulture">Selected setup language</param>
        void changeResourceCulture(string requestedCulture)
        {
            // Both resource classes are switched before any text is read again; reading the labels
            // first would return the previous language.
            CustomBaRes.Culture = CultureInfo.GetCultureInfo(requestedCulture);
            CustomBaSysRes.Culture = CultureInfo.GetCultureInfo(requestedCulture);
            // The new choice is stored in the shared model and pushed to the engine variable, so
            // later pages and the engine see the same language.
            this.baModel.SetupLanguage = requestedCulture;

            //Set setup language to the bootstrapper enginge
            this.baModel.BaEngine.StringVariables["SETUPLANGUAGE"] = this.baModel.SetupLanguage;

            // after change of culture refresh all labels
            this.LabelText = CustomBaRes.SETUP_LANGUAGE_SELECTION_VM_LABEL;
            this.StepText = CustomBaRes.SETUP_LANGUAGE_SELECTION_VM_STEPTEXT;
            this.NextLabelContent = CustomBaRes.NEXT_TEXT;

            // Sent after this page's own labels are refreshed; other view models registered for
            // "updateResources" can then read their texts in the new culture.
            MessengerInstance.Send<NotificationMessage>(new NotificationMessage("updateResources"));
        }

        void checkApplicationsRunning()
        {
            bool applicationRunning = false;
            // A snapshot of processes taken once at construction; programs started or closed
            // afterwards do not change the result.
            var processList = Process.GetProcesses();
            foreach(var process in processList)
            {
                // Names are lowercased and matched as substrings. Example: "CERECUpdate" contains
                // "cerec" but also "update" and is not counted; "inLabMaterialPack" is excluded by
                // the third rule.
                if (process.ProcessName.ToLower().Contains("cerec") && !process.ProcessName.ToLower().Contains("materialpack") && !process.ProcessName.ToLower().Contains("update")) applicationRunning = true;
                if (process.ProcessName.ToLower().Contains("connectwin10") || process.ProcessName.ToLower().Contains("connectsw")) applicationRunning = true;
                if (process.ProcessName.ToLower().Contains("inlab") && !process.ProcessName.ToLower().Contains("materialpack")) applicationRunning = true;
            }

            // The flag is only ever set to true here, so a value already true in the shared model
            // is kept even when no process matches.
            if (applicationRunning) this.baModel.ApplicationRunning = true;
        }

        void nextPage()
        {
            // Uninstall runs branch on the running flag from the constructor's scan; every other
            // launch action goes to the welcome page.
            if (this.baModel.BaCommand.Action == LaunchAction.Uninstall)
            {
                if (baModel.ApplicationRunning)
                {
                    // A new target view model is created each time the button is pressed and sent
                    // as the "nextPage" message payload for whatever listener switches pages.
                    MessengerInstance.Send<NotificationMessage<ViewModelBase>>(new NotificationMessage<ViewModelBase>(new RunningApplicationViewModel(), "nextPage"));
                }
                else
                {
                    MessengerInstance.Send<NotificationMessage<ViewModelBase>>(new NotificationMessage<ViewModelBase>(new UninstallSettingsViewModel(), "nextPage"));
                }
            }
            else
            {
                MessengerInstance.Send<NotificationMessage<ViewModelBase>>(new NotificationMessage<ViewModelBase>(new WelcomeViewModel(), "nextPage"));
            }
        }

        #endregion
    }
}
