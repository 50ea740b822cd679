namespace GALRALIX.CADCAM.Setup.Models
{
    /// <summary>
    /// Class ApplicationRegionModel
    /// </summary>
    internal class ApplicationRegionModel
    {
        #region Construction

        /// <summary>
        /// The parameterless constructor leaves both codes and all localized names null; only Name
        /// starts empty, so code reading the other properties must allow for null.
        /// </summary>
        public ApplicationRegionModel()
        {
            this.Name = System.String.Empty;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ApplicationRegionModel"/> class.
        /// </summary>
        /// <param name="threeLetterCode">The three letter code</param>
        /// <param name="numericCode">The numeric code</param>
        /// <param name="enUSName">The english US name.</param>
        /// <param name="enGBName">The english name.</param>
        /// <param name="deDEName">The german name.</param>
        /// <param name="frFRName">The franch name.</param>
        /// <param name="esESName">The spanish name</param>
        /// <param name="itITName">THe italy name</param>
        public ApplicationRegionModel(string threeLetterCode,
                                      string numericCode,
                                      string enUSName,
                                      string enGBName,
                                      string deDEName,
                                      string frFRName,
                                      string esESName,
                                      string itITName)
        {
            // The two codes have private setters and are fixed here, while the six localized names
            // stay publicly settable and can be changed later.
            this.ThreeLetterCode = threeLetterCode;
            // The numeric code is kept as a string, so any leading zeros are preserved as given
            // rather than lost to integer conversion.
            this.NumericCode = numericCode;
            this.EnUSName = enUSName;
            this.EnGBName = enGBName;
            this.DeDEName = deDEName;
            this.FrFRName = frFRName;
            this.EsESName = esESName;
            this.ItITName = itITName;

            // Name is not derived from any localized name here; it starts empty and must be set by
            // the caller, for example to the name for the chosen display language, before it can
            // be shown.
            this.Name = System.String.Empty;
        } 
        #endregion Construction

        #region Properties
        /// <summary>
        /// Gets or set the current region
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or means the english name in code format
        /// </summary>
        public string EnUSName { get; set; }

        /// <summary>
        /// Gets or means the english name in code format
        /// </summary>
        /// <value>The name of the en gb.</value>
        public string EnGBName { get; set; }

        /// <summary>
        /// means the german name in code format
        /// </summary>
        public string DeDEName { get; set; }

        /// <summary>
        /// means the french name in code format
        /// </summary>
        public string FrFRName { get; set; }

        /// <summary>
        /// means the spanish name in code format
        /// </summary>
        public string EsESName { get; set; }

        /// <summary>
        /// means the italy name in code format
        /// </summary>
        public string ItITName { get; set; }

        /// <summary>
        /// Gets or means the region three letter code
        /// </summary>
        public string ThreeLetterCode { get; private set; }

        /// <summary>
        /// Gets or means the region numeric coder
        /// </summary>
        public string NumericCode { get; private set; }
        #endregion Properties
    }
}
