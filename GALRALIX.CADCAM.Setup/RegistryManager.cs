using Microsoft.Win32;

namespace GALRALIX.CADCAM.Setup
{
  /// <summary>
  /// Holds registry clean-up steps the installer runs against the current user's settings.
  /// </summary>
  internal static class RegistryManager
  {
    public static void ClearCEREC46ShowFirstStartDialog()
    {
      using (RegistryKey key = RegistryKey.OpenBaseKey(RegistryHive.CurrentUser, RegistryView.Registry64))
      {
        if (key != null)
        {
          using (RegistryKey parentKey = key.OpenSubKey(@"Software\Evvovik Dental Systems\CADCAM\CEREC\Settings\UI\MainWindow", true))
          {
            if (parentKey != null)
            {
              using (RegistryKey subKey = parentKey.OpenSubKey(@"4.6"))
              {
                if (subKey != null)
                {
                  // Removing the "4.6" key tree resets the first-start dialog setting; nothing
                  // happens when the key or its parents are absent.
                  parentKey.DeleteSubKeyTree(@"4.6");
                }
              }
            }
          }
        }
      }
    }
  }
}
