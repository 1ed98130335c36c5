// Stand-in for the maker's Syvetix.EFP.Common.Atlas library: the type and payment frequency names
// that the filing workers use, spelled as Atlas spells them.
namespace Syvetix.EFP.Common.Atlas
{
    public static class Types
    {
        public static class Withholding { public const string Name = "Withholding"; }
        public static class AnnualWithholding { public const string Name = "Annual Withholding"; }
        public static class QuarterlyWithholding { public const string Name = "Quarterly Withholding"; }
        public static class MonthlyWithholding { public const string Name = "Monthly Withholding"; }
        public static class Unemployment { public const string Name = "Unemployment"; }
        public static class FederalUnemployment { public const string Name = "Federal Unemployment"; }
        public static class UnemploymentWithholding { public const string Name = "Unemployment Withholding"; }
        public static class AnnualUnemploymentWithholding { public const string Name = "Annual Unemployment Withholding"; }
    }

    public static class PaymentFrequencies
    {
        public static class Annual { public const string Name = "Annual"; }
        public static class Quarterly { public const string Name = "Quarterly"; }
        public static class Monthly { public const string Name = "Monthly"; }
        public static class QuarterMonthly { public const string Name = "Quarter-Monthly"; }
    }
}
