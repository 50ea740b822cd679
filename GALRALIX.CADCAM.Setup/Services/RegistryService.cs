using Microsoft.Win32;
using System;
using System.IO;
using System.Management;

namespace GALRALIX.CADCAM.Setup.Services
{
  public static class RegistryService
  {
    /// <summary>
    /// Writes default data folders under HKLM only on the maker's own hardware; every failure is
    /// swallowed, so setup goes on without defaults.
    /// </summary>
    public static void UpdateSetupDefaults()
    {
      try
      {
        ManagementObjectSearcher computerSystemQuery = new ManagementObjectSearcher("SELECT * FROM Win32_ComputerSystem");
        // Any computer-system entry with a different manufacturer ends the method before anything
        // is written.
        foreach (ManagementBaseObject item in computerSystemQuery.Get())
        {
          if (!item["Manufacturer"].ToString().Equals("Evvovik Dental Systems GmbH"))
            return;
        }
        ManagementObjectSearcher volumeQuery = new ManagementObjectSearcher("SELECT * FROM Win32_Volume");
        ManagementObjectCollection driveInfoList = volumeQuery.Get();
        string dataDriveLetter = string.Empty;
        bool found = false;
        // The first volume that qualifies wins, since the loop stops once found is set.
        foreach (ManagementObject driveInfo in driveInfoList)
        {
          if (found)
            break;
          // DriveType 3 is a local disk; removable and network volumes are skipped.
          if ((uint)driveInfo["DriveType"] == 3U)
          {
            bool isBootVolume = (bool)driveInfo["BootVolume"];
            bool isDirty = false;
            // Some systems may not report DirtyBitSet, so a failed read counts as clean.
            try { isDirty = (bool)driveInfo["DirtyBitSet"]; }
            catch { }
            if (!isDirty && !isBootVolume)
            {
              try
              {
                // A missing label or drive letter throws here and the catch skips that volume.
                UInt64 freeSpace = (UInt64)driveInfo["FreeSpace"];
                string label = driveInfo["Label"].ToString();
                if (string.Equals(label, "HD_Backup"))
                {
                  // 4294967296 bytes is 4 GiB; a smaller volume is passed over even when its label
                  // matches.
                  if (4294967296UL > freeSpace)
                    continue;
                  dataDriveLetter = driveInfo["DriveLetter"].ToString();
                  found = true;
                }
                if (string.Equals(label, "HD_Data"))
                {
                  if (4294967296UL > freeSpace)
                    continue;
                  dataDriveLetter = driveInfo["DriveLetter"].ToString();
                  found = true;
                }
              }
              catch { }
            }
          }
        }
        // Without a qualifying volume the registry is left untouched.
        if (!found)
          return;
        if (string.IsNullOrEmpty(dataDriveLetter))
          return;
        // A letter such as "E:" becomes "E:\", so Path.Combine yields "E:\Data" rather than the
        // drive-relative "E:Data".
        dataDriveLetter += "\\";
        using (RegistryKey localKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64))
        {
          string subKey = "Software\\Evvovik Dental Systems\\SetupDefaults\\CEREC";
          // Deleting first drops values left by an earlier run; false means a missing key is not
          // an error.
          localKey.DeleteSubKeyTree(subKey, false);
          using (RegistryKey key = localKey.CreateSubKey(subKey))
          {
            if (key != null)
            {
              key.SetValue("Data", Path.Combine(dataDriveLetter, "Data"), RegistryValueKind.String);
              key.SetValue("CAMData", Path.Combine(dataDriveLetter, "CAMdata"), RegistryValueKind.String);
            }
          }
        }
        // Each product key below repeats the same delete-then-create pattern with its own folder
        // values.
        using (RegistryKey localKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64))
        {
          string subKey = "Software\\Evvovik Dental Systems\\SetupDefaults\\CERECOrtho";
          localKey.DeleteSubKeyTree(subKey, false);
          using (RegistryKey key = localKey.CreateSubKey(subKey))
          {
            if (key != null)
            {
              key.SetValue("Data", Path.Combine(dataDriveLetter, "Data"), RegistryValueKind.String);
            }
          }
        }
        using (RegistryKey localKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64))
        {
          string subKey = "Software\\Evvovik Dental Systems\\SetupDefaults\\CERECCAM";
          localKey.DeleteSubKeyTree(subKey, false);
          using (RegistryKey key = localKey.CreateSubKey(subKey))
          {
            if (key != null)
            {
              key.SetValue("CAMData", Path.Combine(dataDriveLetter, "CAMdata"), RegistryValueKind.String);
            }
          }
        }
        using (RegistryKey localKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64))
        {
          string subKey = "Software\\Evvovik Dental Systems\\SetupDefaults\\inLab";
          localKey.DeleteSubKeyTree(subKey, false);
          using (RegistryKey key = localKey.CreateSubKey(subKey))
          {
            if (key != null)
            {
              key.SetValue("Data", Path.Combine(dataDriveLetter, "Data"), RegistryValueKind.String);
              key.SetValue("CAMData", Path.Combine(dataDriveLetter, "CAMdata"), RegistryValueKind.String);
            }
          }
        }
        using (RegistryKey localKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64))
        {
          string subKey = "Software\\Evvovik Dental Systems\\SetupDefaults\\inLabCAM";
          localKey.DeleteSubKeyTree(subKey, false);
          using (RegistryKey key = localKey.CreateSubKey(subKey))
          {
            if (key != null)
            {
              key.SetValue("CAMData", Path.Combine(dataDriveLetter, "CAMdata"), RegistryValueKind.String);
              key.SetValue("CommonData", Path.Combine(dataDriveLetter, "CommonData"), RegistryValueKind.String);
              key.SetValue("CAMarchive", Path.Combine(dataDriveLetter, "CAMarchive"), RegistryValueKind.String);
            }
          }
        }
        using (RegistryKey localKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64))
        {
          string subKey = "Software\\Evvovik Dental Systems\\SetupDefaults\\EvvovikConnect";
          localKey.DeleteSubKeyTree(subKey, false);
          using (RegistryKey key = localKey.CreateSubKey(subKey))
          {
            if (key != null)
            {
              key.SetValue("Data", Path.Combine(dataDriveLetter, "Data"), RegistryValueKind.String);
            }
          }
        }
      }
      catch { }
    }

    /// <summary>
    /// Read-only key holding the DataDriveLetter value read below.
    /// </summary>
    private static string setupBaseKey { get; } = "SOFTWARE\\Valtara Evvovik\\CADCAM\\Setup";

    /// <summary>
    /// Returns a root such as "D:\" built from the stored letter, or empty when the key, value or
    /// directory is absent.
    /// </summary>
    public static string GetAc2DataDriveLetter()
    {
      using (RegistryKey localKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64))
      {
        using (RegistryKey key = localKey.OpenSubKey(setupBaseKey, RegistryKeyPermissionCheck.ReadSubTree))
        {
          if (key == null)
            return string.Empty;
          string value = key.GetValue("DataDriveLetter", string.Empty).ToString();
          if (!string.IsNullOrWhiteSpace(value))
          {
            // Only the first character is used, so "D" and "D:\" both give "D:\".
            value = string.Concat(value[0], Path.VolumeSeparatorChar, Path.DirectorySeparatorChar);
            // A letter whose root does not exist is reported as empty rather than returned.
            if (!new DirectoryInfo(value).Exists)
              value = string.Empty;
          }
          return value;
        }
      }
    }
  }
}
