/*
 * Checks that GetDescription gives an enum value's description text, joins the names of combined
 * flags with ", ", and gives the plain number for a value the enum does not define.
 */
using IXVEVO.DisplayCenter.Common.Enums;
using IXVEVO.DisplayCenter.Enums;
using Xunit;

namespace IXVEVO.DisplayCenter.Tests
{
    public class EnumDescriptorTests
    {
        [Fact]
        public void GetDescription_ReadsTheAttributeElseFallsBackToTheValueText()
        {
            Assert.Equal("Restore Factory Default", VcpFunction.RestoreFactoryDefault.GetDescription());
            Assert.Equal("Luminance", VcpFunction.Luminance.GetDescription());
            Assert.Equal("Monday, Friday", (DaysOfWeek.Monday | DaysOfWeek.Friday).GetDescription());
            // 0x04C0 is 1216 in decimal, and that decimal text is what the method returns for it.
            Assert.Equal("1216", ((VcpFunction)0x04C0).GetDescription());
        }
    }
}
