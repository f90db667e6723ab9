/*
 * Coordinates zone layouts for external monitors. It saves the chosen standard or custom layout
 * per monitor serial number in the current user's registry, shows a timed preview of a layout, and
 * keeps one overlay window per monitor for drag-and-drop snapping. Window hooks report drag start,
 * move, drop and cancel, and every move event picks the overlay and zone under the cursor and
 * remembers that zone's rectangle and identifier in shared fields. A drop or cancel moves the
 * dragged window into the remembered rectangle, scaled by DPI, and hides the overlays for reuse.
 * Saved applications are restored by first enumerating desktop windows with
 * GetDesktopWindowHandlesAndTitles and then calling MoveAppToPartition for each title.
 */
using IXVEVO.DesktopPartition.Controls;
using IXVEVO.DesktopPartition.Helper;
using IXVEVO.DesktopPartition.Interfaces;
using IXVEVO.DesktopPartition.Interop;
using IXVEVO.DesktopPartition.Interop.NativeMethod;
using IXVEVO.DesktopPartition.Interop.Structures;
using IXVEVO.DesktopPartition.Model;
using IXVEVO.ExternalControl.Log;
using IXVEVO.ExternalDisplayControl.DesktopPartition;
using IXVEVO.ExternalDisplayControl.DesktopPartition.Interfaces;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Diagnostics.Tracing;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Security;
using System.Text;
using System.Threading;
using System.Timers;
using System.Windows;
using Rect = System.Windows.Rect;
using Structures = IXVEVO.DesktopPartition.Interop.Structures;

namespace IXVEVO.DesktopPartition
{
    /// <summary>
    /// Implements IDesktopPartitionHandler. Overlay and preview windows are mostly created, hidden
    /// and closed through Application.Current's dispatcher, and where the null-conditional is used
    /// those steps do nothing without a running application.
    /// </summary>
    public class DesktopPartitionHandler : IDesktopPartitionHandler
    {
        #region local variables
        /// <summary>
        /// Registry access for the shift-key flag and the saved layouts, and the source of the
        /// ShiftKeyEnabled notification.
        /// </summary>
        private readonly RegistryWatcher _registryWatcher = new RegistryWatcher();
        private readonly ILogger _logger;
        /// <summary>
        /// Built-in layout table, looked up by a 1-based layout id through
        /// GetStandardDesktopPartition, so id 1 is the first inner list and id 35 the last. Each
        /// inner list holds the zones of one layout. In every entry the seventh constructor
        /// argument repeats that 1-based position and the eighth counts the zones from 1. The inner
        /// lists are handed out as they are, so code that changes a returned list changes this
        /// table.
        /// </summary>
        private readonly List<List<IPartition>> _partitions = new List<List<IPartition>>()
        { // horizontal X vertical
            //2
            new List<IPartition>
            {
                new Partition(0,0,0,1,1,1,1,1),
            },
            new List<IPartition>
            {
                new Partition(0,0,0,1,1,1,2,1),
                new Partition(1,0,1,1,1,1,2,2),
            },
            new List<IPartition>
            {
                new Partition(0,0,0,1,2,1,3,1),
                new Partition(1,0,2,1,1,1,3,2),
            },
            new List<IPartition>
            {
                new Partition(0,0,0,1,1,1,4,1),
                new Partition(1,0,1,1,2,1,4,2),
            },
            new List<IPartition>
            {
                new Partition(0,0,0,1,1,1,5,1),
                new Partition(1,1,0,1,1,1,5,2),
            },
            new List<IPartition>
            {
                new Partition(0,0,0,2,1,1,6,1),
                new Partition(1,2,0,1,1,1,6,2),
            },
            new List<IPartition>
            {
                new Partition(0,0,0,1,1,1,7,1),
                new Partition(1,1,0,2,1,1,7,2),
            },
            // 3
            new List<IPartition>
            {
                new Partition(0,0,0,2,1,1,8,1),
                new Partition(1,0,1,1,1,1,8,2),
                new Partition(2,1,1,1,1,1,8,3),
            },
            new List<IPartition>
            {
                new Partition(0,0,0,1,2,1,9,1),
                new Partition(1,1,0,1,1,1,9,2),
                new Partition(2,1,1,1,1,1,9,3),
            },
            new List<IPartition>
            {
                new Partition(0,1,0,1,2,1,10,1),
                new Partition(1,0,0,1,1,1,10,2),
                new Partition(2,0,1,1,1,1,10,3),
            },
            new List<IPartition>
            {
                new Partition(0,0,0,3,2,1,11,1),
                new Partition(1,0,2,2,1,1,11,2),
                new Partition(2,2,2,1,1,1,11,3),
            },
            new List<IPartition>
            {
                new Partition(0,0,0,3,2,1,12,1),
                new Partition(1,0,2,1,1,1,12,2),
                new Partition(2,1,2,2,1,1,12,3),
            },
            new List<IPartition>
            {
                new Partition(0,0,0,1,1,1,13,1),
                new Partition(1,0,1,3,2,1,13,2),
                new Partition(2,1,0,2,1,1,13,3),
            },
            new List<IPartition>
            {
                new Partition(0,0,0,2,3,1,14,1),
                new Partition(1,2,0,1,2,1,14,2),
                new Partition(2,2,2,1,1,1,14,3),
            },
            new List<IPartition>
            {
                new Partition(0,0,0,2,3,1,15,1),
                new Partition(1,2,0,1,1,1,15,2),
                new Partition(2,2,1,1,2,1,15,3),
            },
            new List<IPartition>
            {
                new Partition(0,0,0,1,2,1,16,1),
                new Partition(1,0,2,1,1,1,16,2),
                new Partition(2,1,0,2,3,1,16,3),
            },
            new List<IPartition>
            {
                new Partition(0,0,0,1,1,1,17,1),
                new Partition(1,0,1,1,1,1,17,2),
                new Partition(2,0,2,1,1,1,17,3),
            },
            new List<IPartition>
            {
                new Partition(0,0,0,1,1,1,18,1),
                new Partition(1,1,0,1,1,1,18,2),
                new Partition(2,2,0,1,1,1,18,3),
            },
            new List<IPartition>
            {
                new Partition(0,0,0,1,1,1,19,1),
                new Partition(1,0,1,1,1,1,19,2),
                new Partition(2,1,0,1,1,1,19,3),
                new Partition(3,1,1,1,1,1,19,4),
            },
            // 4
             new List<IPartition>
            {
                new Partition(0,0,0,2,1,1,20,1),
                new Partition(1,0,1,2,2,1,20,2),
                new Partition(2,2,0,1,1,1,20,3),
                new Partition(3,2,1,1,2,1,20,4),
            },
            new List<IPartition>
            {
                new Partition(0,0,0,1,2,1,21,1),
                new Partition(1,0,2,1,1,1,21,2),
                new Partition(2,1,0,2,2,1,21,3),
                new Partition(3,1,2,2,1,1,21,4),
            },
            new List<IPartition>
            {
                new Partition(0,0,0,3,2,1,22,1),
                new Partition(1,0,2,1,1,1,22,2),
                new Partition(2,1,2,1,1,1,22,3),
                new Partition(3,2,2,1,1,1,22,4),
            },
            new List<IPartition>
            {
                new Partition(0,0,0,2,3,1,23,1),
                new Partition(1,2,0,1,1,1,23,2),
                new Partition(2,2,1,1,1,1,23,3),
                new Partition(3,2,2,1,1,1,23,4),
            },
            new List<IPartition>
            {
                new Partition(0,0,0,2,2,1,24,1),
                new Partition(1,0,2,3,1,1,24,2),
                new Partition(2,2,0,1,1,1,24,3),
                new Partition(3,2,1,1,1,1,24,4),
            },
            new List<IPartition>
            {
                new Partition(0,0,0,3,1,1,25,1),
                new Partition(1,0,1,2,2,1,25,2),
                new Partition(2,2,1,1,1,1,25,3),
                new Partition(3,2,2,1,1,1,25,4),
            },
            new List<IPartition>
            {
                new Partition(0,0,0,3,1,1,26,1),
                new Partition(1,0,1,1,1,1,26,2),
                new Partition(2,0,2,1,1,1,26,3),
                new Partition(3,1,1,2,2,1,26,4),
            },
            // 5
             new List<IPartition>
            {
                new Partition(0,0,0,2,2,1,27,1),
                new Partition(1,0,2,2,1,1,27,2),
                new Partition(2,2,0,1,1,1,27,3),
                new Partition(3,2,1,1,1,1,27,4),
                new Partition(4,2,2,1,1,1,27,5),
            },
            new List<IPartition>
            {
                new Partition(0,0,0,2,1,1,28,1),
                new Partition(1,0,1,2,2,1,28,2),
                new Partition(2,2,0,1,1,1,28,3),
                new Partition(3,2,1,1,1,1,28,4),
                new Partition(4,2,2,1,1,1,28,5),
            },
            new List<IPartition>
            {
                new Partition(0,0,0,1,1,1,29,1),
                new Partition(1,0,1,1,1,1,29,2),
                new Partition(2,0,2,1,1,1,29,3),
                new Partition(3,1,0,2,1,1,29,4),
                new Partition(4,1,1,2,2,1,29,5),
            },
            new List<IPartition>
            {
                new Partition(0,0,0,2,2,1,30,1),
                new Partition(1,0,2,1,1,1,30,2),
                new Partition(2,1,2,1,1,1,30,3),
                new Partition(3,2,0,1,2,1,30,4),
                new Partition(4,2,2,1,1,1,30,5),
            },
            new List<IPartition>
            {
                new Partition(0,0,0,1,2,1,31,1),
                new Partition(1,0,2,1,1,1,31,2),
                new Partition(2,1,0,2,2,1,31,3),
                new Partition(3,1,2,1,1,1,31,4),
                new Partition(4,2,2,1,1,1,31,5),
            },
            // 6
             new List<IPartition>
            {
                new Partition(0,0,0,2,2,1,32,1),
                new Partition(1,0,2,1,1,1,32,2),
                new Partition(2,1,2,1,1,1,32,3),
                new Partition(3,2,0,1,1,1,32,4),
                new Partition(4,2,1,1,1,1,32,5),
                new Partition(5,2,2,1,1,1,32,6),
            },
            new List<IPartition>
            {
                new Partition(0,0,0,1,1,1,33,1),
                new Partition(1,0,1,2,2,1,33,2),
                new Partition(2,1,0,1,1,1,33,3),
                new Partition(3,2,0,1,1,1,33,4),
                new Partition(4,2,1,1,1,1,33,5),
                new Partition(5,2,2,1,1,1,33,6),
            },
            new List<IPartition>
            {
                new Partition(0,0,0,1,1,1,34,1),
                new Partition(1,0,1,1,1,1,34,2),
                new Partition(2,0,2,1,1,1,34,3),
                new Partition(3,1,0,1,1,1,34,4),
                new Partition(4,1,1,2,2,1,34,5),
                new Partition(5,2,0,1,1,1,34,6),
            },
            // 7
            new List<IPartition>
            {
                new Partition(0,0,0,1,1,1,35,1),
                new Partition(1,0,1,1,1,1,35,2),
                new Partition(2,0,2,1,1,1,35,3),
                new Partition(3,1,0,1,1,1,35,4),
                new Partition(4,1,1,1,1,1,35,5),
                new Partition(5,1,2,1,1,1,35,6),
                new Partition(6,2,0,1,1,1,35,7),
                new Partition(7,2,1,1,1,1,35,8),
                new Partition(8,2,2,1,1,1,35,9),
            }
        };

        /// <summary>
        /// Per-monitor preview windows opened by SetCommonPartition, keyed by serial number. Each
        /// one is closed by its own timer or replaced when the same monitor is previewed again.
        /// </summary>
        private readonly Dictionary<string, PartitionWindow> _partitionCommonList = new Dictionary<string, PartitionWindow>();
        /// <summary>
        /// Timer that closes the single preview after three seconds. StartTimer replaces it on each
        /// start, and HideParttionPreview disposes it.
        /// </summary>
        private System.Timers.Timer _timer;
        private readonly EventHooks _eventHooks;
        /// <summary>
        /// True while the single preview window from PartitionPreview is showing.
        /// HideParttionPreview clears it only when it closes a visible preview.
        /// </summary>
        private bool _previewCompleted;
        /// <summary>
        /// The last previewed monitor and layout ids. SetPartition and SetCustomPartition compare
        /// against them so they do not rebuild a preview that is already on screen.
        /// </summary>
        private string _currentSerialNumber;
        private int _currentPartitionID;
        private ulong _currentcustomPartitionID;
        private bool _isLightTheme = false;
        /// <summary>
        /// The single preview window, shared by PartitionPreview and ShowMonitorPreview.
        /// </summary>
        private PartitionWindow _partitionWindow;
        /// <summary>
        /// The zone rectangle under the cursor at the last drag event, or Rect.Empty when there was
        /// none. A drop or cancel reads it to decide whether the window is moved.
        /// </summary>
        private Rect _partitionRect;
        /// <summary>
        /// Identifier of that zone: "{control ID}_{index}" for custom layouts and
        /// "{CategoryID}.{TileID}.{PartitionID}" for standard ones. It is not cleared when the
        /// cursor leaves all zones, so it can still hold an earlier zone's id.
        /// </summary>
        private string _partitionUniqueId;
        /// <summary>
        /// Snapshot of desktop windows filled by GetDesktopWindowHandlesAndTitles. It stays null
        /// until that method runs.
        /// </summary>
        private List<PartitionRestoreModel> _partitionRestoreModels;

        //WinAPI Constants
        private const UInt32 WM_SHOWWINDOW = 0x0018;
        private const int SW_PARENTOPENING = 3;
        private const int SW_RESTORE = 9;
        private const int SWP_SHOWWINDOW = 0x0040; 

        #endregion local variables

        #region public variables
        /// <summary>
        /// Overlay windows, one for each AddPartitionWindows call that found a saved layout. Drags
        /// show and hide them, and RemovePartitionWindows closes and clears them when onlyHide is
        /// false.
        /// </summary>
        public List<PartitionWindow> PartitionWindows { get; set; }

        /// <summary>
        /// Write-only. It stores the DPI in the shared PartitionHelper instance, which the static
        /// GetScaledRect reads when a drop moves a window, and also passes it to DisplayUtil.
        /// </summary>
        public int CurrentDPI
        {
            set
            {
                PartitionHelper.Instance.CurrentDpi = value;
                DisplayUtil.SetDPIofPrimaryMonitor(value);
            }
        }
        #endregion public variables

        #region constructor/destructor
        /// <summary>
        /// The logger is also assigned to the PartitionHelper singleton. With several handlers, the
        /// helper uses the logger of the one constructed last.
        /// </summary>
        public DesktopPartitionHandler(ILogger logger)
        {
            _logger = logger;
            _eventHooks = new EventHooks(logger);
            PartitionHelper.Instance.Logger = _logger;
            PartitionWindows = new List<PartitionWindow>();
        }
        #endregion constructor/destructor

        #region interface implementation
        public event EventHooks.DragDropEventDelegate OnWindowDropped;

        /// <summary>
        /// Must run before any drag is noticed, because it installs the window event hook and wires
        /// the four drag callbacks. Exceptions are logged and not rethrown, so the caller gets no
        /// signal that setup failed.
        /// </summary>
        public void InitializeDesktopPartitionSettings()
        {
            try
            {
                // The handler is attached before SetShiftKeyStatus runs, so any ShiftKeyEnabled
                // notification raised during that call already reaches
                // RegistryShiftKeyEnableChanged. The stored flag is read and written back so the
                // hooks start with the saved setting.
                _registryWatcher.ShiftKeyEnabled += RegistryShiftKeyEnableChanged;
                SetShiftKeyStatus(IsShiftKeyEnabled());
                _eventHooks.InstallWinEventHook();
                _eventHooks.WindowDragStart += WindowDragStart;
                _eventHooks.WindowDropped += WindowDropped;
                _eventHooks.WindowDragging += WindowDragging;
                _eventHooks.WindowDragCancelled += WindowDragCancelled;
            }
            catch (Exception ex)
            {
                _logger?.LogException(ex);
            }
        }

        public bool IsShiftKeyEnabled()
        {
            // Only the exact string "False" disables the shift key. Any other text, other casing,
            // or whatever ReadBaseKey returns for a missing value counts as enabled.
            return _registryWatcher.ReadBaseKey("PartitionShiftKey", "SOFTWARE\\IXVEVO\\ExternalDisplayControl") != "False";
        }

        public void SetShiftKeyStatus(bool onOffStatus)
        {
            // The flag is written first and the same value is then handed to
            // OnShiftKeyStatusChanged, so the stored value and the notification agree.
            _registryWatcher.WriteBaseKey("PartitionShiftKey", onOffStatus, "SOFTWARE\\IXVEVO\\ExternalDisplayControl");
            _registryWatcher.OnShiftKeyStatusChanged(onOffStatus);
        }

        /// <summary>
        /// Stores a new custom layout in the library under CustomPartitions, named by a fresh id
        /// from PartitionUtils.CreatePartitionID. It neither assigns the layout to a monitor nor
        /// shows a preview. It returns false only if building or serializing the control throws.
        /// </summary>
        public bool SetCustomPartition(string serialNumber, Rect rect, List<IPartition> partitions, double actualHeight, double actualWidth)
        {
            bool state = false;
            try
            {
                IPartitionControl selectedControl = new CustomPartitionControl(_isLightTheme);
                // The new control's existing zones are cleared before copying, so the stored
                // layout holds exactly the given zones in their given order.
                selectedControl.Partitions.Clear();
                selectedControl.Partitions.AddRange(partitions);
                (selectedControl as CustomPartitionControl).AppActualHeight = actualHeight;
                (selectedControl as CustomPartitionControl).AppActualWidth = actualWidth;
                selectedControl.ID = PartitionUtils.CreatePartitionID();
                byte[] bytes = selectedControl.Serialize();
                WriteBaseKey(selectedControl.ID.ToString(), bytes, "SOFTWARE\\IXVEVO\\ExternalDisplayControl\\CustomPartitions");
                state = true;
            }
            catch (Exception ex)
            {
                _logger?.LogException(ex);
            }
            
            return state;
        }

        /// <summary>
        /// Applies a stored custom layout to a monitor and previews it. The bytes are deserialized
        /// only to get the control's id and custom flag. When the control reports IsCustom,
        /// GetPartitionBytes saves to the monitor the bytes held in the library under that id. The
        /// ID argument only decides whether the preview has to be rebuilt.
        /// </summary>
        public bool SetCustomPartition(string serialNumber, Rect rect, byte[] partitions, ulong ID)
        {
            bool state = false;
            try
            {
                IPartitionControl selectedControl = new CustomPartitionControl(_isLightTheme);
                selectedControl.Deserialize(partitions);

                byte[] bytes = GetPartitionBytes(selectedControl, serialNumber);

                // A different monitor or layout closes any showing preview and starts a new one.
                // The same selection is previewed again only when no preview is up, so repeated
                // calls while it shows leave it and its timer alone. Example: two calls with id 5
                // within three seconds show one preview, and a third call after it closes shows it
                // again.
                if (!serialNumber.Equals(_currentSerialNumber) || (ID != _currentcustomPartitionID))
                {
                    if (_previewCompleted)
                    {
                        HideParttionPreview(null, null);
                    }

                    _currentcustomPartitionID = ID;
                    _currentSerialNumber = serialNumber;
                    PartitionPreview(bytes, rect, selectedControl, serialNumber);
                }
                else if (_previewCompleted == false)
                {
                    PartitionPreview(bytes, rect, selectedControl, serialNumber);
                }

                state = true;
            }
            catch (Exception ex)
            {
                _logger?.LogException(ex);
            }

            return state;
        }

        /// <summary>
        /// Same flow as the custom overload, but for a built-in layout. The layout is looked up by
        /// its 1-based id, saved to the monitor's registry key on every call, and previewed unless
        /// that exact preview is already showing.
        /// </summary>
        public void SetPartition(string serialNumber, int partitionId, Rect rect)
        {
            IPartitionControl selectedControl = new PartitionControl(_isLightTheme)
            {
                ID = (ulong)partitionId,
                Partitions = GetStandardDesktopPartition(partitionId),
            };

            byte[] bytes = GetPartitionBytes(selectedControl, serialNumber);

            // _currentPartitionID is -1 after a preview closes, so after that any id takes this
            // first branch.
            if (!serialNumber.Equals(_currentSerialNumber) || (partitionId != _currentPartitionID))
            {
                if (_previewCompleted)
                {
                    HideParttionPreview(null, null);
                }

                _currentPartitionID = partitionId;
                _currentSerialNumber = serialNumber;
                PartitionPreview(bytes, rect, selectedControl, serialNumber);
            }
            else if (_previewCompleted == false)
            {
                PartitionPreview(bytes, rect, selectedControl, serialNumber);
            }
        }

        /// <summary>
        /// Saves a built-in layout to the monitor and opens an independent per-monitor preview.
        /// Several monitors can therefore show previews at once without touching the single-preview
        /// fields.
        /// </summary>
        public void SetCommonPartition(string serialNumber, int partitionId, Rect rect)
        {
            IPartitionControl selectedControl = new PartitionControl(_isLightTheme)
            {
                ID = (ulong)partitionId,
                Partitions = GetStandardDesktopPartition(partitionId),
            };

            byte[] bytes = GetPartitionBytes(selectedControl, serialNumber);

            // Layout 1, the table's single-zone entry, is saved by the call above but gets no
            // preview.
            if (partitionId > 1)
            {
                PartitionPreviewCommon(bytes, rect, selectedControl, serialNumber);
            }
        }

        /// <summary>
        /// Returns an empty new list when the id is larger than the table, and otherwise the stored
        /// list itself rather than a copy. Example: id 35 returns the last layout, which has nine
        /// zones, and id 36 returns an empty list.
        /// </summary>
        internal List<IPartition> GetStandardDesktopPartition(int partitionId)
        {
            List<IPartition> partitions = new List<IPartition>();

            if (_partitions.Count >= partitionId)
            {
                partitions = _partitions[partitionId - 1];
            }

            return partitions;
        }

        /// <summary>
        /// Creates the drag overlay for one monitor from its saved layout bytes, on the UI thread.
        /// The window is made topmost but not shown, because ShowHidePartitionWindow shows it
        /// during a drag. When GetPartition returns null bytes, no window is added.
        /// </summary>
        public void AddPartitionWindows(Rect rect, string serialNumber)
        {
            Application.Current?.Dispatcher.Invoke(() =>
            {
                bool custom;
                byte[] controlbytes = _registryWatcher.GetPartition(serialNumber, out custom);

                if (controlbytes != null)
                {
                    Random rnd = new Random();
                    // Next(1, 1000) yields a number from 1 to 999. Ids are not checked for
                    // uniqueness across windows.
                    int id = rnd.Next(1, 1000);
                    PartitionWindow partitionWindow = new PartitionWindow(rect, controlbytes, custom, serialNumber, id, _logger, _isLightTheme) { Topmost = true };
                    PartitionWindows.Add(partitionWindow);
                }
            });
        }

        /// <summary>
        /// Updates only the first overlay in PartitionWindows, whatever monitor serialNumber names.
        /// The serial number only decides whether a layout exists and whether it is custom.
        /// </summary>
        public void SetPartitionRect(Rect rect, string serialNumber)
        {
            Application.Current?.Dispatcher.Invoke(() =>
            {
                bool custom;
                byte[] controlbytes = _registryWatcher.GetPartition(serialNumber, out custom);
                if (controlbytes != null && PartitionWindows.Count != 0)
                {
                    PartitionWindows[0].SetPartitionRect(rect, custom);
                }
            });
        }

        /// <summary>
        /// Hides every overlay. With onlyHide false it also closes them and empties the list, after
        /// which AddPartitionWindows must run again before drags show anything. Each window is
        /// hidden in its own dispatcher call, and all the hides finish before any close starts.
        /// </summary>
        public void RemovePartitionWindows(bool onlyHide = false)
        {
            try
            {
                if (PartitionWindows.Count == 0)
                {
                    return;
                }

                foreach (PartitionWindow pWin in PartitionWindows)
                {
                    Application.Current?.Dispatcher?.Invoke(() =>
                    {
                        pWin.Hide();
                    });
                }

                if (!onlyHide)
                {
                    foreach (PartitionWindow pWin in PartitionWindows)
                    {
                        Application.Current?.Dispatcher?.Invoke(() =>
                        {
                            pWin.Close();
                        });
                    }

                    Application.Current?.Dispatcher?.Invoke(() =>
                    {
                        PartitionWindows.Clear();
                    });
                    _logger.WriteLog(EventLevel.Informational, "Partition window cleared");
                }
            }
            catch (Exception ex)
            {
                _logger?.LogException(ex);
            }
        }

        /// <summary>
        /// The drop path that also reports its result to the caller. On .NET Framework the
        /// attribute pair lets the catch block see corrupted-state exceptions, such as access
        /// violations from the native calls. It returns null when no overlays exist, an empty model
        /// when no zone was under the cursor or the window has no title, and the zone's unscaled
        /// rectangle otherwise.
        /// </summary>
        [HandleProcessCorruptedStateExceptions, SecurityCritical]
        public PartitionRectModel RemovePartitionWindows(IntPtr hwnd, int currentDpi, out StringBuilder windowtitle, out string partitionUniqueId)
        {
            PartitionRectModel model = new PartitionRectModel();
            windowtitle = new StringBuilder(256);
            // Captured before any work, so the caller gets the last recorded zone id even when
            // null is returned.
            partitionUniqueId = _partitionUniqueId;

            try
            {
                if (PartitionWindows.Count == 0)
                {
                    return null;
                }
                // _partitionRect was set by the last drag event. Empty means the cursor was over
                // no zone, so the window stays where it was dropped.
                if (_partitionRect != Rect.Empty)
                {
                    Structures.Rect windowRect = new Structures.Rect();
                    WinApi.DwmGetWindowAttribute(hwnd, DwmWindowAttribute.ExtendedFrameBounds, out windowRect, Marshal.SizeOf(windowRect));
                    // The zone is scaled with the passed DPI. MoveWindow takes a position plus a
                    // width and height, so the scaled edges are turned into sizes by subtracting
                    // left from right and top from bottom.
                    Structures.Rect scaledRect = DisplayUtil.GetScaledRect(currentDpi, (int)_partitionRect.Left, (int)_partitionRect.Right, (int)_partitionRect.Top, (int)_partitionRect.Bottom);
                    WinApi.MoveWindow(hwnd, scaledRect.left, scaledRect.top, scaledRect.right - scaledRect.left, scaledRect.bottom - scaledRect.top, true);
                    // The model is filled only for windows that have a title. It keeps the
                    // unscaled zone edges, which is what MoveAppToPartition later scales again as
                    // its rect argument.
                    if (WinApi.GetWindowText(hwnd, windowtitle, windowtitle.Capacity) > 0)
                    {
                        model = new PartitionRectModel()
                        {
                            Left = _partitionRect.Left,
                            Right = _partitionRect.Right,
                            Top = _partitionRect.Top,
                            Bottom = _partitionRect.Bottom
                        };
                    }
                }
                // Overlays are hidden, not closed, so the next drag can show them again.
                RemovePartitionWindows(PartitionWindows, true);
            }
            catch (Exception ex)
            {
                _logger?.LogException(ex);
            }

            return model;
        }

        /// <summary>
        /// Returns the serial number of the first overlay whose rectangle contains the point, or an
        /// empty string when none does. Overlapping overlays resolve to the one added first.
        /// </summary>
        public string CheckandGetMonitorSerialNo(int x, int y)
        {
            string serialNumber = string.Empty;
            foreach (PartitionWindow ptnWindow in PartitionWindows)
            {
                if (ptnWindow.Rect.Contains(x, y))
                {
                    serialNumber = ptnWindow.SerialNum;
                    break;
                }
            }

            return serialNumber;
        }

        /// <summary>
        /// Same hide-then-close sequence as the public overload, but on whatever list is passed in
        /// and without null checks on the application or its dispatcher.
        /// </summary>
        internal void RemovePartitionWindows(List<PartitionWindow> partitionWindows, bool onlyHide = false)
        {
            try
            {
                if (partitionWindows.Count == 0)
                {
                    return;
                }

                foreach (PartitionWindow pWin in partitionWindows)
                {
                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        pWin.Hide();
                    });
                }

                if (!onlyHide)
                {
                    foreach (PartitionWindow pWin in partitionWindows)
                    {
                        Application.Current.Dispatcher.Invoke(() =>
                        {
                            pWin.Close();
                        });
                    }

                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        partitionWindows.Clear();
                    });
                }
            }
            catch (Exception ex)
            {
                _logger?.LogException(ex);
            }
        }

        /// <summary>
        /// Callback for EnumDesktopWindows. Returning true keeps the enumeration going over every
        /// window. It records visible windows that have a non-empty title, plus the window with the
        /// fixed title in the condition even when that window is hidden. Titles and class names are
        /// cut to fit the 1024-character buffers.
        /// </summary>
        private bool FilterDeskTopWindowsCallback(IntPtr hWnd, int lParam)
        {
            StringBuilder AppWindowTitle = new StringBuilder(1024);
            StringBuilder ClassName = new StringBuilder(1024);
            WinApi.GetWindowText(hWnd, AppWindowTitle, AppWindowTitle.Capacity);
            WinApi.GetClassName(hWnd, ClassName, ClassName.Capacity);
            string appName = AppWindowTitle.ToString();
            string className = ClassName.ToString();

            /*We will be checking some window tiltes like Mail when the window class is ApplicationFrameWindow
             *(this windows class is used for all the basic UWP apps & also this class is used for minimized UWP apps)
             * The other logic we added to check IsWindowVisible to identify whether the window is minimized or not
             * because all the mionimized windows has the same window class, so the window title is used to
             * bring the window back. Window title won't be null for a minimized window
            */
            if ((WinApi.IsWindowVisible(hWnd) && !string.IsNullOrEmpty(appName)) || appName == "IXVEVO Display Center")
            {
                // Entries are kept in enumeration order. MoveAppToPartition depends on this when
                // several windows share a title, because List.Find returns the first match.
                _partitionRestoreModels.Add(new PartitionRestoreModel
                {
                    Handle = hWnd,
                    AppName = appName,
                    WindowClass = className
                });
            }

            return true;
        }

        /// <summary>
        /// Must run before MoveAppToPartition. Each call replaces the previous snapshot, so windows
        /// opened later are not found until it runs again.
        /// </summary>
        public void GetDesktopWindowHandlesAndTitles()
        {
            _partitionRestoreModels = new List<PartitionRestoreModel>();
            WinApi.EnumDesktopWindows(IntPtr.Zero, FilterDeskTopWindowsCallback, IntPtr.Zero);
        }

        /// <summary>
        /// Moves one saved application into its zone, looking it up by window title in the
        /// snapshot. When several windows share the title, only one of class ApplicationFrameWindow
        /// qualifies, and if none does the app counts as not found. It returns true when MoveWindow
        /// succeeds, whatever the later calls do. Without a prior snapshot the list is null, the
        /// lookup throws, and the exception is logged and false returned.
        /// </summary>
        [HandleProcessCorruptedStateExceptions, SecurityCritical]
        public bool MoveAppToPartition(string appName, PartitionRectModel rect, int currentDpi)
        {
            _logger.WriteLog(EventLevel.Informational, "Inside MoveAppToPartition to move all saved apps");
            bool state = false;

            try
            {
                _logger.WriteLog(EventLevel.Informational, "Finding app :" + appName);
                PartitionRestoreModel appWinModel = null;
                // Example: of two windows titled "Mail", the one of class ApplicationFrameWindow
                // is picked. A title held by only one window is taken whatever its class.
                appWinModel = _partitionRestoreModels.Count(x => x.AppName == appName) > 1 ? _partitionRestoreModels.Find(x => x.WindowClass == "ApplicationFrameWindow" && x.AppName == appName) : _partitionRestoreModels.Find(x => x.AppName == appName);

                if (appWinModel != null)
                {
                    IntPtr _currentHandle = appWinModel.Handle;

                    Structures.Rect windowRect;
                    WinApi.GetWindowRect(_currentHandle, out windowRect);
                    
                    var oleResult = new Structures.Rect();
                    WinApi.DwmGetWindowAttribute(_currentHandle, DwmWindowAttribute.ExtendedFrameBounds, out oleResult, Marshal.SizeOf(oleResult));

                    // rect holds unscaled edges, as RemovePartitionWindows returns them.
                    // DisplayUtil.GetScaledRect converts them with currentDpi before they are
                    // turned into a position plus width and height.
                    Structures.Rect scaledRect = DisplayUtil.GetScaledRect(
                        currentDpi,
                        (int)rect.Left,
                        (int)rect.Right,
                        (int)rect.Top,
                        (int)rect.Bottom);
                    _logger.WriteLog(EventLevel.Informational, $"Scaled rect = LEFT : {scaledRect.left} RIGHT :{scaledRect.right} TOP :{scaledRect.top} BOTTOM :{scaledRect.bottom}");

                    if (WinApi.MoveWindow(_currentHandle, scaledRect.left, scaledRect.top, scaledRect.right - scaledRect.left, scaledRect.bottom - scaledRect.top, true))
                    {
                        Thread.Sleep(100);
                        _logger.WriteLog(EventLevel.Informational, "Move window success, Calling ShowWindow for restoring");
                        // After the first move, the window is told it is being shown and is then
                        // restored. SW_RESTORE brings a minimized or maximized window back to its
                        // normal size and position, which can differ from the zone, so
                        // SetWindowPos applies the zone again afterwards. Passing 0 as the
                        // insert-after handle puts the window at the top of the z-order. Each 100
                        // ms sleep blocks the calling thread, about 300 ms per restored app.
                        WinApi.SendMessage(_currentHandle, WM_SHOWWINDOW, IntPtr.Zero, (IntPtr)SW_PARENTOPENING);
                        WinApi.ShowWindow(_currentHandle, SW_RESTORE);
                        Thread.Sleep(100);
                        WinApi.SetWindowPos(_currentHandle, 0, scaledRect.left, scaledRect.top, scaledRect.right - scaledRect.left, scaledRect.bottom - scaledRect.top, SWP_SHOWWINDOW);
                        Thread.Sleep(100);
                        state = true;
                    }
                    else
                    {
                        _logger.WriteLog(EventLevel.Warning, "Move Window failed :" + appName);
                    }
                }
                else
                {
                    _logger.WriteLog(EventLevel.Warning, "Unable to find :" + appName);
                }
            }
            catch (Exception ex)
            {
                _logger.LogException(ex);
            }

            return state;
        }

        /// <summary>
        /// Returns the built-in table itself, so a caller's changes alter the layouts that every
        /// later lookup sees.
        /// </summary>
        public List<List<IPartition>> GetSupportedStandardDesktopPartitions()
        {
            return _partitions;
        }

        /// <summary>
        /// Reads the monitor's saved layout and deserializes it with the control type that matches
        /// the stored custom flag, returning only the zones.
        /// </summary>
        public List<IPartition> GetPartition(string serialNumber, out bool custom)
        {
            byte[] bytes = _registryWatcher.GetPartition(serialNumber, out custom);

            IPartitionControl control = new PartitionControl(_isLightTheme);
            if (custom)
            {
                control = new CustomPartitionControl(_isLightTheme);
            }
            control.Deserialize(bytes);

            return control.Partitions;
        }
        /// <summary>
        /// Same as the two-argument overload, but it also returns the id carried in the stored
        /// bytes.
        /// </summary>
        public List<IPartition> GetPartition(string serialNumber, out bool custom,out ulong ID)
        {
            byte[] bytes = _registryWatcher.GetPartition(serialNumber, out custom);

            IPartitionControl control = new PartitionControl(_isLightTheme);
            if (custom)
            {
                control = new CustomPartitionControl(_isLightTheme);
            }
            control.Deserialize(bytes);
            ID = control.ID;
            return control.Partitions;
        }

        /// <summary>
        /// Writes one value under HKEY_CURRENT_USER\regPath, opening the key for writing or
        /// creating it. The value name is upper-cased, which leaves the numeric ids used here
        /// unchanged. Any failure returns false instead of throwing.
        /// </summary>
        private bool WriteBaseKey(string keyName, object value, string regPath)
        {
            try
            {
                using (RegistryKey masterKey = Registry.CurrentUser)
                {
                    RegistryKey appKey = masterKey.OpenSubKey(regPath ?? string.Empty, true) ?? masterKey.CreateSubKey(regPath ?? string.Empty, true);
                    using (RegistryKey setKey = appKey)
                    {
                        setKey.SetValue(keyName.ToUpper(), value);
                    }
                }

                return true;
            }
            catch
            {
                return false;
            }
        }
        #endregion interface implementation

        #region private methods
        /// <summary>
        /// Records a layout as the monitor's current choice under its serial-number subkey.
        /// CUSTOMPARTITION is set to 1 or 0, and PARTITIONVALUE holds the layout bytes, which are
        /// also returned. For custom layouts the bytes come from the library value named by the
        /// control id, not from serializing the control. Any failure is logged and null is
        /// returned.
        /// </summary>
        private byte[] GetPartitionBytes(IPartitionControl selectedControl, string serialNumber)
        {
            byte[] bytes = null;
            try
            {
                //GET THE REGISTRY KEY FOR SET PARTITION INFORMATION
                RegistryKey setKey = Registry.CurrentUser.OpenSubKey("SOFTWARE\\IXVEVO\\ExternalDisplayControl\\" + serialNumber, true)
                    ?? Registry.CurrentUser.CreateSubKey("SOFTWARE\\IXVEVO\\ExternalDisplayControl\\" + serialNumber, true);
                
                //SAVE THE SELECTED PARTITION INFORMATION TO REGISTRY KEY
                if (selectedControl.IsCustom)
                {
                    RegistryKey getCustompartitionKey = Registry.CurrentUser.OpenSubKey("SOFTWARE\\IXVEVO\\ExternalDisplayControl\\CustomPartitions");
                    if (getCustompartitionKey == null)
                    {
                        setKey.Close();
                    }
                    bytes = (byte[])getCustompartitionKey.GetValue(selectedControl.ID.ToString());
                    getCustompartitionKey.Close();
                    setKey.SetValue("CUSTOMPARTITION", 1);
                }
                else
                {
                    bytes = selectedControl.Serialize();
                    setKey.SetValue("CUSTOMPARTITION", 0);
                }
                setKey.SetValue("PARTITIONVALUE", bytes);
                setKey.Close();
            }
            catch (Exception ex)
            {
                _logger.LogException(ex);
            }
            return bytes;
        }

        /// <summary>
        /// Shows the single timed preview. HideParttionPreview first closes a visible earlier
        /// preview and clears _previewCompleted. The new window is shown only if that flag is then
        /// false, and a three-second timer closes it.
        /// </summary>
        private void PartitionPreview(byte[] controlBytes, Rect rect, IPartitionControl selectedControl, string serialNumber)
        {
            try
            {
                //REMOVE THE EXISTING PREVIEW IF ANY
                Random rnd = new Random();
                int id = rnd.Next(1, 1000);

                HideParttionPreview(null, null);
                _partitionWindow = new PartitionWindow(rect, controlBytes, selectedControl.IsCustom, serialNumber, id, _logger, _isLightTheme) { Tag = selectedControl.ID.ToString() };

                if (!_previewCompleted)
                {
                    _previewCompleted = true;
                    _partitionWindow?.Show();
                    _logger.WriteLog(EventLevel.Informational, "Show Partition window on creation");
                    // The thread only creates and starts the timer and then ends. The timer keeps
                    // running because _timer references it. Its Elapsed event runs on a pool
                    // thread, which is why HideParttionPreview goes through the dispatcher.
                    Thread timerThread = new Thread(StartTimer) { IsBackground = true };
                    timerThread.Start();
                }
            }
            catch (Exception ex)
            {
                _logger.LogException(ex);
            }
        }

        /// <summary>
        /// Per-monitor preview. A preview already open for the same serial number is cleared and
        /// closed before the new one is added, which keeps at most one entry per monitor and
        /// prevents Dictionary.Add from throwing on a duplicate key.
        /// </summary>
        private void PartitionPreviewCommon(byte[] controlBytes, Rect rect, IPartitionControl selectedControl, string serialNumber)
        {
            try
            {
                Random rnd = new Random();
                int id = rnd.Next(1, 1000);

                //REMOVE THE EXISTING PREVIEW IF ANY
                if (_partitionCommonList.ContainsKey(serialNumber))
                {
                    PartitionWindow existingWindow = _partitionCommonList[serialNumber];

                    Application.Current?.Dispatcher?.Invoke(() =>
                    {
                        existingWindow.PartitionControl.Clear();
                        existingWindow.Close();
                        _partitionCommonList.Remove(serialNumber);
                    });

                }

                PartitionWindow partitionWindow = new PartitionWindow(rect, controlBytes, selectedControl.IsCustom, serialNumber, id, _logger, _isLightTheme) { Tag = selectedControl.ID.ToString() };

                _partitionCommonList.Add(serialNumber, partitionWindow);

                partitionWindow.Show();
                _logger.WriteLog(EventLevel.Informational, "Show Partition window on creation");
                // Each preview gets its own timer, captured in the lambda, so closing one
                // monitor's preview does not affect another's.
                Thread timerThread = new Thread(() => StartTimerPreviewCommon(partitionWindow)) { IsBackground = true };
                timerThread.Start();
            }
            catch (Exception ex)
            {
                _logger.LogException(ex);
            }
        }

        /// <summary>
        /// Replaces _timer with a new three-second timer whose Elapsed event closes the single
        /// preview. System.Timers.Timer repeats by default, but HideParttionPreview stops and
        /// disposes it on the first tick.
        /// </summary>
        private void StartTimer()
        {
            _timer = new System.Timers.Timer();
            _timer.Interval = 3000;
            _timer.Elapsed += HideParttionPreview;
            _timer.Start();
        }

        private void StartTimerPreviewCommon(PartitionWindow partitionWindow)
        {
            System.Timers.Timer timerCommon = new System.Timers.Timer();
            timerCommon.Interval = 3000;
            timerCommon.Elapsed += (s, e) => HideParttionPreviewCommon(timerCommon, partitionWindow);
            timerCommon.Start();
        }

        /// <summary>
        /// Timer callback for one per-monitor preview. It stops the timer, drops the monitor's
        /// entry from _partitionCommonList, and then clears and closes the window on the UI thread
        /// if it is still visible.
        /// </summary>
        private void HideParttionPreviewCommon(System.Timers.Timer timerCommon, PartitionWindow sender)
        {
            try
            {
                if (timerCommon != null)
                {
                    timerCommon.Stop();
                    timerCommon = null;
                }

                _partitionCommonList.Remove(sender.SerialNum);

                Application.Current?.Dispatcher?.Invoke(() =>
                {
                    if (sender.IsVisible)
                    {
                        sender.PartitionControl.Clear();
                        sender.Close();
                    }

                });
            }
            catch (Exception ex)
            {
                _logger.LogException(ex);
            }
        }

        /// <summary>
        /// Closes the single preview. The timer calls it, and other methods call it directly with
        /// null arguments to hide a preview early. _timer is stopped and disposed first, so the
        /// repeating timer ends after this tick. The selection fields are reset only when a visible
        /// preview is closed: _currentPartitionID to -1 and _currentcustomPartitionID to 0. The
        /// next SetPartition or SetCustomPartition call then rebuilds the preview even for the same
        /// layout.
        /// </summary>
        private void HideParttionPreview(object sender, ElapsedEventArgs e)
        {
            try
            {
                if (_timer != null)
                {
                    _timer.Stop();
                    _timer.Dispose();
                    _timer = null;
                }

                Application.Current?.Dispatcher?.Invoke(() =>
                {
                    if (_partitionWindow != null && _partitionWindow.IsVisible)
                    {
                        _partitionWindow?.PartitionControl?.Clear();
                        _partitionWindow?.Close();
                        _partitionWindow = null;
                        _previewCompleted = false;
                        // resetting the last selected preview details
                        _currentcustomPartitionID = 0;
                        _currentPartitionID = -1;
                    }
                });
            }
            catch (Exception ex)
            {
                _logger.LogException(ex);
            }
        }

        /// <summary>
        /// Copies the shift-key setting into the hooks' _shiftKeyActivated field whenever
        /// RegistryWatcher raises ShiftKeyEnabled.
        /// </summary>
        private void RegistryShiftKeyEnableChanged(bool status)
        {
            _eventHooks._shiftKeyActivated = status;
        }

        /// <summary>
        /// Drag start needs no work, because the overlays appear on the first WindowDragging event.
        /// </summary>
        private void WindowDragStart(DragDropEventArgs e)
        {
        }

        private void WindowDragging(DragDropEventArgs e)
        {
            ShowHidePartitionWindow(e.Pt);
        }

        /// <summary>
        /// Runs on every drag move. It clears the remembered zone, shows the first overlay
        /// containing the cursor and hides overlays that do not contain it. It highlights the zone
        /// under the cursor, unhighlights the others, and records that zone's rectangle and id for
        /// the drop.
        /// </summary>
        private void ShowHidePartitionWindow(Structures.Point pt)
        {
            try
            {
                if (PartitionWindows.Count == 0)
                {
                    return;
                }

                bool onlyOpen = false;
                bool first = true;
                // Reset on each move, so a drop while the cursor is over no zone leaves
                // _partitionRect empty and the window is not moved.
                _partitionRect = Rect.Empty;

                foreach (PartitionWindow pWin in PartitionWindows)
                {
                    _logger.WriteLog(EventLevel.Informational, $"DeskPart ShowHidePartitionWindow ID {pWin.ID} Width = {pWin.Rect.Width}| Height = {pWin.Rect.Height} | Left ={pWin.Rect.Left} | X ={pWin.Rect.X} | Y = {pWin.Rect.Y} | Bottom = {pWin.Rect.Bottom}");
                    if (pWin.Rect.Contains(pt.x, pt.y))
                    {
                        // Only the first overlay containing the cursor is shown here. Later
                        // overlapping overlays are neither shown nor hidden.
                        if (!onlyOpen)
                        {
                            pWin.Show();
                            onlyOpen = true;
                        }

                        // Once a zone has been picked in one overlay, other overlays containing
                        // the cursor are skipped and their highlight is not updated. An overlay
                        // with no zone under the cursor does not count, so the next overlay is
                        // still searched.
                        if (!first)
                        {
                            continue;
                        }

                        int index = 0;
                        // index tracks the zone's position for SelectPartition. If zones overlap,
                        // each zone containing the cursor is highlighted, and the last one sets
                        // _partitionRect and _partitionUniqueId.
                        foreach (IPartition partition in pWin.PartitionControl.Partitions)
                        {
                            if (partition.Rect.Contains(pt.x, pt.y))
                            {
                                first = false;
                                _partitionRect = partition.Rect;
                                if (pWin.PartitionControl.IsCustom)
                                {
                                    // Example: custom layout id 123 and zone Index 2 give "123_2".
                                    // A standard zone with CategoryID 4, TileID 20 and PartitionID
                                    // 1 gives "4.20.1".
                                    _partitionUniqueId = $"{pWin.PartitionControl.ID}_{partition.Index}";
                                }
                                else
                                {
                                    _partitionUniqueId = $"{partition.CategoryID}.{partition.TileID}.{partition.PartitionID}";
                                }
                                pWin.PartitionControl.SelectPartition(index, true);
                            }
                            else
                            {
                                pWin.PartitionControl.SelectPartition(index, false);
                            }
                            index++;
                        }
                    }
                    else
                    {
                        // Overlays that do not contain the cursor are hidden even if an earlier
                        // move showed them, so only the monitor under the cursor shows zones.
                        pWin.Hide();
                    }
                }
            }
            catch (Exception ex)
            {
                _logger?.LogException(ex);
            }
        }

        /// <summary>
        /// Moves the window and hides the overlays first, then raises OnWindowDropped, so
        /// subscribers see the window already in its zone. Exceptions thrown by subscribers are
        /// caught and logged here.
        /// </summary>
        private void WindowDropped(DragDropEventArgs e)
        {
            try
            {
                RemovePartitionWindows(e.HWND);
                OnWindowDropped?.Invoke(e);
            }
            catch (Exception ex)
            {
                _logger.LogException(ex);
            }
        }

        /// <summary>
        /// Move-and-hide step used by both drop and cancel. Unlike the overload that takes a DPI
        /// argument, it scales with the shared DPI from CurrentDPI through the static
        /// GetScaledRect. It reports nothing back and hides the overlays without closing them.
        /// </summary>
        public void RemovePartitionWindows(IntPtr hwnd)
        {
            try
            {
                if (PartitionWindows.Count == 0)
                {
                    return;
                }

                if (_partitionRect != Rect.Empty)
                {
                    Structures.Rect windowRect = new Structures.Rect();
                    WinApi.DwmGetWindowAttribute(hwnd, DwmWindowAttribute.ExtendedFrameBounds, out windowRect, Marshal.SizeOf(windowRect));
                    Structures.Rect scaledRect = GetScaledRect((int)_partitionRect.Left, (int)_partitionRect.Right, (int)_partitionRect.Top, (int)_partitionRect.Bottom);
                    WinApi.MoveWindow(hwnd, scaledRect.left, scaledRect.top, scaledRect.right - scaledRect.left, scaledRect.bottom - scaledRect.top, true);
                }

                RemovePartitionWindows(true);
            }
            catch (Exception ex)
            {
                _logger?.LogException(ex);
            }
        }
        /// <summary>
        /// Scaling the rect input with the appropriate DPI
        /// </summary>
        /// <param name="left"></param>
        /// <param name="right"></param>
        /// <param name="top"></param>
        /// <param name="bottom"></param>
        /// <returns></returns>
        internal static Structures.Rect GetScaledRect(int left, int right, int top, int bottom)
        {
            int scaleDPI = PartitionHelper.Instance.CurrentDpi;

            // Multiplying before dividing keeps integer precision, and the division truncates.
            // Example at 144 DPI: left 100 gives 14400 / 96 = 150, and right 333 gives 47952 / 96
            // = 499. At 96 DPI every edge is unchanged.
            int scaledLeft = (left * scaleDPI) / 96;
            int scaledRight = (right * scaleDPI) / 96;
            int scaledTop = (top * scaleDPI) / 96;
            int scaledBottom = (bottom * scaleDPI) / 96;

            return new Structures.Rect(scaledLeft, scaledTop, scaledRight, scaledBottom);
        }
        /// <summary>
        /// A cancelled drag takes the same move-and-hide path as a drop but raises no
        /// OnWindowDropped.
        /// </summary>
        private void WindowDragCancelled(DragDropEventArgs e)
        {
            RemovePartitionWindows(e.HWND);
        }

        #endregion private methods

        #region local

        /// <summary>
        /// Removes the monitor's PARTITIONVALUE and leaves the CUSTOMPARTITION flag as it is.
        /// Deletion is skipped when the value does not exist.
        /// </summary>
        public void DisablePartition(string serialNumber)
        {
            try
            {
                _logger.WriteLog(EventLevel.Informational, "Inside DisablePartition");
                string key = "PARTITIONVALUE";
                if (_registryWatcher.CheckKeyNameExistence(serialNumber, key, "SOFTWARE\\IXVEVO\\ExternalDisplayControl"))
                {
                    _registryWatcher.DeleteKey(serialNumber, key, "SOFTWARE\\IXVEVO\\ExternalDisplayControl");
                }
            }
            catch (Exception ex)
            {
                _logger.LogException(ex);
            }

        }

        /// <summary>
        /// Affects only windows and controls created afterwards, because the flag is passed to
        /// their constructors. Existing overlays and previews keep their theme.
        /// </summary>
        public void UpdateTheme(bool IsLight)
        {
            _isLightTheme = IsLight;
        }

        /// <summary>
        /// Removes a layout from the library and marks the monitor's choice as not custom, leaving
        /// its PARTITIONVALUE bytes in place. A showing single preview is closed. It returns false
        /// when DeleteKey reports failure or anything throws.
        /// </summary>
        public bool DeleteCustomPartition(string serialNumber, ulong ID)
        {
            try
            {
                if (_registryWatcher.DeleteKey("CustomPartitions", ID.ToString(), "SOFTWARE\\IXVEVO\\ExternalDisplayControl"))
                {
                    _logger.WriteLog(EventLevel.Informational, ID.ToString() + "  partition deleted ");
                    _registryWatcher.Write(serialNumber, "CUSTOMPARTITION", 0, "SOFTWARE\\IXVEVO\\ExternalDisplayControl");
                    if (_previewCompleted)
                    {
                        HideParttionPreview(null, null);
                    }
                    return true;
                }
            }
            catch (Exception ex)
            {
                _logger.LogException(ex);
            }
            return false;
        }

        /// <summary>
        /// Lists every value under CustomPartitions as an id and its raw bytes. It returns null
        /// when the key does not exist, and an empty list when the key exists but holds no byte
        /// values. Value names must be decimal numbers, as SetCustomPartition writes them, or
        /// Convert.ToUInt64 throws out of this method.
        /// </summary>
        public List<ICustomPartition> GetCustomDesktopPartitions(string serialNumber)
        {
            RegistryKey getCustompartitionKey = Registry.CurrentUser.OpenSubKey("SOFTWARE\\IXVEVO\\ExternalDisplayControl\\CustomPartitions");
            if (getCustompartitionKey == null)
            {
               return null;
            }
            string[] partitionKeyNames = getCustompartitionKey.GetValueNames();
            List<ICustomPartition> customPartitions = new List<ICustomPartition>();
            foreach (string customID in partitionKeyNames)
            {
                var customPartitionValue = (byte[])getCustompartitionKey.GetValue(customID, null);
                if (customPartitionValue != null)
                {
                    customPartitions.Add(new CustomPartition()
                    {
                        ID = Convert.ToUInt64(customID),
                        Partitions = customPartitionValue
                    });
                }
            }
            return customPartitions;
        }

        /// <summary>
        /// Shows a preview window built from the rectangle alone, after closing any single preview.
        /// It shares _partitionWindow and _timer with PartitionPreview, so the two replace each
        /// other. _previewCompleted is not set here.
        /// </summary>
        public void ShowMonitorPreview(Rect rect)
        {
            Application.Current?.Dispatcher?.Invoke(() =>
            {
                HideParttionPreview(null, null);
                _partitionWindow = new PartitionWindow(rect) { Topmost = true };
                _partitionWindow?.Show();
                Thread timerThread = new Thread(StartTimer) { IsBackground = true };
                timerThread.Start();
            });
        }

        /// <summary>
        /// Undoes the shift-key subscription and hook installation done by
        /// InitializeDesktopPartitionSettings and closes the single preview. Overlays in
        /// PartitionWindows are left to RemovePartitionWindows, and per-monitor previews are left
        /// to their own timers.
        /// </summary>
        public void DeInitialize()
        {
            _registryWatcher.ShiftKeyEnabled -= RegistryShiftKeyEnableChanged;

            _eventHooks.UninstallWinEventHook();
            _partitionWindow?.PartitionControl?.Clear();
            _partitionWindow?.Close();
            _partitionWindow = null;
        }
        #endregion local
    }
}
