namespace IXVEVO.ExternalDisplayControl.ColorCalibration.Interop.Common
{
    /// <summary>
    /// Command bytes of the scaler frames (GLHDRCommandHelper). SetHDREnable and EnableHDRDemoMode
    /// follow the 0xE0 byte; the others are dataset indices that follow GLC.
    /// </summary>
    public enum HDRCommands : byte
    {
        GLC = 0xC0,
        SetHDREnable = 0x22,
        EnableHDRDemoMode = 0x23,
        UploadHDRPanelGamma = 0x30,
        UploadHDRInformation = 0x31,
        SaveHDRConfig = 0x32,
        RecallColorSettings = 0x33,
        ReadSerialNumber = 0x40,
        ReadColorPresetNames = 0x41
    }
}
