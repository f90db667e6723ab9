/*
 * Pulls USB vendor and product IDs out of a device instance path: the first vid_XXXX&pid_XXXX
 * match fills VID and PID as four-digit hex strings.
 */
using System.Text.RegularExpressions;

namespace IXVEVO.ExternalDisplayControl.Model.Camera
{
    public class CameraDetails
    {
        #region Public Properties
        public string VID { get; set; }
        public string PID { get; set; }
        #endregion

        #region Constructor
        public CameraDetails(string instancePath)
        {
            // Lower-casing makes the captured IDs lowercase; a null path throws here.
            instancePath = instancePath.ToLower(); 

            Regex regex = new Regex("vid_([0-9a-fA-F]{4})&pid_([0-9a-fA-F]{4})", RegexOptions.IgnoreCase);

            Match match = regex.Match(instancePath);

            // When there is no match, VID and PID stay null.
            if (match.Success)
            {
                VID = match.Groups[1].Value; 
                PID = match.Groups[2].Value; 
            }
        }
        #endregion
    }
}
