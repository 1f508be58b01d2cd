/*
 * Checks full-width to half-width text conversion and driver lookup by class name.
 */
using Screen;
using Xunit;

namespace Tests
{
    public class ScreenTests
    {
        [Fact]
        public void ToDBCTurnsFullWidthIntoHalfWidth()
        {
            // Full-width letters, digits and the ideographic space narrow; "中文" has no half-width
            // form and stays.
            Assert.Equal("AB1 !~中文", AbsLed.ToDBC("ＡＢ１　！～中文"));
        }

        [Fact]
        public void GetLedInstanseFindsEachDriverByItsClassName()
        {
            Assert.IsType<Led5E2.Led5E2>(ScreenHelper.GetLedInstanse("Led5E2"));
            Assert.IsType<LedBX6E1XP.LedBX6E1XP>(ScreenHelper.GetLedInstanse("LedBX6E1XP"));
        }
    }
}
