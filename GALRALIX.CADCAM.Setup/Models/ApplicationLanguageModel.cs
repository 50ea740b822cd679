namespace GALRALIX.CADCAM.Setup.Models
{
    /// <summary>
    /// Class ApplicationLanguageModel
    /// </summary>
    internal class ApplicationLanguageModel
    {
        #region Construction
        /// <summary>
        /// Initializes a new instance of the <see cref="ApplicationLanguageModel"/> class.
        /// </summary>
        /// <param name="languageCode">The language code.</param>
        /// <param name="name">The name.</param>
        /// <param name="nativeName">Name of the native.</param>
        public ApplicationLanguageModel(string languageCode, string name, string nativeName)
        {
            // Values are stored as given with no null or empty check, so callers must supply the
            // code; setters are private, so the three values never change after construction.
            this.LanguageCode = languageCode;
            this.Name = name;
            // NativeName is the language's own name for itself, the one offered beside Name in the
            // language list.
            this.NativeName = nativeName;
        }
        #endregion Construction

        #region Properties
        /// <summary>
        /// Gets or sets the language code.
        /// </summary>
        /// <value>The language code.</value>
        public string LanguageCode { get; private set; }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        public string Name { get; private set; }

        /// <summary>
        /// Gets or sets the Names in other languages
        /// </summary>
        /// <value>The name in the language</value>
        public string NativeName { get; private set; }
        #endregion Properties
    }
}
