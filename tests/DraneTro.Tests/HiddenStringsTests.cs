using System;

using Xunit;

namespace DraneTro.Tests
{
    public class HiddenStringsTests
    {
        [Fact]
        public void AP_starts_with_placeholder_dates_and_round_trips_times()
        {
            // The base date is a placeholder that does not parse: AP must still initialise.
            var dt = new DateTime(2011, 5, 6, 7, 8, 9);
            Assert.Equal(dt, AP.getDateTime(AP.getTimeSpan(dt)));
            Assert.Equal(AP.Enc(6916), X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(6916));
            Assert.NotEqual(AP.Enc(6916), AP.Enc(33956));
        }
    }
}
