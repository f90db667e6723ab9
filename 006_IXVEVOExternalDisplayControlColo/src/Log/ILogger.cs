/*
 * The logger the device layer (parts 003 and 006) writes to. The program hands one in (the SDK
 * bridge adapts its own logger to it); CreatorFactory keeps the one that DisplayControls was built
 * with, and CalibrationLogger the one the colour calibration writes to.
 */
using System;
using System.Diagnostics.Tracing;

namespace IXVEVO.ExternalControl.Log
{
    public interface ILogger
    {
        void Clean();
        void LogException(string source, Exception ex);
        void LogException(Exception ex);
        void WriteLog(string source, EventLevel logType, string message);
        void WriteLog(EventLevel logType, string message);
    }
}
