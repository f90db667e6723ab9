namespace IXVEVO.DisplayCenter.UI.Model
{
    /// <summary>
    /// This class provide Theme Change Message Model
    /// </summary>
    internal class ThemeChangeMessageModel
    {
        /// <summary>
        /// Theme change status
        /// </summary>
        public bool ThemeChange { get; set; }
    }
}
