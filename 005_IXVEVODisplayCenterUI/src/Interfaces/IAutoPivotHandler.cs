namespace IXVEVO.DisplayCenter.UI.Interfaces
{
    /// <summary>
    /// Keeps each monitor's auto pivot choice and hands it to the monitor.
    /// </summary>
    public interface IAutoPivotHandler
    {
        void InitializeAutoPivotHandler();

        bool GetAutoPivotStatusOfMonitor(string serialNumber);

        void SetAutoPivotStatusOfMonitor(string serialNumber, bool isEnabled);
    }
}
