namespace IXVEVO.DisplayCenter.UI.Interfaces
{
    /// <summary>
    /// A layout tile of the desktop partition card, standard or custom.
    /// </summary>
    public interface IPartitionControl
    {
        ulong ID { get; }

        bool IsCustom { get; }

        bool IsSelected { get; set; }
    }
}
