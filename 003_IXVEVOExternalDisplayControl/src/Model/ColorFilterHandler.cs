/*
 * Forwards every colour-filter query and change to the static CBCorrection class, so all instances
 * share one underlying filter state and the constructor holds nothing. Reads return the enable
 * flag, platform support, strength and filter type as CBCorrection reports them. Writes pass the
 * enable flag and the type straight through, while strength is range-checked before it is handed
 * on.
 */
using IXVEVO.ExternalDisplayControl.Enumerations;
using IXVEVO.ExternalDisplayControl.Interfaces;
using IXVEVO.Mime;

namespace IXVEVO.ExternalDisplayControl.Model
{
    public class ColorFilterHandler : IColorFilterHandler
    {
        public ColorFilterHandler()
        {

        }

        /// <summary>
        /// Get the status of ColorFilter on the device
        /// </summary>
        /// <returns>Bool-ColorFilterEnableStatus</returns>
        public bool GetColorFilterStatus()
        {
            return CBCorrection.GetCBCEnableStatus();
        }

        /// <summary>
        /// Get the platform support for ColorFilter on the device
        /// </summary>
        /// <returns>ColorFilterPlatformStatus</returns>
        public ColorFilterPlatformStatus GetColorFilterPlatformStatus()
        {
            return CBCorrection.GetCBCPlatformStatus();
        }

        /// <summary>
        /// Get current strength of ColorFilter for the device
        /// </summary>
        /// <returns>int-ColorFilter strength</returns>
        public int GetColorFilterStrength()
        {
            // The value is cast to int for callers; SetColorFilterStrength only ever writes 0 to
            // 255, so values written through it fit.
            return (int)CBCorrection.GetFilterStrength();
        }

        /// <summary>
        /// Get current filtertype of ColorFilter for the device
        /// </summary>
        /// <returns>ColorFilterType</returns>
        public ColorFilterType GetColorFilterType()
        {
            return CBCorrection.GetCBType();
        }

        /// <summary>
        /// Set the filter on EDC 
        /// </summary>
        /// <param name="colorFilterEnableStatus">ColorFilterEnableStatus</param>
        public void SetColorFilterEnableStatus(bool colorFilterEnableStatus)
        {
            // Nothing is returned, so a caller cannot tell from here whether the change took
            // effect.
            CBCorrection.SetCBCEnableStatus(colorFilterEnableStatus);
        }

        /// <summary>
        /// Set the filter to EDC
        /// </summary>
        /// <param name="filterStrength">int filters</param>
        /// <returns>bool : True for success; False for Failed</returns>
        public bool SetColorFilterStrength(int filterStrength)
        {
            // Strength must lie in 0 to 255 inclusive; for example -1 or 256 returns false without
            // calling CBCorrection.
            if (filterStrength < 0 || filterStrength > 255)
            {
                return false;
            }

            // The check above keeps the value non-negative, so the uint cast cannot wrap; 128
            // arrives as 128.
            CBCorrection.SetFilterStrength((uint)filterStrength);
            // True only means the value was in range and handed over, since SetFilterStrength
            // reports no outcome here.
            return true;
        }

        /// <summary>
        /// Set Color Filter Type on External Device Control
        /// </summary>
        /// <param name="colorFilterType">ColorFilterType</param>
        public void SetColorFilterType(ColorFilterType colorFilterType)
        {
            CBCorrection.SetCBType(colorFilterType);
        }
    }
}
