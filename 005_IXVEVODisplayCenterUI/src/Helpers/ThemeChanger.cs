/*
 * Chooses the app's light or dark resource dictionary, applies it and keeps the choice in the
 * registry. GetTheme reads the stored ThemeSelected value. A Default choice, or any failure while
 * reading or applying it, falls back to ApplyOsTheme, which maps the Windows personalisation
 * setting to Light or Dark. Both routes end in ChangeTheme, which swaps the merged dictionaries,
 * updates ApplicationSetter and writes the applied value back. Because of that write, following
 * the OS theme once replaces a stored Default with Light or Dark.
 */
#region using
using IXVEVO.DisplayCenter.UI.Helpers;
using IXVEVO.Displays.Log;
using IXVEVO.Displays.Utilities;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Win32;
using System;
using System.Diagnostics.Tracing; 
using System.Windows;
using System.Windows.Controls;
#endregion

namespace IXVEVO.DisplayCenter.UI.Helpers
{
    public static class ThemeChanger
    {
        #region Declarations

        /// <summary>
        /// Refreshed from the service provider in GetTheme and ApplyOsTheme. The null-conditional
        /// calls tolerate a missing registration.
        /// </summary>
        private static ILogger? logger;

        #endregion
        #region METHODS
        /// <summary>
        /// GetTheme
        /// </summary>
        public static void GetTheme()
        {
            try
            {
                logger = App.ServiceProvider.GetService<ILogger>();
                string value = RegistryHandler.ReadBaseKey("ThemeSelected", "SOFTWARE\\IXVEVO\\DisplayCenter");
                // A missing or non-numeric registry value leaves _themeValue at 0. The number is
                // then cast to ThemeType without a range check, so an undefined number reaches
                // ChangeTheme's default branch.
                _ = int.TryParse(value, out int  _themeValue)? _themeValue: _themeValue = 0;
                logger?.WriteLog(EventLevel.Informational, "#" + "----HPDC Theme :  " + Enum.GetName(typeof(IXVEVO.DisplayCenter.Enums.ThemeType), _themeValue) + " !---" + "#");
                IXVEVO.DisplayCenter.Enums.ThemeType themeValue = (IXVEVO.DisplayCenter.Enums.ThemeType)_themeValue;

                switch (themeValue)
                {
                    case IXVEVO.DisplayCenter.Enums.ThemeType.OsAutomatic:
                        ApplyOsTheme();
                        break;
                    default:
                        ApplicationSetter.ThemeValue = _themeValue;
                        ChangeTheme((IXVEVO.DisplayCenter.Enums.ThemeType)_themeValue);
                        break;
                }
            }
            catch (Exception e) 
            { 
                logger?.LogException(e);
                // An exception anywhere above, including inside ChangeTheme, ends with the OS
                // theme being applied instead.
                ApplyOsTheme();
            }
        }

        /// <summary>
        /// function to get the OS theme
        /// if the OS theme is light, then applying light theme to HPDC
        /// otherwise applying dark theme to HPDC
        /// </summary>
        private static void ApplyOsTheme()
        {
            logger = App.ServiceProvider.GetService<ILogger>();
            // The per-user SystemUsesLightTheme DWORD selects Light only when it equals the
            // integer 1. Any other value leads to Dark, including the empty-string default
            // returned when the value is absent.
            object osTheme = Registry.GetValue("HKEY_CURRENT_USER\\Software\\Microsoft\\Windows\\CurrentVersion\\Themes\\Personalize",
                    "SystemUsesLightTheme", string.Empty);
            if (osTheme.Equals(1))
            {
                logger?.WriteLog(EventLevel.Informational, "#" + "----System default theme is Light !---" + "#");
                logger?.WriteLog(EventLevel.Informational, "Applying Light theme");
                ApplicationSetter.ThemeValue = (int)IXVEVO.DisplayCenter.Enums.ThemeType.Light;
                ChangeTheme(IXVEVO.DisplayCenter.Enums.ThemeType.Light);
            }
            else
            {
                logger?.WriteLog(EventLevel.Informational, "#" + "----System default theme is Dark !---" + "#");
                logger?.WriteLog(EventLevel.Informational, "Applying Dark theme");
                ApplicationSetter.ThemeValue = (int)IXVEVO.DisplayCenter.Enums.ThemeType.Dark;
                ChangeTheme(IXVEVO.DisplayCenter.Enums.ThemeType.Dark);
            }
        }

        /// <summary>
        /// Change the theme based on the user input,
        /// Possible Themes are Dark and Light.
        /// </summary>
        /// <param name="themeValue">the theme to apply</param>
        public static void ChangeTheme(IXVEVO.DisplayCenter.Enums.ThemeType themeValue)
        {
            Uri uri;
            // Undefined or Default values load the dark dictionary but are still stored unchanged
            // by the lines after the switch.
            switch (themeValue)
            {
                case IXVEVO.DisplayCenter.Enums.ThemeType.Dark:
                    uri = new Uri("/Themes/DarkThemeStyle.xaml", UriKind.Relative);
                    ApplicationSetter.IsLightTheme = false;
                    break;
                case IXVEVO.DisplayCenter.Enums.ThemeType.Light:
                    uri = new Uri("/Themes/LightThemeStyle.xaml", UriKind.Relative);
                    ApplicationSetter.IsLightTheme = true;
                    break;
                default:
                    uri = new Uri("/Themes/DarkThemeStyle.xaml", UriKind.Relative);
                    ApplicationSetter.IsLightTheme = false;
                    break;
            }

            // The dictionary is loaded before the merged list is cleared, so a failed load throws
            // while the current theme is still in place. After Clear, the theme file is the only
            // merged dictionary, and dynamic resource lookups pick up its values.
            ResourceDictionary resourceDict = Application.LoadComponent(uri) as ResourceDictionary;
            Application.Current.Resources.MergedDictionaries.Clear();
            Application.Current.Resources.MergedDictionaries.Add(resourceDict);

            ApplicationSetter.ThemeValue = (int)themeValue;
            RegistryHandler.WriteBaseKey("ThemeSelected", ApplicationSetter.ThemeValue, "SOFTWARE\\IXVEVO\\DisplayCenter");
        }
        #endregion
    }
}
