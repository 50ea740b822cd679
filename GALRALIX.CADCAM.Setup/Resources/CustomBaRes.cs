/*
 * Two static classes serve localized strings by key from resource sets embedded in the same
 * assembly. The first serves short texts for the setup pages: labels, step texts, checkbox
 * captions, button captions and address strings. The second serves four longer texts whose keys
 * end in _RTF. Each class lazily creates one ResourceManager for its own base name, and every
 * string property passes its key and that class's shared culture to GetString. Setting a class's
 * Culture before reading its properties switches the language of later lookups for that class
 * only; leaving it null uses the thread's current UI culture.
 */
namespace GALRALIX.CADCAM.Setup.Resources {
    /// <summary>
    ///   Eine stark typisierte Ressourcenklasse zum Suchen von lokalisierten Zeichenfolgen usw.
    /// </summary>
    // Mit der StronglyTypedResourceBuilder-Klasse
    // -Klasse über ein Tool wie ResGen oder Visual Studio automatisch generiert.
    // Um einen Member hinzuzufügen oder zu entfernen, müssen Sie die .ResX-Datei bearbeiten und dann ResGen
    // mit der /str-Option erneut ausführen, oder Sie müssen das VS-Projekt neu erstellen.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class CustomBaRes {
        /// <summary>
        /// Holds the one manager for this class's resource set. It stays null until the
        /// ResourceManager getter first runs, and because it is static every caller shares the same
        /// instance and its per-culture cache of loaded resource sets.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;
        /// <summary>
        /// Culture handed to every lookup below. It starts null, and a null culture makes GetString
        /// use the calling thread's current UI culture at the moment of each read, not at the
        /// moment the manager was created.
        /// </summary>
        private static global::System.Globalization.CultureInfo resourceCulture;
        /// <summary>
        /// Every member is static, so an instance carries no state. The empty internal constructor
        /// only lets code in this assembly create one, and the attribute suppresses the analysis
        /// warning that it is never called.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal CustomBaRes() {
        }
        /// <summary>
        /// Exposes the underlying manager, so callers can use GetString or GetObject with keys or
        /// cultures that the typed properties below do not cover.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                // The manager is built on first use rather than in a static initializer. With no
                // lock, two threads arriving together may each build one; the later assignment is
                // kept, and both managers read the same resources, so results match.
                if (object.ReferenceEquals(resourceMan, null)) {
                    // The base name must equal the manifest name of the embedded resources,
                    // namespace plus class name. If no neutral resources exist under that name,
                    // the first GetString throws MissingManifestResourceException rather than
                    // returning null. Culture-specific texts are looked up in satellite assemblies
                    // of this same assembly.
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("GALRALIX.CADCAM.Setup.Resources.CustomBaRes", typeof(CustomBaRes).Assembly);
                    // From here on every property reuses this manager, so each culture's resource
                    // set is loaded once and then served from the manager's cache instead of being
                    // read again on every property access.
                    resourceMan = temp;
                }
                // Not null at this point, since the branch above either assigned a new manager or
                // found one already stored.
                return resourceMan;
            }
        }
        
        /// <summary>
        /// Changing this affects only the properties of this class. The second class further down
        /// keeps its own culture field and must be set separately to keep both in one language.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                // Returns null until something assigns a culture, meaning the thread's UI culture
                // is in effect rather than a fixed one.
                return resourceCulture;
            }
            set {
                // No check is made on the value; assigning null goes back to following the
                // thread's UI culture. With a specific culture such as de-AT, a lookup tries
                // de-AT, then de, then the neutral resources, and takes the first one that defines
                // the key.
                resourceCulture = value;
            }
        }
        
        /// <summary>
        /// Each string property here follows one pattern: on every read it calls GetString with its
        /// own key and the shared culture, so nothing is cached in this class and a Culture change
        /// shows on the next read. The result is null if no culture in the fallback chain defines
        /// the key.
        /// </summary>
        internal static string ACTYPE_DENIED_VM_INFOTEXT {
            get {
                // The key literal must match the resource name exactly, including case, since the
                // manager's IgnoreCase is left at its default of false. A misspelled key still
                // compiles but yields null at run time.
                return ResourceManager.GetString("ACTYPE_DENIED_VM_INFOTEXT", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fetched again on each access. A value already copied into a variable or control keeps
        /// the language it had when it was read.
        /// </summary>
        internal static string ACTYPE_DENIED_VM_LABEL {
            get {
                return ResourceManager.GetString("ACTYPE_DENIED_VM_LABEL", resourceCulture);
            }
        }
        
        /// <summary>
        /// Each property name equals its key, and keys share a prefix per page and a suffix per
        /// role such as _LABEL or _STEPTEXT. Keeping name and key identical lets a key be found in
        /// the resource file directly from its property.
        /// </summary>
        internal static string ACTYPE_DENIED_VM_STEPTEXT {
            get {
                return ResourceManager.GetString("ACTYPE_DENIED_VM_STEPTEXT", resourceCulture);
            }
        }
        
        /// <summary>
        /// The five directory header entries are separate keys, so each can be translated on its
        /// own; none is derived from another at run time.
        /// </summary>
        internal static string APPLICATION_DESTINATION_VM_CAMARCHIVEDIR_GB_HEADER {
            get {
                return ResourceManager.GetString("APPLICATION_DESTINATION_VM_CAMARCHIVEDIR_GB_HEADER", resourceCulture);
            }
        }
        
        internal static string APPLICATION_DESTINATION_VM_CAMDATADIR_GB_HEADER {
            get {
                return ResourceManager.GetString("APPLICATION_DESTINATION_VM_CAMDATADIR_GB_HEADER", resourceCulture);
            }
        }
        
        internal static string APPLICATION_DESTINATION_VM_COMMONDATADIR_GB_HEADER {
            get {
                return ResourceManager.GetString("APPLICATION_DESTINATION_VM_COMMONDATADIR_GB_HEADER", resourceCulture);
            }
        }
        
        internal static string APPLICATION_DESTINATION_VM_DATADIR_GB_HEADER {
            get {
                return ResourceManager.GetString("APPLICATION_DESTINATION_VM_DATADIR_GB_HEADER", resourceCulture);
            }
        }
        
        internal static string APPLICATION_DESTINATION_VM_INSTALLDIR_GB_HEADER {
            get {
                return ResourceManager.GetString("APPLICATION_DESTINATION_VM_INSTALLDIR_GB_HEADER", resourceCulture);
            }
        }
        
        /// <summary>
        /// Like the other properties, this returns the stored text unchanged. Any placeholder
        /// inside it would be left for the caller to fill.
        /// </summary>
        internal static string APPLICATION_DESTINATION_VM_INVALIDPATH {
            get {
                return ResourceManager.GetString("APPLICATION_DESTINATION_VM_INVALIDPATH", resourceCulture);
            }
        }
        
        internal static string APPLICATION_DESTINATION_VM_LABEL {
            get {
                return ResourceManager.GetString("APPLICATION_DESTINATION_VM_LABEL", resourceCulture);
            }
        }
        
        internal static string APPLICATION_DESTINATION_VM_STEPTEXT {
            get {
                return ResourceManager.GetString("APPLICATION_DESTINATION_VM_STEPTEXT", resourceCulture);
            }
        }
        
        /// <summary>
        /// A checkbox caption is an ordinary string entry. Its lookup is no different from that of
        /// labels or step texts.
        /// </summary>
        internal static string APPLICATION_DESTINATION_VM_USERDATACHECKBOXTEXT {
            get {
                return ResourceManager.GetString("APPLICATION_DESTINATION_VM_USERDATACHECKBOXTEXT", resourceCulture);
            }
        }
        
        /// <summary>
        /// This key and NEXT_TEXT, RESTART_TEXT, START_TEXT and CLOSE_TEXT carry no page prefix.
        /// One translation of each therefore serves every page that reads it.
        /// </summary>
        internal static string CANCEL_TEXT {
            get {
                return ResourceManager.GetString("CANCEL_TEXT", resourceCulture);
            }
        }
        
        internal static string CLOSE_TEXT {
            get {
                return ResourceManager.GetString("CLOSE_TEXT", resourceCulture);
            }
        }
        
        /// <summary>
        /// The error text and the step text for this page are separate keys. Fallback happens per
        /// key, so if a satellite defines only one of them, the page can show two languages at
        /// once.
        /// </summary>
        internal static string CODEMETER_PROGRESS_VM_ERROR_STEPTEXT {
            get {
                return ResourceManager.GetString("CODEMETER_PROGRESS_VM_ERROR_STEPTEXT", resourceCulture);
            }
        }
        
        internal static string CODEMETER_PROGRESS_VM_ERRORTEXT {
            get {
                return ResourceManager.GetString("CODEMETER_PROGRESS_VM_ERRORTEXT", resourceCulture);
            }
        }
        
        internal static string CODEMETER_PROGRESS_VM_STEPTEXT {
            get {
                return ResourceManager.GetString("CODEMETER_PROGRESS_VM_STEPTEXT", resourceCulture);
            }
        }
        
        /// <summary>
        /// Info, label and step texts for a page are read independently. Reading one does not load
        /// or check the others, apart from the resource set the manager caches per culture.
        /// </summary>
        internal static string CONNECTINFO_VM_INFOTEXT {
            get {
                return ResourceManager.GetString("CONNECTINFO_VM_INFOTEXT", resourceCulture);
            }
        }
        
        internal static string CONNECTINFO_VM_LABEL {
            get {
                return ResourceManager.GetString("CONNECTINFO_VM_LABEL", resourceCulture);
            }
        }
        
        internal static string CONNECTINFO_VM_STEPTEXT {
            get {
                return ResourceManager.GetString("CONNECTINFO_VM_STEPTEXT", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returns null rather than throwing when the key is absent, as long as the neutral
        /// resource set itself exists.
        /// </summary>
        internal static string DISCLAIMER_VM_CHECKBOX_CONTENT {
            get {
                return ResourceManager.GetString("DISCLAIMER_VM_CHECKBOX_CONTENT", resourceCulture);
            }
        }
        
        internal static string DISCLAIMER_VM_INSTRUCTION {
            get {
                return ResourceManager.GetString("DISCLAIMER_VM_INSTRUCTION", resourceCulture);
            }
        }
        
        internal static string DISCLAIMER_VM_LABEL {
            get {
                return ResourceManager.GetString("DISCLAIMER_VM_LABEL", resourceCulture);
            }
        }
        
        internal static string DISCLAIMER_VM_STEPTEXT {
            get {
                return ResourceManager.GetString("DISCLAIMER_VM_STEPTEXT", resourceCulture);
            }
        }
        
        /// <summary>
        /// The cancelled text and the general error text are distinct keys, so a caller picks one
        /// by which property it reads; nothing here chooses between them.
        /// </summary>
        internal static string ERROR_VM_CANCELLED_ERRORTEXT {
            get {
                return ResourceManager.GetString("ERROR_VM_CANCELLED_ERRORTEXT", resourceCulture);
            }
        }
        
        internal static string ERROR_VM_CHECKBOXCONTENT {
            get {
                return ResourceManager.GetString("ERROR_VM_CHECKBOXCONTENT", resourceCulture);
            }
        }
        
        internal static string ERROR_VM_ERRORINSTRUCTION {
            get {
                return ResourceManager.GetString("ERROR_VM_ERRORINSTRUCTION", resourceCulture);
            }
        }
        
        internal static string ERROR_VM_ERRORTEXT {
            get {
                return ResourceManager.GetString("ERROR_VM_ERRORTEXT", resourceCulture);
            }
        }
        
        internal static string ERROR_VM_STEPTEXT {
            get {
                return ResourceManager.GetString("ERROR_VM_STEPTEXT", resourceCulture);
            }
        }
        
        /// <summary>
        /// Driver, hardware and end info texts are three separate entries. A caller that needs all
        /// three makes three lookups against the same cached resource set.
        /// </summary>
        internal static string GRAPHICS_CHECK_VM_DRIVER_INFOTEXT {
            get {
                return ResourceManager.GetString("GRAPHICS_CHECK_VM_DRIVER_INFOTEXT", resourceCulture);
            }
        }
        
        internal static string GRAPHICS_CHECK_VM_END_INFOTEXT {
            get {
                return ResourceManager.GetString("GRAPHICS_CHECK_VM_END_INFOTEXT", resourceCulture);
            }
        }
        
        internal static string GRAPHICS_CHECK_VM_HARDWARE_INFOTEXT {
            get {
                return ResourceManager.GetString("GRAPHICS_CHECK_VM_HARDWARE_INFOTEXT", resourceCulture);
            }
        }
        
        internal static string GRAPHICS_CHECK_VM_LABEL {
            get {
                return ResourceManager.GetString("GRAPHICS_CHECK_VM_LABEL", resourceCulture);
            }
        }
        
        internal static string GRAPHICS_CHECK_VM_STEPTEXT {
            get {
                return ResourceManager.GetString("GRAPHICS_CHECK_VM_STEPTEXT", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returns the stored text as is; nothing here checks whether it forms a valid address.
        /// </summary>
        internal static string GRAPHICS_CHECK_VM_URLTEXT {
            get {
                return ResourceManager.GetString("GRAPHICS_CHECK_VM_URLTEXT", resourceCulture);
            }
        }
        
        /// <summary>
        /// Checkbox text, instruction, label and step text for this page follow the same per-key
        /// lookup and fallback as every other entry.
        /// </summary>
        internal static string LICENSE_AGREEMENT_VM_CHECKBOX_TEXT {
            get {
                return ResourceManager.GetString("LICENSE_AGREEMENT_VM_CHECKBOX_TEXT", resourceCulture);
            }
        }
        
        internal static string LICENSE_AGREEMENT_VM_INSTRUCTION {
            get {
                return ResourceManager.GetString("LICENSE_AGREEMENT_VM_INSTRUCTION", resourceCulture);
            }
        }
        
        internal static string LICENSE_AGREEMENT_VM_LABEL {
            get {
                return ResourceManager.GetString("LICENSE_AGREEMENT_VM_LABEL", resourceCulture);
            }
        }
        
        internal static string LICENSE_AGREEMENT_VM_STEPTEXT {
            get {
                return ResourceManager.GetString("LICENSE_AGREEMENT_VM_STEPTEXT", resourceCulture);
            }
        }
        
        /// <summary>
        /// Each outcome of the license check has its own info and step text key. The choice of
        /// outcome happens in calling code, which then reads the matching pair.
        /// </summary>
        internal static string LICENSE_CHECK_VM_ARGES_INFOTEXT {
            get {
                return ResourceManager.GetString("LICENSE_CHECK_VM_ARGES_INFOTEXT", resourceCulture);
            }
        }
        
        internal static string LICENSE_CHECK_VM_ARGES_STEPTEXT {
            get {
                return ResourceManager.GetString("LICENSE_CHECK_VM_ARGES_STEPTEXT", resourceCulture);
            }
        }
        
        internal static string LICENSE_CHECK_VM_CHECKBOXCONTENT {
            get {
                return ResourceManager.GetString("LICENSE_CHECK_VM_CHECKBOXCONTENT", resourceCulture);
            }
        }
        
        internal static string LICENSE_CHECK_VM_CHECKING_INFOTEXT {
            get {
                return ResourceManager.GetString("LICENSE_CHECK_VM_CHECKING_INFOTEXT", resourceCulture);
            }
        }
        
        /// <summary>
        /// The demo variant has its own checkbox text distinct from
        /// LICENSE_CHECK_VM_CHECKBOXCONTENT, so the two can differ per language.
        /// </summary>
        internal static string LICENSE_CHECK_VM_DEMO_CHECKBOXCONTENT {
            get {
                return ResourceManager.GetString("LICENSE_CHECK_VM_DEMO_CHECKBOXCONTENT", resourceCulture);
            }
        }
        
        internal static string LICENSE_CHECK_VM_DEMO_INFOTEXT {
            get {
                return ResourceManager.GetString("LICENSE_CHECK_VM_DEMO_INFOTEXT", resourceCulture);
            }
        }
        
        internal static string LICENSE_CHECK_VM_DEMO_STEPTEXT {
            get {
                return ResourceManager.GetString("LICENSE_CHECK_VM_DEMO_STEPTEXT", resourceCulture);
            }
        }
        
        internal static string LICENSE_CHECK_VM_FULL_LICENSES_INFOTEXT {
            get {
                return ResourceManager.GetString("LICENSE_CHECK_VM_FULL_LICENSES_INFOTEXT", resourceCulture);
            }
        }
        
        internal static string LICENSE_CHECK_VM_FULL_LICENSES_STEPTEXT {
            get {
                return ResourceManager.GetString("LICENSE_CHECK_VM_FULL_LICENSES_STEPTEXT", resourceCulture);
            }
        }
        
        internal static string LICENSE_CHECK_VM_INFOTEXT {
            get {
                return ResourceManager.GetString("LICENSE_CHECK_VM_INFOTEXT", resourceCulture);
            }
        }
        
        internal static string LICENSE_CHECK_VM_LABEL {
            get {
                return ResourceManager.GetString("LICENSE_CHECK_VM_LABEL", resourceCulture);
            }
        }
        
        /// <summary>
        /// Info and step texts are paired by shared prefix only. No code here links them, so a
        /// renamed key must be changed in both the resource file and this property.
        /// </summary>
        internal static string LICENSE_CHECK_VM_NOBASE_INFOTEXT {
            get {
                return ResourceManager.GetString("LICENSE_CHECK_VM_NOBASE_INFOTEXT", resourceCulture);
            }
        }
        
        internal static string LICENSE_CHECK_VM_NOBASE_STEPTEXT {
            get {
                return ResourceManager.GetString("LICENSE_CHECK_VM_NOBASE_STEPTEXT", resourceCulture);
            }
        }
        
        internal static string LICENSE_CHECK_VM_NOCONNECTUPGRADE_INFOTEXT {
            get {
                return ResourceManager.GetString("LICENSE_CHECK_VM_NOCONNECTUPGRADE_INFOTEXT", resourceCulture);
            }
        }
        
        internal static string LICENSE_CHECK_VM_NOCONNECTUPGRADE_STEPTEXT {
            get {
                return ResourceManager.GetString("LICENSE_CHECK_VM_NOCONNECTUPGRADE_STEPTEXT", resourceCulture);
            }
        }
        
        /// <summary>
        /// Read with the same shared culture as every other entry, so it follows any Culture change
        /// made before the read.
        /// </summary>
        internal static string LICENSE_CHECK_VM_NODONGLE_INFOTEXT {
            get {
                return ResourceManager.GetString("LICENSE_CHECK_VM_NODONGLE_INFOTEXT", resourceCulture);
            }
        }
        
        internal static string LICENSE_CHECK_VM_NODONGLE_STEPTEXT {
            get {
                return ResourceManager.GetString("LICENSE_CHECK_VM_NODONGLE_STEPTEXT", resourceCulture);
            }
        }
        
        internal static string LICENSE_CHECK_VM_RUNLM_INFOTEXT {
            get {
                return ResourceManager.GetString("LICENSE_CHECK_VM_RUNLM_INFOTEXT", resourceCulture);
            }
        }
        
        internal static string LICENSE_CHECK_VM_RUNLM_STEPTEXT {
            get {
                return ResourceManager.GetString("LICENSE_CHECK_VM_RUNLM_STEPTEXT", resourceCulture);
            }
        }
        
        /// <summary>
        /// The general step text for this page is a separate key from the outcome-specific step
        /// texts above; a caller reads whichever one fits.
        /// </summary>
        internal static string LICENSE_CHECK_VM_STEPTEXT {
            get {
                return ResourceManager.GetString("LICENSE_CHECK_VM_STEPTEXT", resourceCulture);
            }
        }
        
        /// <summary>
        /// Address strings are localized like any other entry, so each culture can supply a
        /// different value. A culture that lacks the key falls back to the neutral value.
        /// </summary>
        internal static string NEWSLETTER_URL_CEREC {
            get {
                return ResourceManager.GetString("NEWSLETTER_URL_CEREC", resourceCulture);
            }
        }
        
        internal static string NEWSLETTER_URL_INLAB {
            get {
                return ResourceManager.GetString("NEWSLETTER_URL_INLAB", resourceCulture);
            }
        }
        
        /// <summary>
        /// Button caption shared across pages, with no page prefix in its key.
        /// </summary>
        internal static string NEXT_TEXT {
            get {
                return ResourceManager.GetString("NEXT_TEXT", resourceCulture);
            }
        }
        
        /// <summary>
        /// The caching and initializing label contents are separate keys for two distinct progress
        /// states, each read on demand.
        /// </summary>
        internal static string PROGRESS_VM_CACHING_LABELCONTENT {
            get {
                return ResourceManager.GetString("PROGRESS_VM_CACHING_LABELCONTENT", resourceCulture);
            }
        }
        
        /// <summary>
        /// Cancel, cancelled and uninstall step texts are distinct entries, so every state of the
        /// progress page can have its own wording.
        /// </summary>
        internal static string PROGRESS_VM_CANCEL_STEPTEXT {
            get {
                return ResourceManager.GetString("PROGRESS_VM_CANCEL_STEPTEXT", resourceCulture);
            }
        }
        
        internal static string PROGRESS_VM_CANCELLED_STEPTEXT {
            get {
                return ResourceManager.GetString("PROGRESS_VM_CANCELLED_STEPTEXT", resourceCulture);
            }
        }
        
        internal static string PROGRESS_VM_INITIALIZING_LABELCONTENT {
            get {
                return ResourceManager.GetString("PROGRESS_VM_INITIALIZING_LABELCONTENT", resourceCulture);
            }
        }
        
        internal static string PROGRESS_VM_STEPTEXT {
            get {
                return ResourceManager.GetString("PROGRESS_VM_STEPTEXT", resourceCulture);
            }
        }
        
        internal static string PROGRESS_VM_UNINSTALL_STEPTEXT {
            get {
                return ResourceManager.GetString("PROGRESS_VM_UNINSTALL_STEPTEXT", resourceCulture);
            }
        }
        
        /// <summary>
        /// Another unprefixed caption, read fresh on each access.
        /// </summary>
        internal static string RESTART_TEXT {
            get {
                return ResourceManager.GetString("RESTART_TEXT", resourceCulture);
            }
        }
        
        /// <summary>
        /// The result page has one key per situation, such as close, restart, restart denied, start
        /// and uninstall. The caller chooses which to read.
        /// </summary>
        internal static string RESULT_VM_CLOSE_STEPTEXT {
            get {
                return ResourceManager.GetString("RESULT_VM_CLOSE_STEPTEXT", resourceCulture);
            }
        }
        
        internal static string RESULT_VM_LINKINSTRUCTION {
            get {
                return ResourceManager.GetString("RESULT_VM_LINKINSTRUCTION", resourceCulture);
            }
        }
        
        /// <summary>
        /// Another address entry. As with the others, the text is returned untouched and may vary
        /// by culture.
        /// </summary>
        internal static string RESULT_VM_MYINLAB_URL {
            get {
                return ResourceManager.GetString("RESULT_VM_MYINLAB_URL", resourceCulture);
            }
        }
        
        internal static string RESULT_VM_MYINLABINSTRUCTION {
            get {
                return ResourceManager.GetString("RESULT_VM_MYINLABINSTRUCTION", resourceCulture);
            }
        }
        
        /// <summary>
        /// Checkbox text and step text for the restart case are read separately; reading one does
        /// not imply the other exists in the same culture.
        /// </summary>
        internal static string RESULT_VM_RESTART_CHECKBOXTEXT {
            get {
                return ResourceManager.GetString("RESULT_VM_RESTART_CHECKBOXTEXT", resourceCulture);
            }
        }
        
        internal static string RESULT_VM_RESTART_DENIED_STEPTEXT {
            get {
                return ResourceManager.GetString("RESULT_VM_RESTART_DENIED_STEPTEXT", resourceCulture);
            }
        }
        
        internal static string RESULT_VM_RESTART_RESULTTEXT {
            get {
                return ResourceManager.GetString("RESULT_VM_RESTART_RESULTTEXT", resourceCulture);
            }
        }
        
        internal static string RESULT_VM_RESTART_STEPTEXT {
            get {
                return ResourceManager.GetString("RESULT_VM_RESTART_STEPTEXT", resourceCulture);
            }
        }
        
        internal static string RESULT_VM_START_CHECKBOXTEXT {
            get {
                return ResourceManager.GetString("RESULT_VM_START_CHECKBOXTEXT", resourceCulture);
            }
        }
        
        internal static string RESULT_VM_START_STEPTEXT {
            get {
                return ResourceManager.GetString("RESULT_VM_START_STEPTEXT", resourceCulture);
            }
        }
        
        internal static string RESULT_VM_UNINSTALL_RESULTTEXT {
            get {
                return ResourceManager.GetString("RESULT_VM_UNINSTALL_RESULTTEXT", resourceCulture);
            }
        }
        
        /// <summary>
        /// The check, label and step texts for this page use the same lookup as all other entries.
        /// </summary>
        internal static string RUNNING_APPLICATION_VM_CHECKTEXT {
            get {
                return ResourceManager.GetString("RUNNING_APPLICATION_VM_CHECKTEXT", resourceCulture);
            }
        }
        
        internal static string RUNNING_APPLICATION_VM_LABEL {
            get {
                return ResourceManager.GetString("RUNNING_APPLICATION_VM_LABEL", resourceCulture);
            }
        }
        
        internal static string RUNNING_APPLICATION_VM_STEPTEXT {
            get {
                return ResourceManager.GetString("RUNNING_APPLICATION_VM_STEPTEXT", resourceCulture);
            }
        }
        
        /// <summary>
        /// One folder-selection text per directory kind. Each is an independent key with no shared
        /// template.
        /// </summary>
        internal static string SELECT_CAMARCHIVE_FOLDER_TEXT {
            get {
                return ResourceManager.GetString("SELECT_CAMARCHIVE_FOLDER_TEXT", resourceCulture);
            }
        }
        
        internal static string SELECT_CAMDATA_FOLDER_TEXT {
            get {
                return ResourceManager.GetString("SELECT_CAMDATA_FOLDER_TEXT", resourceCulture);
            }
        }
        
        internal static string SELECT_COMMONDATA_FOLDER_TEXT {
            get {
                return ResourceManager.GetString("SELECT_COMMONDATA_FOLDER_TEXT", resourceCulture);
            }
        }
        
        internal static string SELECT_DATA_FOLDER_TEXT {
            get {
                return ResourceManager.GetString("SELECT_DATA_FOLDER_TEXT", resourceCulture);
            }
        }
        
        internal static string SELECT_INSTALL_FOLDER_TEXT {
            get {
                return ResourceManager.GetString("SELECT_INSTALL_FOLDER_TEXT", resourceCulture);
            }
        }
        
        /// <summary>
        /// Checkbox text, instruction, label and step text come from four keys, each with its own
        /// fallback.
        /// </summary>
        internal static string SETUP_ANALYTICS_VM_CHECKBOX_TEXT {
            get {
                return ResourceManager.GetString("SETUP_ANALYTICS_VM_CHECKBOX_TEXT", resourceCulture);
            }
        }
        
        internal static string SETUP_ANALYTICS_VM_INSTRUCTION {
            get {
                return ResourceManager.GetString("SETUP_ANALYTICS_VM_INSTRUCTION", resourceCulture);
            }
        }
        
        internal static string SETUP_ANALYTICS_VM_LABEL {
            get {
                return ResourceManager.GetString("SETUP_ANALYTICS_VM_LABEL", resourceCulture);
            }
        }
        
        internal static string SETUP_ANALYTICS_VM_STEPTEXT {
            get {
                return ResourceManager.GetString("SETUP_ANALYTICS_VM_STEPTEXT", resourceCulture);
            }
        }
        
        /// <summary>
        /// These texts use the shared culture as it stands at the moment of reading. They appear in
        /// whatever language is active until Culture or the thread's UI culture is changed.
        /// </summary>
        internal static string SETUP_LANGUAGE_SELECTION_VM_LABEL {
            get {
                return ResourceManager.GetString("SETUP_LANGUAGE_SELECTION_VM_LABEL", resourceCulture);
            }
        }
        
        internal static string SETUP_LANGUAGE_SELECTION_VM_STEPTEXT {
            get {
                return ResourceManager.GetString("SETUP_LANGUAGE_SELECTION_VM_STEPTEXT", resourceCulture);
            }
        }
        
        /// <summary>
        /// Same four-key layout as the analytics page above, with independent entries.
        /// </summary>
        internal static string SOFTWARE_IMPROVEMENT_VM_CHECKBOX_TEXT {
            get {
                return ResourceManager.GetString("SOFTWARE_IMPROVEMENT_VM_CHECKBOX_TEXT", resourceCulture);
            }
        }
        
        internal static string SOFTWARE_IMPROVEMENT_VM_INSTRUCTION {
            get {
                return ResourceManager.GetString("SOFTWARE_IMPROVEMENT_VM_INSTRUCTION", resourceCulture);
            }
        }
        
        internal static string SOFTWARE_IMPROVEMENT_VM_LABEL {
            get {
                return ResourceManager.GetString("SOFTWARE_IMPROVEMENT_VM_LABEL", resourceCulture);
            }
        }
        
        internal static string SOFTWARE_IMPROVEMENT_VM_STEPTEXT {
            get {
                return ResourceManager.GetString("SOFTWARE_IMPROVEMENT_VM_STEPTEXT", resourceCulture);
            }
        }
        
        /// <summary>
        /// Unprefixed caption, like the other button texts in this class.
        /// </summary>
        internal static string START_TEXT {
            get {
                return ResourceManager.GetString("START_TEXT", resourceCulture);
            }
        }
        
        /// <summary>
        /// Result and step texts for this page are distinct from the RESULT_VM_UNINSTALL_RESULTTEXT
        /// entry, so two different uninstall result strings exist.
        /// </summary>
        internal static string UNINSTALL_RESULT_VM_RESULTTEXT {
            get {
                return ResourceManager.GetString("UNINSTALL_RESULT_VM_RESULTTEXT", resourceCulture);
            }
        }
        
        internal static string UNINSTALL_RESULT_VM_STEPTEXT {
            get {
                return ResourceManager.GetString("UNINSTALL_RESULT_VM_STEPTEXT", resourceCulture);
            }
        }
        
        /// <summary>
        /// One checkbox caption per kind of data the uninstall page offers, each a separate key.
        /// </summary>
        internal static string UNINSTALL_SETTINGS_VM_CAMARCHIVE_CHECKBOXTEXT {
            get {
                return ResourceManager.GetString("UNINSTALL_SETTINGS_VM_CAMARCHIVE_CHECKBOXTEXT", resourceCulture);
            }
        }
        
        internal static string UNINSTALL_SETTINGS_VM_CAMDATA_CHECKBOXTEXT {
            get {
                return ResourceManager.GetString("UNINSTALL_SETTINGS_VM_CAMDATA_CHECKBOXTEXT", resourceCulture);
            }
        }
        
        internal static string UNINSTALL_SETTINGS_VM_COMMONDATA_CHECKBOXTEXT {
            get {
                return ResourceManager.GetString("UNINSTALL_SETTINGS_VM_COMMONDATA_CHECKBOXTEXT", resourceCulture);
            }
        }
        
        internal static string UNINSTALL_SETTINGS_VM_DATA_CHECKBOXTEXT {
            get {
                return ResourceManager.GetString("UNINSTALL_SETTINGS_VM_DATA_CHECKBOXTEXT", resourceCulture);
            }
        }
        
        internal static string UNINSTALL_SETTINGS_VM_LABEL {
            get {
                return ResourceManager.GetString("UNINSTALL_SETTINGS_VM_LABEL", resourceCulture);
            }
        }
        
        internal static string UNINSTALL_SETTINGS_VM_LOGS_CHECKBOXTEXT {
            get {
                return ResourceManager.GetString("UNINSTALL_SETTINGS_VM_LOGS_CHECKBOXTEXT", resourceCulture);
            }
        }
        
        /// <summary>
        /// Label and step text for the uninstall settings page, read independently of its checkbox
        /// captions.
        /// </summary>
        internal static string UNINSTALL_SETTINGS_VM_STEPTEXT {
            get {
                return ResourceManager.GetString("UNINSTALL_SETTINGS_VM_STEPTEXT", resourceCulture);
            }
        }
        
        /// <summary>
        /// The welcome page keys cover its close step, instructions, warnings and a checkbox
        /// caption, each fetched on its own.
        /// </summary>
        internal static string WELCOME_VM_CLOSE_STEPTEXT {
            get {
                return ResourceManager.GetString("WELCOME_VM_CLOSE_STEPTEXT", resourceCulture);
            }
        }
        
        internal static string WELCOME_VM_DOWNGRADEINSTRUCTION {
            get {
                return ResourceManager.GetString("WELCOME_VM_DOWNGRADEINSTRUCTION", resourceCulture);
            }
        }
        
        internal static string WELCOME_VM_LABEL {
            get {
                return ResourceManager.GetString("WELCOME_VM_LABEL", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returns null if the key is missing from every culture; callers displaying it get no text
        /// rather than an exception.
        /// </summary>
        internal static string WELCOME_VM_NOBASEVERSION {
            get {
                return ResourceManager.GetString("WELCOME_VM_NOBASEVERSION", resourceCulture);
            }
        }
        
        internal static string WELCOME_VM_NVIDIADENIED {
            get {
                return ResourceManager.GetString("WELCOME_VM_NVIDIADENIED", resourceCulture);
            }
        }
        
        internal static string WELCOME_VM_SETUPINSTRUCTION {
            get {
                return ResourceManager.GetString("WELCOME_VM_SETUPINSTRUCTION", resourceCulture);
            }
        }
        
        internal static string WELCOME_VM_SETUPWARNING {
            get {
                return ResourceManager.GetString("WELCOME_VM_SETUPWARNING", resourceCulture);
            }
        }
        
        /// <summary>
        /// Checkbox caption read with the same shared culture as the rest of this page.
        /// </summary>
        internal static string WELCOME_VM_SKIPUNINSTALL_CHECKBOXTEXT {
            get {
                return ResourceManager.GetString("WELCOME_VM_SKIPUNINSTALL_CHECKBOXTEXT", resourceCulture);
            }
        }
        
        /// <summary>
        /// Lookups go only by string, so removing a key from the resources while keeping its
        /// property still compiles and then returns null when read.
        /// </summary>
        internal static string WELCOME_VM_STEPTEXT {
            get {
                return ResourceManager.GetString("WELCOME_VM_STEPTEXT", resourceCulture);
            }
        }
    }
    
    
    /// <summary>
    ///   Eine stark typisierte Ressourcenklasse zum Suchen von lokalisierten Zeichenfolgen usw.
    /// </summary>
    // Mit der StronglyTypedResourceBuilder-Klasse
    // -Klasse über ein Tool wie ResGen oder Visual Studio automatisch generiert.
    // Um einen Member hinzuzufügen oder zu entfernen, müssen Sie die .ResX-Datei bearbeiten und dann ResGen
    // mit der /str-Option erneut ausführen, oder Sie müssen das VS-Projekt neu erstellen.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class CustomBaSysRes {
        /// <summary>
        /// Separate from the first class's manager. This one reads a different embedded resource
        /// set, so the two cache and fall back independently.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;
        /// <summary>
        /// Independent of the first class's culture field. If only one class's Culture is set, the
        /// two classes can serve texts in different languages.
        /// </summary>
        private static global::System.Globalization.CultureInfo resourceCulture;
        /// <summary>
        /// As in the first class, all members are static and the empty internal constructor creates
        /// an instance with no state.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal CustomBaSysRes() {
        }
        /// <summary>
        /// Gives raw access to this class's manager for lookups beyond the four typed properties.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                // Created on first use with the same unlocked check as the first class; a
                // duplicate built by a concurrent thread reads the same resources.
                if (object.ReferenceEquals(resourceMan, null)) {
                    // Base name differs from the first class only in its last segment. It must
                    // match the manifest name of this second resource set, or the first lookup
                    // throws MissingManifestResourceException.
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("GALRALIX.CADCAM.Setup.Resources.CustomBaSysRes", typeof(CustomBaSysRes).Assembly);
                    resourceMan = temp;
                }
                // Not null here, since the branch above assigned a manager if none was stored.
                return resourceMan;
            }
        }
        
        /// <summary>
        /// Applies only to the four properties below and must be set apart from the first class's
        /// Culture.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                // Accepts any value, including null, which returns lookups to the thread's current
                // UI culture.
                resourceCulture = value;
            }
        }
        
        /// <summary>
        /// Returns the whole resource value as one string on each read. This class does no caching
        /// or size check, so every read hands back the full text again.
        /// </summary>
        internal static string DISCLAIMER_RTF {
            get {
                return ResourceManager.GetString("DISCLAIMER_RTF", resourceCulture);
            }
        }
        
        /// <summary>
        /// Same lookup as the other long texts. A culture without this key falls back to the
        /// neutral value, so the document shown may be in a different language than the rest of the
        /// page.
        /// </summary>
        internal static string EULA_RTF {
            get {
                return ResourceManager.GetString("EULA_RTF", resourceCulture);
            }
        }
        
        /// <summary>
        /// Each of the four long texts has its own key and falls back independently of the others.
        /// </summary>
        internal static string QUALITY_IMPROVEMENT_RTF {
            get {
                return ResourceManager.GetString("QUALITY_IMPROVEMENT_RTF", resourceCulture);
            }
        }
        
        /// <summary>
        /// Like every property in both classes, the property name matches its key, and a missing
        /// key yields null.
        /// </summary>
        internal static string SETUP_ANALYTICS_RTF {
            get {
                return ResourceManager.GetString("SETUP_ANALYTICS_RTF", resourceCulture);
            }
        }
    }
}
