using System;
using Syvetix.EFP.DeadlineCalculator;
using Xunit;

namespace Syvetix.EFP.DeadlineCalculator.Tests
{
    public class HolidayTests
    {
        [Fact]
        public void ObservedUSHolidaysOf2026()
        {
            Assert.Equal(new[]
            {
                new DateTime(2026, 1, 1), new DateTime(2026, 1, 19), new DateTime(2026, 2, 16),
                new DateTime(2026, 5, 25), new DateTime(2026, 7, 3), new DateTime(2026, 9, 7),
                new DateTime(2026, 10, 12), new DateTime(2026, 11, 11), new DateTime(2026, 11, 26),
                new DateTime(2026, 12, 25)
            }, Main.GetHolidaysFor(2026));
        }
    }
}
