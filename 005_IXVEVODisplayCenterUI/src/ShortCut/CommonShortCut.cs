/*
 * Loads the brightness and soft-light hotkeys from the registry into static members that other
 * code reads. ReadShortCutRegistry first writes default values if the HOTKEY key is absent, then
 * parses the three entries in turn. Each entry is a modifier and a key joined by '+'. A failure in
 * one entry is logged without stopping the others.
 */
using IXVEVO.DisplayCenter.UI.Interfaces;
using IXVEVO.DisplayCenter.UI.Resources;
using IXVEVO.Displays.Log;
using IXVEVO.Displays.Utilities;
using System;
using System.Diagnostics.Tracing;
using System.Drawing.Printing;
using System.IO.Packaging;
using System.Security.Authentication.ExtendedProtection;
using System.Security.Permissions;
using System.Windows;
using System.Windows.Input;


namespace IXVEVO.DisplayCenter.UI.ShortCut
{
    public class CommonShortCut
    {
        private const string RegPath = @"SOFTWARE\IXVEVO\DisplayCenter\HOTKEY";
        private readonly ILogger logger;

        public static Key DecreaseBrightnessKey { get; set; }
        public static ModifierKeys DecreaseBrightnessModifier { get; set; }
        public static Key IncreaseBrightnessKey { get; set; }
        public static ModifierKeys IncreaseBrightnessModifier { get; set; }
        /// <summary>
        /// These are out targets for parsing; their values are copied into the static properties
        /// straight after each parse.
        /// </summary>
        private ModifierKeys decreaseModifier;
        private ModifierKeys increaseModifier;
        private Key decreaseKey;
        private Key increaseKey = Key.Up;

        public static ModifierKeys softLightShortCutModifier;
        public static Key softLightShortCutkey;

        public CommonShortCut(ILogger logger)
        {
            this.logger = logger;
        }
        internal void ReadShortCutRegistry()
        {
            try
            {
                // If this throws, no entry is parsed and the static members keep their earlier
                // values.
                EnsureDefaultHotKeysExist();
                ParseShortcutFromRegistry("DEC", out decreaseKey, out decreaseModifier);
                DecreaseBrightnessKey = decreaseKey;
                DecreaseBrightnessModifier = decreaseModifier;
                ParseShortcutFromRegistry("INC", out increaseKey, out increaseModifier);
                IncreaseBrightnessKey = increaseKey;
                IncreaseBrightnessModifier = increaseModifier;

                ParseShortcutFromRegistry("SoftLightKey", out Key keyName, out ModifierKeys modifierKey);
                softLightShortCutkey = keyName;
                softLightShortCutModifier = modifierKey;
            }
            catch (Exception e)
            {
                logger.LogException(nameof(ReadShortCutRegistry), e);
            }

        }
        private void EnsureDefaultHotKeysExist()
        {
            // Defaults are written only when the HOTKEY key itself is missing; if the key exists,
            // a missing value inside it is not filled in.
            if (!RegistryHandler.CheckExistance("HOTKEY", @"SOFTWARE\IXVEVO\DisplayCenter"))
            {
                RegistryHandler.WriteHotKey("Control+Up", "INC", RegPath);
                RegistryHandler.WriteHotKey("Control+Down", "DEC", RegPath);
                // The comma joins two modifier names, which Enum.Parse combines into Control|Alt
                // for the flags enum ModifierKeys, with L as the key.
                RegistryHandler.WriteHotKey("Control,Alt+L", "SoftLightKey", RegPath);
            }
        }
        private void ParseShortcutFromRegistry(string shortcutType, out Key key, out ModifierKeys modifier)
        {
            // Both outputs start as None, so a wrong format leaves None for both. A key that fails
            // to parse after a valid modifier keeps that modifier with Key.None.
            key = Key.None;
            modifier = ModifierKeys.None;
            try
            {
                RegistryHandler.ReadHotKey(out string shortcut, shortcutType, RegPath);
                var keys = shortcut.Split('+');
                // Exactly one '+' is needed; for example, "Control+Down" gives Control and Down. A
                // string with no separator, or with a '+' as the key name, fails this check.
                if (keys.Length == 2)
                {
                    // Parsing ignores case, and an unknown name throws into the catch below.
                    modifier = (ModifierKeys)Enum.Parse(typeof(ModifierKeys), keys[0], true);
                    key = (Key)Enum.Parse(typeof(Key), keys[1], true);
                }
                else
                {
                    logger.WriteLog(EventLevel.Error, $"Invalid shortcut format for {shortcutType}: {shortcut}");
                }
                // This is also written after a format error, and then reports None for both.
                logger.WriteLog(EventLevel.Informational, $"Shortcut loaded: Modifier={modifier}, Key={key}");
            }
            catch (Exception e)
            {
                logger.LogException($"Error parsing shortcut for {shortcutType}", e);
            }
        }
    }
}
