using System;
using System.IO;

namespace GALRALIX.CADCAM.Setup.Models
{
    /// <summary>
    /// Takes the folder and run settings that the bundle holds in its Burn variables and puts them
    /// on the model. CustomBA.Run builds it before the command line is parsed, so a switch given
    /// there overwrites what this step set.
    /// </summary>
    class BurnSettingsModel
    {
        #region Constructor

        /// <summary>
        /// Reads every setting at once; a variable that the engine does not hold, or that is empty,
        /// leaves the model as it is.
        /// </summary>
        /// <param name="model">The model that receives the settings.</param>
        public BurnSettingsModel(BootstrapperApplicationModel model)
        {
            baModel = model;

            takeFolder("InstallFolder", path => baModel.InstallRootPath = path);
            takeFolder("DataFolder", path => baModel.DataFolderPath = path);
            takeFolder("CamDataFolder", path => baModel.CamDataFolderPath = path);
            takeFolder("CommonDataFolder", path => baModel.CommonDataFolderPath = path);
            takeFolder("CamArchiveFolder", path => baModel.CamArchiveFolderPath = path);

            // Like the command line switches, only "true" (in any case) sets a flag.
            if (String.Equals(getVariable("CreateRollbackData"), "true", StringComparison.OrdinalIgnoreCase))
            {
                baModel.CreateRollbackData = true;
                baModel.LogMessage(" Setting CreateRollbackData = \"true\" from bundle variable.");
            }
            if (String.Equals(getVariable("ReportProgress"), "true", StringComparison.OrdinalIgnoreCase))
            {
                baModel.ReportProgress = true;
                baModel.LogMessage(" Setting ReportProgress = \"true\" from bundle variable.");
            }

            Guid sessionID;
            if (Guid.TryParse(getVariable("SessionID"), out sessionID))
            {
                baModel.SessionID = sessionID;
                baModel.LogMessage($" Setting SessionID = \"{sessionID}\" from bundle variable.");
            }
        }

        #endregion Constructor

        #region Private Properties

        private BootstrapperApplicationModel baModel { get; set; }

        #endregion Private Properties

        #region Private Methods

        /// <summary>
        /// Returns the value of a bundle variable, or null when the engine does not hold it or it
        /// is empty.
        /// </summary>
        private string getVariable(string name)
        {
            if (!baModel.BaEngine.StringVariables.Contains(name))
            {
                return null;
            }
            string value = baModel.BaEngine.StringVariables[name];
            return string.IsNullOrEmpty(value) ? null : value;
        }

        /// <summary>
        /// Hands the full path of a folder variable to the setter and logs it.
        /// </summary>
        private void takeFolder(string name, Action<string> setPath)
        {
            string folder = getVariable(name);
            if (folder != null)
            {
                string path = Path.GetFullPath(folder);
                setPath(path);
                baModel.LogMessage($" Setting {name} = \"{path}\" from bundle variable.");
            }
        }

        #endregion Private Methods
    }
}
