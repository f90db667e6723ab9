namespace IXVEVO.DisplayCenter.UI.Model
{
    /// <summary>
    /// This class provide ModernStandby Message Model
    /// </summary>
    internal class ModernStandbyMessageModel
    {
        /// <summary>
        /// Pivot Changed Status
        /// </summary>
        public bool IsPivotChanged { get; set; }
    }
}
