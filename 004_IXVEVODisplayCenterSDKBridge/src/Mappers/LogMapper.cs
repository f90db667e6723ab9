/*
 * Adapts the app's logger to the logger interface the SDK expects, forwarding each of the five
 * calls with its arguments unchanged, so SDK messages end up in the app's log.
 */
using IXVEVO.Displays.Log;
using System;
using System.Diagnostics.Tracing;

namespace IXVEVO.DisplayCenter.SDKBridge.Mappers
{
    internal class LogMapper : ExternalControl.Log.ILogger
    {
        private readonly IXVEVO.Displays.Log.ILogger _logger;

        public LogMapper(ILogger logger)
        {
            // The logger is not checked for null; a null makes the first forwarded call throw.
            this._logger = logger;
        }

        public void Clean()
        {
            this._logger.Clean();
        }

        public void LogException(string source, Exception ex)
        {
            this._logger.LogException(source, ex);
        }

        public void LogException(Exception ex)
        {
            this._logger.LogException(ex);  
        }

        public void WriteLog(string source, EventLevel logType, string message)
        {
            this._logger.WriteLog(source, logType, message);
        }

        public void WriteLog(EventLevel logType, string message)
        {
            this._logger.WriteLog(logType, message);
        }
    }
}
