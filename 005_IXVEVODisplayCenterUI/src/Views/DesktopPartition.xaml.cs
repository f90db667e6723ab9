/*
 * Builds the screen-layout panel for one monitor: a grid of standard layout tiles and a grid of
 * custom layout tiles, both filled from IDisplayHandler and wrapped into rows of 9 tiles for an
 * internal monitor or 4 otherwise. Clicks on any tile go through Partition_SelectionChanged, which
 * tracks the chosen tile in selectedControl_ and applies it through the handler; the standard tile
 * at the grid's top-left disables partitioning instead. selectedEvent_ is set around programmatic
 * IsSelected changes so that the handler ignores the events they raise. The add and delete buttons
 * store or remove custom layouts through the handler and then rebuild the grids, and theme and
 * partition messages from WeakReferenceMessenger rebuild them too.
 */
using IXVEVO.DisplayCenter.SDKBridge.Interfaces;
using IXVEVO.DisplayCenter.SDKBridge.Models;
using IXVEVO.DisplayCenter.UI.Interfaces;
using IXVEVO.DisplayCenter.UI.Model;
using IXVEVO.Displays.Log;
using System;
using System.Collections.Generic;
using System.Diagnostics.Tracing;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using IXVEVO.DisplayCenter.UI.Helpers;
using IXVEVO.DisplayCenter.UI.ViewModels;
using IXVEVO.DisplayCenter.UI.Views.DeskTopPartition;
using CommunityToolkit.Mvvm.Messaging;

namespace IXVEVO.DisplayCenter.UI.Views
{
    /// <summary>
    /// Interaction logic for DesktopPartition.xaml
    /// </summary>
    public partial class DesktopPartition : UserControl
    {
        /// <summary>
        /// Supplies the standard and custom layouts and receives every apply, disable, store and
        /// delete call made from this panel.
        /// </summary>
        private IDisplayHandler _displayHandler;
        /// <summary>
        /// Details of the monitor the partitions belong to
        /// </summary>
        private MonitorDetail _monitorDetail;

        /// <summary>
        /// Receives every exception caught in this panel; none of the catch blocks rethrow.
        /// </summary>
        private ILogger _logger;
        /// <summary>
        /// Count of partition control to add in a row
        /// </summary>
        int PARTITION_CONTROL_COLUMNS;
        /// <summary>
        /// PartitionControl width
        /// </summary>
        const int PARTITION_WIDTH = 40;
        /// <summary>
        /// PartitionControl height
        /// </summary>
        const int PARTITION_HEIGHT = 28;
        /// <summary>
        /// Flag used to set the the UI to UnSelected is currently Selected.
        /// </summary>
        bool selectedEvent_ = false;
        /// <summary>
        /// Currently Selected partition Control
        /// </summary>
        IPartitionControl selectedControl_ = null;
        /// <summary>
        /// Flag when IsChecked property set in the Monitor Change Event then it sets SelectionChanged event.
        /// </summary>
        internal bool monitorChange = false;

        /// <summary>
        /// Desktop partition constructor
        /// </summary>
        /// <param name="desktopPartitionViewModel"></param>
        /// <param name="displayHandler"></param>
        /// <param name="monitorDetail"></param>
        /// <param name="logger"></param>
        public DesktopPartition(DesktopPartitionViewModel desktopPartitionViewModel, IDisplayHandler displayHandler, MonitorDetail monitorDetail, ILogger logger)
        {
            this.InitializeComponent();
            _displayHandler = displayHandler;
            _monitorDetail = monitorDetail;
            _logger = logger;

            // Registers the shared placement callback used when the help tooltip is positioned
            // against its button.
            PartitionToolTip.CustomPopupPlacementCallback = ToolTipPositioning.PositionTooltip;
            DataContext = desktopPartitionViewModel;

            // Builds both grids once now; the two registrations below rebuild them later.
            InitializeDesktopPartition();

            // A theme change reruns the full initialization, which also passes the current light
            // or dark setting to the handler again.
            WeakReferenceMessenger.Default.Register<ThemeChangeMessageModel>(this, (recipient, message) =>
            {
                InitializeDesktopPartition();
            });

            // A partition message rebuilds only the standard grid, leaving the custom tiles and
            // the delete button as they are.
            WeakReferenceMessenger.Default.Register<PartitionMessageModel>(this, (recipient, message) =>
            {
                InitializePartitions();
            });
        }

        /// <summary>
        /// The handler is initialized first, then the standard and custom grids are rebuilt from
        /// what it returns, and the theme is passed on last.
        /// </summary>
        internal void InitializeDesktopPartition()
        {
            _displayHandler.InitializeDesktopPartition();
            InitializePartitions();
            InitializeCustomPartitions();
            _displayHandler.UpdateDesktopPartitionTheme(ApplicationSetter.IsLightTheme);
        }
        /// <summary>
        /// Unlike the contrast card, this tooltip opens only on click; focus alone does not open
        /// it.
        /// </summary>
        private void ShowToolTip(object sender, RoutedEventArgs e)
        {
            PartitionToolTip.SetResourceReference(StyleProperty, "ToolTipStyle");
            PartitionToolTip.PlacementTarget = PartitionToolTipButton;
            PartitionToolTip.IsOpen = true;
            // The shared flag records that a help tooltip is open; HideToolTip and
            // ClosePartitionToolTip reset it.
            ApplicationSetter.IsToolTipClicked = true;
        }
        private void HideToolTip(object sender, RoutedEventArgs e)
        {
            PartitionToolTip.IsOpen = false;
            ApplicationSetter.IsToolTipClicked = false;
        }
        public void ClosePartitionToolTip()
        {
            // The guard keeps the shared flag untouched when this tooltip is already closed.
            if (PartitionToolTip.IsOpen)
            {
                PartitionToolTip.IsOpen = false;
                ApplicationSetter.IsToolTipClicked = false;
            }
        }
        /// <summary>
        /// Add custom partition button click.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnAddCustomPartitionClick(object sender, RoutedEventArgs e)
        {
            try
            {
                // The creation window is modal, so the code below runs only after it closes, and
                // IsSaved tells whether the user stored a layout.
                CreateCustomPartitionWindow createPartition = new CreateCustomPartitionWindow(_logger);
                createPartition.ShowDialog();

                if (createPartition.IsSaved)
                {
                    // The delete button is shown but starts disabled; InitializeCustomPartitions
                    // enables it again only if the handler reports a custom tile as current.
                    DeleteButton.Visibility = Visibility.Visible;
                    _ = this.DeleteButton.IsEnabled = false;
                    // The closed dialog's size is passed to the handler together with the zone
                    // rectangles.
                    double height = createPartition.ActualHeight;
                    double width = createPartition.ActualWidth;

                    if (createPartition.IsSaved)
                    {
                        List<Common.Interfaces.IPartition> partitions = new List<Common.Interfaces.IPartition>();
                        // Each drawn zone is copied into a CustomPartition with its index and a
                        // Rect of the same position and size; for example, zone 2 at (0,0) with
                        // size 100x50 becomes CustomPartition(2, Rect(0,0,100,50)).
                        createPartition.partitionControl_.LegacyPartitions.ForEach(p =>
                        {
                            partitions.Add(new DeskTopPartition.CustomPartition(p.Index, new Rect(p.Rect.X, p.Rect.Y, p.Rect.Width, p.Rect.Height)));
                        });
                        // Stored under the monitor's serial number, then the custom grid is
                        // rebuilt so the new tile appears.
                        _displayHandler.SetCustomDesktopPartition(this._monitorDetail.SerialNum, partitions, height, width);
                        InitializeCustomPartitions();
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors from the dialog or the handler are logged and not rethrown.
                _logger.LogException(ex);
            }
        }

        /// <summary>
        /// Delete partition button click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnDeleteCustomPartitionClick(object sender, RoutedEventArgs e)
        {
            try
            {
                // Only custom tiles can be deleted, so a selected standard tile does nothing; with
                // nothing selected this access throws and the catch below logs it.
                if (selectedControl_.IsCustom)
                {
                    // The grids change only when the handler reports that the delete succeeded.
                    if (_displayHandler.DeleteCustomPartition(this._monitorDetail.SerialNum, selectedControl_.ID))
                    {
                        //will always disable partitions when custom partition gets deleted
                        DisablePartition(this._monitorDetail.SerialNum);

                        // Both grids are rebuilt so the removed tile disappears; selection then
                        // follows the partition the handler reports as current, and an ID of 0
                        // selects the first standard tile.
                        InitializePartitions();
                        InitializeCustomPartitions();

                        //if no custom partitions are in customgrid hide delete button
                        if (customPartitionGrid_.Children.Count == 0)
                        {
                            DeleteButton.Visibility = Visibility.Hidden;
                        }
                        // Disabled after every successful delete, even if the rebuild above
                        // enabled it for a custom tile that is still current.
                        this.DeleteButton.IsEnabled = false;
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.LogException(ex);
            }
        }

        /// <summary>
        /// Remove all partitions in the applicaitons region
        /// </summary>
        private void RemovePartitions()
        {
            // Children and both definition collections are cleared so a rebuild starts from an
            // empty grid; each rebuild adds its own rows and columns, so keeping the old ones
            // would stack them.
            this.partitionGrid_.Children.Clear();
            this.partitionGrid_.ColumnDefinitions.Clear();
            this.partitionGrid_.RowDefinitions.Clear();
        }
        /// <summary>
        /// Remove all custom partitions int the application region.
        /// </summary>
        private void RemoveCustomPartitions()
        {
            // Same reset for the custom grid, for the same reason.
            this.customPartitionGrid_.Children.Clear();
            this.customPartitionGrid_.ColumnDefinitions.Clear();
            this.customPartitionGrid_.RowDefinitions.Clear();
        }

        /// <summary>
        /// Initialize the available desktop partitions in the Region
        /// </summary>
        private void InitializePartitions()
        {
            int rowCount = 0;
            int columnCount = 0;
            // The grid is cleared before the null check, so without a monitor the standard area
            // stays empty.
            RemovePartitions();
            if (_monitorDetail == null)
            {
                return;
            }
            // 9 tiles per row for an internal monitor, 4 for any other type.
            this.PARTITION_CONTROL_COLUMNS = _monitorDetail?.MonitorType == Common.Enums.DeviceEnums.MonitorType.Internal ? 9 : 4;
            // The grid starts with one row; another is appended each time a row fills.
            AddGridColumns(this.partitionGrid_);
            AddGridRow(this.partitionGrid_);

            // Each inner list is one standard layout with its zones; its position in the outer
            // list fixes the tile ID.
            List<List<Common.Interfaces.IPartition>> standardPartitions = _displayHandler.GetSupportedStandardDesktopPartitions();

            List<Common.Interfaces.IPartition> currentPartition = null;
            bool monitorWakeUp = false;
            ulong currentPartitionId = 0;

            try
            {
                // Fills currentPartitionId through ref; if the call throws, the ID stays 0 and the
                // loop falls back to selecting tile 1.
                currentPartition = _displayHandler.GetCurrentDesktopPartition(this._monitorDetail.SerialNum, out monitorWakeUp, out currentPartitionId);
            }
            catch (Exception ex)
            {
                _logger.LogException(ex);
            }
            for (int index = 0; index < standardPartitions.Count; index++)
            {
                // IDs are 1-based: outer index 0 becomes ID 1, and SetStandardDesktopPartition
                // later receives that same number. Partitions is given its own copy of the layout
                // list through ToList.
                PartitionControl partitionControl = new PartitionControl(_logger)
                {
                    ID = Convert.ToUInt64(index + 1),
                    Margin = new Thickness(3, 16, 3, 16),
                    Width = PARTITION_WIDTH,
                    Height = PARTITION_HEIGHT,
                    HighlightThickness = 1,
                    Partitions = standardPartitions[index].ToList()
                };
                // Tiles in both grids share one handler, so a click in either grid deselects the
                // tile chosen in the other.
                partitionControl.SelectionChanged += Partition_SelectionChanged;

                // The tile stores its own row and column, matching the grid cell it is placed in.
                partitionControl.partitionColumn = columnCount;
                partitionControl.partitionRow = rowCount;
                this.partitionGrid_.Children.Add(partitionControl);

                //Grid
                Grid.SetRow(partitionControl, rowCount);
                Grid.SetColumn(partitionControl, columnCount);
                // Example with 4 columns: tiles 1 to 4 fill row 0, tile 5 wraps to row 1, column
                // 0. A row is added as soon as one fills, so exactly 4 tiles leave an empty
                // trailing row.
                columnCount++;
                if (columnCount >= this.PARTITION_CONTROL_COLUMNS)
                {
                    columnCount = 0;
                    rowCount++;
                    AddGridRow(this.partitionGrid_);
                }

                // Marks the handler's current layout as selected; an ID of 0 falls back to tile 1.
                if (currentPartitionId == partitionControl.ID || (currentPartitionId == 0 && partitionControl.ID == 1))
                {
                    // selectedEvent_ is set around the change so that any SelectionChanged it
                    // raises is ignored and the layout is not applied again.
                    selectedEvent_ = true;
                    partitionControl.IsSelected = true;
                    selectedControl_ = partitionControl;
                    selectedEvent_ = false;
                }
            }
        }
        /// <summary>
        /// Initialize the available custom desktop Partitions in the region
        /// </summary>
        internal void InitializeCustomPartitions()
        {
            int rowCount = 0;
            int columnCount = 0;
            RemoveCustomPartitions();
            if (_monitorDetail == null)
            {
                this.DeleteButton.Visibility = Visibility.Hidden;
                return;
            }
            // Recomputed here as well, because this method is also called on its own after a
            // layout is added.
            this.PARTITION_CONTROL_COLUMNS = _monitorDetail?.MonitorType == Common.Enums.DeviceEnums.MonitorType.Internal ? 9 : 4;
            AddGridColumns(this.customPartitionGrid_);
            AddGridRow(this.customPartitionGrid_);

            List<Common.Interfaces.IPartition> currentPartition = null;
            bool monitorWakeUp = false;
            ulong currentPartitionId = 0;

            try
            {
                // Same current-ID lookup as for the standard grid; here an ID of 0 has no
                // fallback, so no custom tile is selected for it.
                currentPartition = _displayHandler.GetCurrentDesktopPartition(this._monitorDetail.SerialNum, out monitorWakeUp, out currentPartitionId);
            }
            catch (Exception ex)
            {
                _logger.LogException(ex);
            }

            // One tile per stored custom layout for this monitor, in the order the handler returns
            // them.
            List<Common.Interfaces.ICustomPartition> allCustomPartition = _displayHandler.GetCustomDesktopPartitions(this._monitorDetail.SerialNum);
            foreach (var cusPartition in allCustomPartition)
            {
                CustomPartitionControl partitionControl = new CustomPartitionControl
                {
                    ID = cusPartition.ID,
                    Margin = new Thickness(3, 16, 3, 16),
                    Width = PARTITION_WIDTH,
                    Height = PARTITION_HEIGHT,
                    HighlightThickness = 1,
                    Tag = cusPartition.ID
                };
                // Builds the tile's zone drawing from the stored partitions.
                partitionControl.Deserialize(cusPartition.Partitions);
                partitionControl.SelectionChanged += Partition_SelectionChanged;
                customPartitionGrid_.Children.Add(partitionControl);
                //Grid
                Grid.SetRow(partitionControl, rowCount);
                Grid.SetColumn(partitionControl, columnCount);
                columnCount++;
                if (columnCount >= this.PARTITION_CONTROL_COLUMNS)
                {
                    columnCount = 0;
                    rowCount++;
                    AddGridRow(this.customPartitionGrid_);
                }

                if (currentPartitionId == partitionControl.ID)
                {
                    selectedEvent_ = true;
                    partitionControl.IsSelected = true;
                    selectedControl_ = partitionControl;
                    selectedEvent_ = false;

                    // The delete button is enabled only when the current layout is one of these
                    // custom tiles.
                    this.DeleteButton.IsEnabled = true;
                }
            }
            // The delete button is shown while any custom tile exists; otherwise it is hidden and
            // still takes up its layout space.
            if (customPartitionGrid_.Children.Count > 0)
            {
                this.DeleteButton.Visibility = Visibility.Visible;
            }
            else
            {
                this.DeleteButton.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// Add grid columns
        /// </summary>
        /// <param name="grid">grid information to add columns</param>
        private void AddGridColumns(Grid grid)
        {
            // Uses PARTITION_CONTROL_COLUMNS as it is at call time, so callers set it first; each
            // new column is an equal star-width column.
            for (int i = 0; i < PARTITION_CONTROL_COLUMNS; i++)
            {
                grid.ColumnDefinitions.Add(new ColumnDefinition());
            }
        }

        /// <summary>
        /// Add grid row
        /// </summary>
        /// <param name="grid">grid information to add row</param>
        private void AddGridRow(Grid grid)
        {
            // add rows
            grid.RowDefinitions.Add(new RowDefinition());
        }
        /// <summary>
        /// Partition selection changed event handler
        /// </summary>
        /// <param name="sender">Partition Control</param>
        /// <param name="e">Selected Event</param>
        private void Partition_SelectionChanged(object sender, SelectionEventArgs e)
        {
            try
            {
                // Events raised by this class's own IsSelected changes are ignored here.
                if (selectedEvent_)
                {
                    return;
                }
                // The standard tile at row 0, column 0 (ID 1) serves as the choice that disables
                // partitioning. If the standard grid is empty this is null, and the ID checks
                // below throw into the catch.
                PartitionControl virtualPartition = this.partitionGrid_.Children.Cast<UIElement>().FirstOrDefault(x => Grid.GetColumn(x) == 0 && Grid.GetRow(x) == 0) as PartitionControl;

                // UnSelect the already selected control for the region.
                if (selectedControl_ != null)
                {
                    //This check always needed for disabling the selection top to bottom using
                    IPartitionControl currentPartition = (IPartitionControl)sender;
                    // A click on the tile that is already selected, outside a monitor change,
                    // keeps it selected and applies its layout again, unless it is the disabling
                    // tile.
                    if (!monitorChange && selectedControl_.ID == currentPartition.ID)
                    {
                        //Selected the current control
                        selectedEvent_ = true;
                        // Forced back to selected, so a repeated click never leaves the panel with
                        // no tile selected.
                        selectedControl_.IsSelected = true;
                        selectedEvent_ = false;

                        if (selectedControl_.ID != virtualPartition.ID)
                        {
                            if (!selectedControl_.IsCustom)
                            {
                                // Standard tiles are applied by their 1-based ID as an int, custom
                                // tiles by their ulong ID.
                                _displayHandler.SetStandardDesktopPartition(this._monitorDetail.SerialNum, Convert.ToInt32(selectedControl_.ID));
                            }
                            else
                            {
                                _displayHandler.SetCustomDesktopPartition(this._monitorDetail.SerialNum, selectedControl_.ID);
                            }
                        }
                        return;
                    }
                    else
                    {
                        // Another tile was chosen, or a monitor change is in progress: the old
                        // tile is quietly deselected and forgotten.
                        selectedEvent_ = true;
                        selectedControl_.IsSelected = false;
                        selectedEvent_ = false;
                        selectedControl_ = null;
                    }
                }

                // Select the Partition control and call the API
                if (e.Selected)
                {
                    // Only a selection event sets a new choice; a deselect event ends here with no
                    // tile selected.
                    selectedControl_ = (IPartitionControl)sender;
                    selectedEvent_ = true;
                    selectedControl_.IsSelected = true;
                    selectedEvent_ = false;
                    // Delete is enabled only while a custom tile is selected.
                    this.DeleteButton.IsEnabled = selectedControl_.IsCustom;

                    // During a monitor change the selection is shown but not sent to the handler.
                    if (this._monitorDetail != null && !monitorChange)
                    {
                        if (virtualPartition.ID == selectedControl_.ID)
                        {
                            // Example: clicking standard tile 1 calls DisablePartition; clicking
                            // standard tile 3 calls SetStandardDesktopPartition with 3.
                            DisablePartition(this._monitorDetail.SerialNum);
                        }
                        else
                        {
                            if (!selectedControl_.IsCustom)
                            {
                                _displayHandler.SetStandardDesktopPartition(this._monitorDetail.SerialNum, Convert.ToInt32(selectedControl_.ID));
                            }
                            else
                            {
                                // The custom layout is applied only when the sender really is a
                                // CustomPartitionControl.
                                CustomPartitionControl customPartition = sender as CustomPartitionControl;
                                if (customPartition != null)
                                {
                                    _displayHandler.SetCustomDesktopPartition(this._monitorDetail.SerialNum, selectedControl_.ID);
                                }
                            }
                        }
                        // Runs after both the disable path and the apply path.
                        this._monitorDetail.UnSavedPartitionIDDetails = string.Empty;
                    }
                    // Reset only when a tile gets selected; a deselect event leaves monitorChange
                    // set for the next event.
                    monitorChange = false;
                }
            }
            catch (Exception ex)
            {
                // Errors from the handler calls are logged; selection state set before the failure
                // stays as it is.
                _logger.LogException(ex);
            }
        }
        private void DisablePartition(string serialNumber)
        {
            try
            {
                _logger.WriteLog(EventLevel.Informational, "Inside DisablePartition");
                // The serial number picks the monitor; errors from the disable call or the
                // re-initialization after it are logged, not rethrown.
                _displayHandler.DisablePartition(serialNumber);
                // Initialize the desktop partition supported by display again.
                _displayHandler.InitializeDesktopPartition();
            }
            catch (Exception ex)
            {
                _logger.LogException(ex);
            }
        }
        /// <summary>
        /// Selects the standard tile for a 1-based partitionId; serialNumber is not read.
        /// selectedEvent_ is cleared, not set, so any SelectionChanged raised by the change below
        /// is handled by Partition_SelectionChanged as normal.
        /// </summary>
        internal void SetCommonPartitions(string serialNumber, int partitionId)
        {
            try
            {
                _logger.WriteLog(EventLevel.Informational, $"Inside SetCommonPartitions partition number {partitionId}");

                // Tiles are added in ID order, so index partitionId - 1 holds that ID; for
                // example, partitionId 3 picks Children[2]. An out-of-range ID, or a child that is
                // not a PartitionControl, throws and is logged.
                PartitionControl partition = this.partitionGrid_.Children[partitionId - 1] as PartitionControl;

                // Display common set partition
                selectedEvent_ = false;
                partition.IsSelected = true;
                selectedControl_ = partition;
            }
            catch (Exception ex)
            {
                _logger.LogException(ex);
            }
        }
    }
}
