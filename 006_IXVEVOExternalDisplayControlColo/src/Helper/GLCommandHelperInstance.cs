/*
 * Keeps one process-wide command helper behind a replaceable Lazy, built on the first read of
 * GLCommandHelper. The scaler type picks the class: Realtek gets GLRealtekCommandHelper and
 * MediaTek gets GLCommandHelper. MonitorScalarType therefore has to be set before that first read,
 * because later changes are ignored until ResetHandler. SetHdrCommandHelper swaps in a
 * GLHDRCommandHelper, and ResetHandler restores the scaler-based choice for the next read.
 */
using IXVEVO.ExternalDisplayControl.ColorCalibration.Common;
using static IXVEVO.ExternalDisplayControl.ColorCalibration.Common.Enums;
using IXVEVO.ExternalDisplayControl.ColorCalibration.Interfaces;
using System;

namespace IXVEVO.ExternalDisplayControl.ColorCalibration.Helper
{
    public sealed class GLCommandHelperInstance
    {
        public static MonitorScalarTypes MonitorScalarType { get; set; }

        private static Lazy<IGLCommandHelper> commandHelper = new Lazy<IGLCommandHelper>(() =>
        {
            return GetCommandHelperInstance();
        });

        // It is to lazzy load the GLHDRCommandHelper when HDR is enabled.
        public static IGLCommandHelper GLCommandHelper => commandHelper.Value;

        private static IGLCommandHelper GetCommandHelperInstance()
        {
            // Stays null for any scaler type other than the two cases, so GLCommandHelper then
            // yields null.
            IGLCommandHelper helper = null;
            switch (MonitorScalarType)
            {
                case MonitorScalarTypes.Realtek:
                    helper = new GLRealtekCommandHelper(CalibrationLogger.Instance.Logger);
                    break;
                case MonitorScalarTypes.MediaTek:
                    helper = new GLCommandHelper(CalibrationLogger.Instance.Logger);
                    break;
            }
            return helper;
        }

        public static bool SetHdrCommandHelper(string serialNumber, out bool snMatch)
        {
            snMatch = false;
            // Reading Value here builds the current helper if none exists yet. When it is already
            // the HDR helper, Initialize is not run again and snMatch stays false.
            if (commandHelper.Value as GLHDRCommandHelper != null)
            {
                return true;
            }
            //reset commandhelper to GLHDRCommandHelper
            commandHelper = new Lazy<IGLCommandHelper>(() => { return new GLHDRCommandHelper(); });
            // The HDR helper stays installed even when Initialize fails, until ResetHandler
            // replaces it.
            return commandHelper.Value.Initialize(serialNumber, out snMatch);
        }

        public static void ResetHandler()
        {
            commandHelper = new Lazy<IGLCommandHelper>(() => { return GetCommandHelperInstance(); });
        }
    }
}
