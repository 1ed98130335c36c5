/*
 * Tests the cached payroll lookups against one fixed set of liability rows and hire dates. Each
 * test builds its own viewer through Viewer(), so adding to Hires never carries over from one test
 * to another. The tests check amounts summed over date windows that include both ends, the first
 * and latest accrual dates, the earnings checks and the hire-date lookups. They also check TypeJur
 * equality, hashing and sort order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Syvetix.EFP.DeadlineCalculator.PayrollViewer;
using Xunit;

namespace Syvetix.EFP.DeadlineCalculator.Tests
{
    /// <summary>CachingPayrollViewer lookups, and the TypeJur and BasicLiability keys they rest on.</summary>
    public class ViewerTests
    {
        static readonly TypeJur Missouri = new TypeJur("Withholding", "US-MO");

        /// <summary>
        /// The rows with a trailing 0 are the ones the earnings checks treat as having no wages.
        /// The March 20 and 0 amount row and the May 15 and -5 row fall just outside what the
        /// accrual-date lookups report.
        /// </summary>
        static TestPayrollViewer Viewer()
        {
            var viewer = new TestPayrollViewer(PayrollSources.SyvetixOnlineDatabase,
                TestPayrollViewer.Row("Withholding", "US-MO", new DateTime(2026, 3, 20), 0, 0),
                TestPayrollViewer.Row("Withholding", "US-MO", new DateTime(2026, 4, 3), 40),
                TestPayrollViewer.Row("Withholding", "US-MO", new DateTime(2026, 4, 17), 60),
                TestPayrollViewer.Row("Withholding", "US-MO", new DateTime(2026, 5, 1), 900),
                TestPayrollViewer.Row("Withholding", "US-MO", new DateTime(2026, 5, 15), -5),
                TestPayrollViewer.Row("Unemployment", "US-MO", new DateTime(2026, 4, 10), 5, 0),
                TestPayrollViewer.Row("Withholding", "US", new DateTime(2026, 4, 10), 500));
            viewer.Hires.AddRange(new[] { new DateTime(2026, 2, 1), new DateTime(2026, 4, 3), new DateTime(2026, 6, 1) });
            return viewer;
        }

        [Fact]
        public void LiabilityLookupsOverInclusiveWindows()
        {
            var viewer = Viewer();
            // Both ends count: 40 + 60 + 900 = 1000. The -5 row on May 15 lies outside the window.
            Assert.Equal(1000m, (decimal)viewer.GetPaymentLiability(Missouri, new DateTime(2026, 4, 3), new DateTime(2026, 5, 1)));
            // The same result also casts to a formatted string. In April it is 40 + 60 = 100.
            Assert.Equal("$100.00", (string)viewer.GetPaymentLiability(Missouri, new DateTime(2026, 4, 1), new DateTime(2026, 4, 30)));
            // Each date's amount is listed in date order.
            Assert.Equal(new[] { 40m, 60m }, viewer.GetPaymentLiabilitiesGroupedByDate(Missouri, new DateTime(2026, 4, 3), new DateTime(2026, 4, 17)).Select(l => l.LiabilityAmount));
            // A jurisdiction with no rows gives zero and an empty list, not an error.
            Assert.Equal(0m, (decimal)viewer.GetPaymentLiability(new TypeJur("Withholding", "US-ZZ"), DateTime.MinValue, DateTime.MaxValue));
            Assert.Empty(viewer.GetPaymentLiabilitiesGroupedByDate(new TypeJur("Withholding", "US-ZZ"), DateTime.MinValue, DateTime.MaxValue));

            // The 900 row counts at a threshold of 900, so the threshold includes the amount. It
            // is missed once the date passes May 1, so only rows on or after the date are checked.
            Assert.True(viewer.HasEverHadOverXLiabilityInAPayroll(Missouri, 900, new DateTime(2026, 5, 1)));
            Assert.False(viewer.HasEverHadOverXLiabilityInAPayroll(Missouri, 900, new DateTime(2026, 5, 2)));
            Assert.True(viewer.HasEarningsBetween("US-MO", new DateTime(2026, 4, 3), new DateTime(2026, 4, 3)));
            Assert.False(viewer.HasEarningsBetween("US-MO", new DateTime(2026, 4, 10), new DateTime(2026, 4, 10))); // unemployment row without wages
            Assert.False(viewer.HasEarningsBetween("US-MO", new DateTime(2026, 3, 1), new DateTime(2026, 3, 31))); // no wages in March
            Assert.False(viewer.HasEarningsBetween("US-OR", DateTime.MinValue, DateTime.MaxValue));

            // April 3 is the first date, not March 20, so the zero-amount row is skipped.
            Assert.Equal(new DateTime(2026, 4, 3), viewer.GetFirstDateCompanyAccruedLiability(Missouri));
            // May 1 is the latest date, not May 15, so the negative row is skipped.
            Assert.Equal(new DateTime(2026, 5, 1), viewer.GetLatestDateCompanyAccruedLiability(Missouri));
            Assert.Equal(DateTime.MinValue, viewer.GetLatestDateCompanyAccruedLiability(new TypeJur("Withholding", "US-ZZ")));
            // The test sorts ordinally, so the viewer's own order doesn't matter.
            Assert.Equal(new[] { "US Withholding", "US-MO Unemployment", "US-MO Withholding" }, viewer.GetAllEFPTypeJurs().Select(tj => tj.Jurisdiction + " " + tj.Type).OrderBy(s => s, StringComparer.Ordinal));
        }

        [Fact]
        public void HireDateLookups()
        {
            var viewer = Viewer();
            // A hire on the reporting date itself is excluded, so June 1 is the next hire.
            Assert.Equal(new DateTime(2026, 6, 1), viewer.GetDateOfFirstNewHireAfterLastReportingDate(new DateTime(2026, 4, 3)));
            // The lookup returns DateTime.MinValue when no hire comes later.
            Assert.Equal(DateTime.MinValue, viewer.GetDateOfFirstNewHireAfterLastReportingDate(new DateTime(2026, 6, 1)));
            Assert.Equal(new DateTime(2026, 4, 3), viewer.GetDateOfLastNewHireInFilingPeriod(new DateTime(2026, 2, 1), new DateTime(2026, 5, 31)));
            Assert.Equal(DateTime.MinValue, viewer.GetDateOfLastNewHireInFilingPeriod(new DateTime(2026, 6, 2), new DateTime(2026, 7, 1)));
        }

        [Fact]
        public void TypeJurEqualityAndFederalFirstOrder()
        {
            // Type matching is case-sensitive, as the next line shows.
            Assert.True(new TypeJur("Withholding", "US-MO") == new TypeJur("Withholding", "US-MO"));
            Assert.True(new TypeJur("Withholding", "US-MO") != new TypeJur("withholding", "US-MO"));
            Assert.False(new TypeJur("Withholding", "US") == null);
            // Hashing agrees with equality, so a new key finds the stored entry.
            var grouped = new Dictionary<TypeJur, int> { { new TypeJur("Withholding", "US"), 1 } };
            Assert.True(grouped.ContainsKey(new TypeJur("Withholding", "US")));
            // Liabilities are equal on jurisdiction, type and date, whatever their amounts.
            Assert.Single(new HashSet<BasicLiability> { TestPayrollViewer.Row("Withholding", "US-MO", new DateTime(2026, 4, 3), 40), TestPayrollViewer.Row("Withholding", "US-MO", new DateTime(2026, 4, 3), 60) });

            // The expected order puts "US" first, with Unemployment before Withholding, then CA
            // before US-AL.
            var sorted = new List<TypeJur> { new TypeJur("Withholding", "CA"), new TypeJur("Withholding", "US-AL"), new TypeJur("Withholding", "US"), new TypeJur("Unemployment", "US") };
            sorted.Sort();
            Assert.Equal(new[] { "US Unemployment", "US Withholding", "CA Withholding", "US-AL Withholding" }, sorted.Select(tj => tj.Jurisdiction + " " + tj.Type));
        }
    }
}
