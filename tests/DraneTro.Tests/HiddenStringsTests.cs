using Xunit;

namespace DraneTro.Tests
{
    public class HiddenStringsTests
    {
        [Fact]
        public void AP_starts_with_placeholder_dates_and_counts_seconds_from_its_base()
        {
            // The base date is a placeholder that does not parse: AP must still initialise.
            Assert.Equal(90061, AP.getTimeSpan(AP.getDateTime(90061)));
            // Server times of today are past Int32 seconds from that default date.
            var today = new System.DateTime(2026, 12, 15, 8, 30, 5);
            Assert.Equal(today, AP.getDateTime(AP.getTimeSpan(today)));
            Assert.Equal(AP.Enc(6916), X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(6916));
            Assert.NotEqual(StringTable.Get(6916), Protection.StringTable.Get(33956));
        }
    }
}
