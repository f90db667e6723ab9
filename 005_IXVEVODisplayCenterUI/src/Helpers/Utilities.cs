/*
 * Stateless helpers for the UI. They report the UI assembly's four-part version and the Windows
 * version with its registry ReleaseId. They also check that an import or export path is an
 * absolute drive path with no parent-directory steps, and find a connected screen by device name.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;

namespace IXVEVO.DisplayCenter.UI.Helpers
{
    using System.Windows.Forms;
    using IXVEVO.Displays.Utilities;

    public class Utilities
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public Utilities() 
        { 
        }

        /// <summary>
        /// To get the application version
        /// </summary>
        /// <returns>app version</returns>
        public static string GetApplicationVersion()
        {
            string applicationPath = Process.GetCurrentProcess().MainModule.FileName;
            // The executing assembly is the one holding this class. Its version is formatted as
            // Major.Minor.Build.Revision, for example 1.2.3.4.
            Version version = Assembly.GetExecutingAssembly().GetName().Version;
            return string.Format("{0}.{1}.{2}.{3}", version.Major, version.Minor, version.Build, version.Revision);
        }

        /// <summary>
        /// To get the OS version details
        /// </summary>
        /// <returns>returns os version details</returns>
        public static string GetOsVersion()
        {
            string OS = string.Empty;

            try
            {
                OperatingSystem operatingSystem = Environment.OSVersion;

                if (operatingSystem != null)
                {
                    OS = operatingSystem.ToString();
                    // If ReleaseId is absent, the null fills the brackets with nothing, giving
                    // "<os> ()". Any exception in this block returns an empty string.
                    object? displayVersion = RegistryHandler.GetRegistryValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Windows NT\CurrentVersion", "ReleaseId", null);        //variable name is still displayVersion even though we now access release ID, becuase removal is not possible
                    OS = string.Format("{0} ({1})", OS, displayVersion);
                }
            }
            catch (Exception)
            {
                OS = string.Empty;
            }

            return OS; 
        }

        /// <summary>
        /// Validate import and export file path.
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public static bool ValidateFilePath(string filePath)
        {
            // The pattern requires a drive letter, a colon and a backslash, then segments without
            // <>:"/\|?*, and a backslash may not follow a dot. "C:\data\out.json" passes.
            // "C:\a.\b", relative paths, UNC paths and the empty string fail.
            string pattern = @"^[a-zA-Z]:\\(((?![<>:""/\\|?*]).)+((?<![.])\\)?)*$";
            var regex = new System.Text.RegularExpressions.Regex(pattern, System.Text.RegularExpressions.RegexOptions.IgnoreCase);

            if (!regex.IsMatch(filePath))
            {
                return false;
            }

            // The path is normalised before the last two checks, so they test the resolved form.
            string fullPath = Path.GetFullPath(filePath);
            string rootPath = Path.GetPathRoot(fullPath);
            if (!fullPath.StartsWith(rootPath, StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }

            if (fullPath.Contains(".."))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// GetMonitor
        /// </summary>
        /// <param name="screenName"></param>
        /// <returns></returns>
        public static Screen? GetMonitor(string screenName)
        {
            // Returns the first screen in Screen.AllScreens order whose device name appears
            // anywhere inside screenName, or null when none does.
            foreach (Screen screen in Screen.AllScreens)
            {
                if (screenName.Contains(screen.DeviceName))
                {
                    return screen;
                }
            }
            return null;
        }
    }
}
