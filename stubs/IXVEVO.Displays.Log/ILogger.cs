/*
 * Stand-in for the maker's logging library (IXVEVO.Displays.Log.dll), not part of this
 * repository: the application's logger interface, with the calls the parts make.
 */
using System;
using System.Diagnostics.Tracing;

namespace IXVEVO.Displays.Log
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
