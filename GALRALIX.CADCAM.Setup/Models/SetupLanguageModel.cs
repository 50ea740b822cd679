/*
 * Holds one setup language: a code, a name and a native name that are fixed at construction, plus
 * a selection flag that callers can change.
 */
namespace GALRALIX.CADCAM.Setup.Models
{
    class SetupLanguageModel
    {
        public SetupLanguageModel(string languageCode, string name, string nativeName)
        {
            LanguageCode = languageCode;
            Name = name;
            NativeName = nativeName;
        }
        public bool IsSelected { get; set; }
        public string LanguageCode { get; private set; }
        public string Name { get; private set; }
        public string NativeName { get; private set; }
    }
}
