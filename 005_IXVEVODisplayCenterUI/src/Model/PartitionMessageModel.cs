/*
 * Message naming a monitor by serial number and a partition by its integer id.
 */
namespace IXVEVO.DisplayCenter.UI.Model
{
    public class PartitionMessageModel
    {
        /// <summary>
        /// Gets or sets SerialNum
        /// </summary>
        public string SerialNum { get; set; }

        /// <summary>
        /// Gets or sets PartitionReset
        /// </summary>
        public int PartitionId { get; set; }
    }
}
