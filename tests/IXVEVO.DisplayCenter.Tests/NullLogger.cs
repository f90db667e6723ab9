/*
 * Implements both logger interfaces with empty members, so constructors that need a logger can be
 * given one that discards everything.
 */
using IXVEVO.ExternalControl.Log;
using System;
using System.Diagnostics.Tracing;

namespace IXVEVO.DisplayCenter.Tests
{
    internal sealed class NullLogger : ILogger, IXVEVO.Displays.Log.ILogger
    {
        public void Clean() { }
        public void LogException(string source, Exception ex) { }
        public void LogException(Exception ex) { }
        public void WriteLog(string source, EventLevel logType, string message) { }
        public void WriteLog(EventLevel logType, string message) { }
    }
}
