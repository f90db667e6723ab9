/*
 * Exposes an SDK calibration reminder to the app using the app's enums. Every property reads and
 * writes the wrapped SDK object directly, so the wrapper holds no state of its own. Changes are
 * seen by any other holder of the same SDK object.
 */
using IXVEVO.DisplayCenter.Common.Enums;
using System;
namespace IXVEVO.DisplayCenter.SDKBridge.Models.Calibration
{
    public class CalibrationReminderData
    {
        internal readonly ExternalDisplayControl.ColorCalibration.CalibrationReminder.CalibrationReminderData proxy;

        public string SerialNumber { get => proxy.SerialNumber; set => proxy.SerialNumber = value; }

        public DateTime CalibrationDateTime { get => proxy.CalibrationDateTime; set => proxy.CalibrationDateTime = value; }

        public int BackLightHours { get => proxy.BackLightHours; set => proxy.BackLightHours = value; }

        public bool IsReminderEnabled { get => proxy.IsReminderEnabled; set => proxy.IsReminderEnabled = value; }

        /// <summary>
        /// The enum is converted on each get and each set, so a value written and then read back
        /// passes through two mappings, one in each direction.
        /// </summary>
        public CalibrationEnums.ReminderType ReminderBasedOn { get => Mappers.EnumMappers.VCPFunctionMapper.MapEnumByName<ExternalDisplayControl.ColorCalibration.Common.ReminderType, CalibrationEnums.ReminderType>(proxy.ReminderBasedOn); set => proxy.ReminderBasedOn = Mappers.EnumMappers.VCPFunctionMapper.MapEnumByName<CalibrationEnums.ReminderType, ExternalDisplayControl.ColorCalibration.Common.ReminderType>(value); }

        public int OccurrenceValue { get => proxy.OccurrenceValue; set => proxy.OccurrenceValue = value; }

        public CalibrationEnums.NotificationType NotificationType { get => Mappers.EnumMappers.VCPFunctionMapper.MapEnumByName<ExternalDisplayControl.ColorCalibration.Common.NotificationType, CalibrationEnums.NotificationType>(proxy.NotificationType); set => proxy.NotificationType = Mappers.EnumMappers.VCPFunctionMapper.MapEnumByName<CalibrationEnums.NotificationType, ExternalDisplayControl.ColorCalibration.Common.NotificationType>(value); }

        /// <summary>
        /// DayOfWeek is the framework type on both sides, so it passes through with no mapping.
        /// </summary>
        public DayOfWeek DayOfWeek { get => proxy.DayOfWeek; set => proxy.DayOfWeek = value; }

        /// <summary>
        /// The argument is stored without a null check; a null makes every property access throw.
        /// </summary>
        public CalibrationReminderData( ExternalDisplayControl.ColorCalibration.CalibrationReminder.CalibrationReminderData calibrationReminderData) 
        {
            proxy = calibrationReminderData;
        }
    }
}
