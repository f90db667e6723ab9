using System;
using System.IO;
using System.Runtime.CompilerServices;

namespace IXVEVO.DisplayCenter.Tests
{
    /// <summary>
    /// The local application data that the parts save to (reminders, saved settings) is a folder of
    /// the test run's own.
    /// </summary>
    internal static class TestDataHome
    {
        [ModuleInitializer]
        internal static void UseTemporaryDataHome()
        {
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(Path.GetTempPath(), "ixvevo-tests-" + Environment.ProcessId));
        }
    }
}
