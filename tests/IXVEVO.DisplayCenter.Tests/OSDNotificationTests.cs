/*
 * Drives OSDNotificationHelper through a fake display handler to check which serial starts the
 * sync, how callbacks are added and removed for each function, and whether registering from
 * another thread loses a callback. Change raises the handler's event for one function, while
 * OsdUpdateTrigger is called on the helper directly. Every callback counts into the calls field
 * through Count.
 */
using IXVEVO.DisplayCenter.Common.Enums;
using IXVEVO.DisplayCenter.SDKBridge.Interfaces;
using IXVEVO.DisplayCenter.SDKBridge.Models;
using IXVEVO.DisplayCenter.UI.Helpers;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xunit;

namespace IXVEVO.DisplayCenter.Tests
{
    public class OSDNotificationTests
    {
        /// <summary>
        /// Each test instance gets a new handler and helper for serial "A", so counts never carry
        /// over between tests.
        /// </summary>
        private readonly SyncHandler displayHandler = new SyncHandler();
        private readonly OSDNotificationHelper helper;
        private int calls;

        public OSDNotificationTests()
        {
            helper = new OSDNotificationHelper(displayHandler, new MonitorDetail { SerialNum = "A" }, new NullLogger());
        }

        [Fact]
        public async Task EachMonitor_StartsItsOwnSync()
        {
            var otherHandler = new SyncHandler();
            var otherHelper = new OSDNotificationHelper(otherHandler, new MonitorDetail { SerialNum = "B" }, new NullLogger());

            await helper.RegisterOSDNotification(VcpFunction.LUMINANCE, Count);
            // Registration may start the sync later, so the wait is bounded at ten seconds instead
            // of checking right away.
            Assert.Equal("A", await displayHandler.Started.Task.WaitAsync(TimeSpan.FromSeconds(10)));
            await otherHelper.RegisterOSDNotification(VcpFunction.LUMINANCE, Count);
            Assert.Equal("B", await otherHandler.Started.Task.WaitAsync(TimeSpan.FromSeconds(10)));
        }

        [Fact]
        public async Task Function_IsUpdatedUntilItsLastCallbackIsUnregistered()
        {
            OSDNotificationHelper.OSDNotificationHandler other = function => { };
            await helper.RegisterOSDNotification(VcpFunction.LUMINANCE, Count);
            await helper.RegisterOSDNotification(VcpFunction.LUMINANCE, other);

            await helper.UnregisterOSDNotification(VcpFunction.LUMINANCE, other);
            helper.OsdUpdateTrigger();
            // After "other" is removed, Count is still registered, so the trigger runs it once.
            Assert.Equal(1, calls);

            await helper.UnregisterOSDNotification(VcpFunction.LUMINANCE, Count);
            helper.OsdUpdateTrigger();
            // Once the last callback for LUMINANCE is gone, the trigger runs nothing for it and
            // the count stays at 1.
            Assert.Equal(1, calls);
        }

        [Fact]
        public async Task RegisteringFromAnotherThread_DuringAChangeOrAnUpdate_LosesNoCallback()
        {
            var pending = new Queue<VcpFunction>(new[] { VcpFunction.LUMINANCE, VcpFunction.SetVideoLevel });
            // This callback blocks until a registration started on another thread finishes, so the
            // test hangs or fails unless registration can complete while callbacks run. It
            // dequeues LUMINANCE during the change and SetVideoLevel during the update.
            await helper.RegisterOSDNotification(VcpFunction.LUMINANCE, function =>
                Assert.True(Task.Run(() => helper.RegisterOSDNotification(pending.Dequeue(), changed => { })).Wait(TimeSpan.FromSeconds(10))));
            await helper.RegisterOSDNotification(VcpFunction.LUMINANCE, Count);
            await helper.RegisterOSDNotification(VcpFunction.HOT_PLUG_DETECTION, Count);

            displayHandler.Change(VcpFunction.LUMINANCE);
            // The change for LUMINANCE runs the blocking callback and Count, which brings the
            // count to 1.
            Assert.Equal(1, calls);

            helper.OsdUpdateTrigger();
            // The trigger runs Count for both LUMINANCE and HOT_PLUG_DETECTION: 1 + 2 = 3.
            Assert.Equal(3, calls);
        }

        private void Count(VcpFunction function) => calls++;

        private sealed class SyncHandler : IDisplayHandler
        {
            /// <summary>
            /// RunContinuationsAsynchronously keeps the awaiting test code from running inline
            /// inside StartOSDAutoSync.
            /// </summary>
            public readonly TaskCompletionSource<string> Started = new TaskCompletionSource<string>(TaskCreationOptions.RunContinuationsAsynchronously);

            public event Action<List<VcpFunction>> OSDValueChanged;

            public void Change(VcpFunction function) => OSDValueChanged(new List<VcpFunction> { function });

            /// <summary>
            /// TrySetResult keeps only the first serial; later starts are ignored.
            /// </summary>
            public void StartOSDAutoSync(string serialNumber, List<VcpFunction> vCPFunctions) => Started.TrySetResult(serialNumber);

            public void StopOSDAutoSync() { }
        }
    }
}
