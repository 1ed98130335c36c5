/*
 * Tests tracking rows through a full cycle. TestAtlas.Company stores filing and payment rows for a
 * new company id, and Main's recalculation, upcoming-deadline and status methods read them through
 * a CloudDeadlineTrackerInfo alongside a TestPayrollViewer. A second CloudDeadlineTrackerInfo
 * built from the same id and name shows what was saved. The row helpers set NextDueDateUTC to
 * January 1 2030 and NextDueAmount to 0, so a row still holding those values was not recalculated.
 */
using System;
using System.Linq;
using Syvetix.EFP.DeadlineCalculator.PayrollViewer;
using Xunit;
using Svc = Syvetix.EFP.EFPCommon.EFPWebServiceSpace;

namespace Syvetix.EFP.DeadlineCalculator.Tests
{
    /// <summary>A company's tracking rows through CloudDeadlineTrackerInfo and the EFP service stand-in.</summary>
    public class TrackingTests
    {
        static readonly TimeZoneInfo Eastern = TestAtlas.Eastern;
        static readonly Svc.FilingTrackingInfo[] NoFilings = new Svc.FilingTrackingInfo[0];

        /// <summary>
        /// By default a row is Active and dirty, so recalculation picks it up.
        /// </summary>
        static Svc.FilingTrackingInfo Filing(string type, string jur, DateTime? reportedThrough = null, string status = "Active", bool dirty = true)
        {
            return new Svc.FilingTrackingInfo { Type = type, Jurisdiction = jur, TrackingStatus = status, IsDirty = dirty, ReportedPeriodsThrough = reportedThrough, NextDueDateUTC = new DateTime(2030, 1, 1) };
        }

        static Svc.PaymentTrackingInfo Payment(string type, string jur, string frequency, DateTime? paidThrough = null, bool dirty = true, string status = "Active")
        {
            return new Svc.PaymentTrackingInfo { Type = type, Jurisdiction = jur, TrackingStatus = status, IsDirty = dirty, CurrentPaymentFrequency = frequency, LiabilityPaidThrough = paidThrough, NextDueDateUTC = new DateTime(2030, 1, 1), NextDueAmount = 0 };
        }

        /// <summary>
        /// These two payrolls total 2200 on the December deadline.
        /// </summary>
        static TestPayrollViewer NovemberFederalPayrolls()
        {
            return new TestPayrollViewer(PayrollSources.SyvetixOnlineDatabase,
                TestPayrollViewer.Row("Withholding", "US", new DateTime(2026, 11, 6), 1000),
                TestPayrollViewer.Row("Withholding", "US", new DateTime(2026, 11, 20), 1200));
        }

        [Fact]
        public void RecalcAllDeadlinesUpdatesAndSavesTheCompanysRows()
        {
            int id;
            var tracker = TestAtlas.Company(new[] { Filing("Withholding", "US", new DateTime(2026, 9, 30)) }, new[] { Payment("Withholding", "US", "Monthly", new DateTime(2026, 10, 31)) }, out id);

            Main.RecalcAllDeadlines(NovemberFederalPayrolls(), tracker, Eastern, false);

            var saved = new CloudDeadlineTrackerInfo(id, "C" + id);
            var filing = saved.FilingTrackingInfos.Single();
            // Reporting through September 30 makes the fourth quarter the next period. Its January
            // 31 date moves forward under the filing's Next adjustment, and filing dates carry no
            // time of day.
            Assert.Equal("4th Quarter 2026", filing.NextDueReportingPeriodName);
            Assert.Equal(new DateTime(2027, 2, 1), filing.NextDueDateUTC); // Jan 31 is a Sunday
            Assert.False(filing.IsDirty);
            var payment = saved.PaymentTrackingInfos.Single();
            Assert.Equal(2200m, payment.NextDueAmount);
            Assert.Equal(new DateTime(2026, 12, 14, 16, 0, 0), payment.NextDueDateUTC); // Dec 15, one banking day early, 11 AM EST
            Assert.False(payment.IsDirty);
        }

        [Fact]
        public void APaymentRowThatCannotBeRecalculatedStopsTheSave()
        {
            int id;
            // Annual is not an allowed federal frequency, so the payment schedule throws.
            var tracker = TestAtlas.Company(new[] { Filing("Withholding", "US", new DateTime(2026, 9, 30)) }, new[] { Payment("Withholding", "US", "Annual", new DateTime(2026, 10, 31)) }, out id);

            // The exception from the payment schedule escapes RecalcAllDeadlines.
            Assert.Throws<Exception>(() => Main.RecalcAllDeadlines(NovemberFederalPayrolls(), tracker, Eastern, false));

            var saved = new CloudDeadlineTrackerInfo(id, "C" + id);
            // The filing row could be computed, yet it still holds the 2030 value after reload, so
            // nothing from the failed run was written.
            Assert.Equal(new DateTime(2030, 1, 1), saved.FilingTrackingInfos.Single().NextDueDateUTC);
            Assert.True(saved.PaymentTrackingInfos.Single().IsDirty);
        }

        [Fact]
        public void OnlyDirtyRowsAreRecalculatedUnlessForced()
        {
            int id;
            // The federal rows are clean. Oregon has a dirty filing and a Disabled Semi-Weekly
            // payment.
            var tracker = TestAtlas.Company(new[] { Filing("Withholding", "US", new DateTime(2026, 9, 30), dirty: false), Filing("Withholding", "US-OR", new DateTime(2026, 9, 30)) },
                new[] { Payment("Withholding", "US", "Monthly", new DateTime(2026, 10, 31), dirty: false), Payment("Withholding", "US-OR", "Semi-Weekly", status: "Disabled") }, out id);
            var viewer = NovemberFederalPayrolls();

            Main.RecalcFilingDeadlines(viewer, tracker);
            Main.RecalcPaymentDeadlines(viewer, tracker, Eastern, true);
            // Clean rows keep their 2030 values.
            Assert.Equal(new DateTime(2030, 1, 1), tracker.FilingTrackingInfos[0].NextDueDateUTC);
            Assert.Equal(new DateTime(2030, 1, 1), tracker.PaymentTrackingInfos[0].NextDueDateUTC);
            // No Oregon withholding filing is needed for Semi-Weekly payers: "Not Due".
            var notDue = tracker.FilingTrackingInfos[1];
            Assert.Equal("Not Due", notDue.NextDueReportingPeriodName);
            // Not-due rows carry January 1 1900.
            Assert.Equal(new DateTime(1900, 1, 1), notDue.NextDueDateUTC);

            // The extra true arguments make both calls recalculate the clean federal rows, giving
            // the same February 1 and 2200 as the first fact.
            Main.RecalcFilingDeadlines(viewer, tracker, true);
            Main.RecalcPaymentDeadlines(viewer, tracker, Eastern, true, null, true);
            Assert.Equal(new DateTime(2027, 2, 1), tracker.FilingTrackingInfos[0].NextDueDateUTC);
            Assert.Equal(2200m, tracker.PaymentTrackingInfos[0].NextDueAmount);
        }

        [Fact]
        public void UpcomingDeadlinesMergePaymentsAndFilingsInTheWindow()
        {
            // Copying the ticks drops the Local kind and leaves Unspecified.
            DateTime today = new DateTime(DateTime.Today.Ticks); // as payroll rows come from SQL: no Kind
            // Example: month 5 gives (5 + 2) / 3 * 3 = 6, so June 1 plus one month less one day is
            // June 30. Month 12 gives 14 / 3 * 3 = 12, so December 31.
            DateTime quarterEnd = new DateTime(today.Year, (today.Month + 2) / 3 * 3, 1).AddMonths(1).AddDays(-1);
            int id;
            // The filing is reported through the current quarter, so its next period is the
            // following quarter.
            var tracker = TestAtlas.Company(new[] { Filing("Withholding", "US", quarterEnd) },
                new[] { Payment("Withholding", "US", "Monthly"), Payment("Withholding", "US-OR", "Monthly") }, out id);
            // The rows are a year old and the payments have no paid-through date, so both balances
            // are already due.
            var viewer = new TestPayrollViewer(PayrollSources.SyvetixOnlineDatabase,
                TestPayrollViewer.Row("Withholding", "US", today.AddYears(-1), 2200),
                TestPayrollViewer.Row("Withholding", "US-OR", today.AddYears(-1), 0));

            var perPayment = Main.GetUpcomingPaymentDeadlinesPerTrackedPayment(true, viewer, tracker, Eastern);
            // The per-payment list keeps the zero Oregon amount.
            Assert.Equal(new[] { 2200m, 0m }, perPayment.Select(p => p.AmountDue));

            var upcoming = Main.GetUpcomingEFPDeadlines(200, true, viewer, tracker, Eastern);
            Assert.Equal(2, upcoming.Count); // the $0 Oregon payment is dropped
            var payment = upcoming[0];
            var filing = upcoming[1];
            // The merged list is ordered by due date.
            Assert.True(payment.DueDateUTC < filing.DueDateUTC);
            Assert.Equal("$2,200.00", payment.AmountString);
            Assert.Equal("Federal Withholding Liability of $2,200.00 (941-V) must be paid by " + payment.DueDateString + ".", payment.BriefDescription);
            Assert.EndsWith(" 11:00 AM EST", payment.DueDateString);
            // Filings carry an empty amount string.
            Assert.Equal("", filing.AmountString);
            Assert.Equal("Federal Form 941 must be filed by " + filing.DueDateString + ".", filing.BriefDescription);

            // Past-due payments stay; the filing, months ahead, is outside a zero-day window.
            Assert.Equal(new[] { payment.DueDateUTC }, Main.GetUpcomingEFPDeadlines(0, false, viewer, tracker, Eastern).Select(d => d.DueDateUTC));
        }

        [Fact]
        public void TrackingStatusesSortEachWorkspaceTypeJurisdiction()
        {
            int id;
            // The company tracks the US Withholding and Missouri Annual Withholding filings, plus
            // a clean US payment with an empty frequency.
            var tracker = TestAtlas.Company(new[] { Filing("Withholding", "US"), Filing("Annual Withholding", "US-MO") },
                new[] { Payment("Withholding", "US", "", dirty: false) }, out id);
            var viewer = new TestPayrollViewer(PayrollSources.SyvetixOnlineDatabase,
                TestPayrollViewer.Row("Withholding", "US", new DateTime(2026, 1, 2), 10),
                TestPayrollViewer.Row("Withholding", "US-MO", new DateTime(2026, 1, 2), 10),
                TestPayrollViewer.Row("Withholding", "US-OR", new DateTime(2026, 1, 2), 10),
                TestPayrollViewer.Row("Unemployment", "US-TX", new DateTime(2026, 1, 2), 10));

            var results = Main.GetTJTrackingStatuses(viewer, tracker);

            // Unemployment for US-TX has no Atlas data. Oregon withholding has Atlas data but no
            // tracking row.
            Assert.Equal(new[] { "US-TX" }, results.InThisWorkspaceButNotSupported.Select(s => s.Jurisdiction));
            Assert.Equal(new[] { "US-OR" }, results.InThisWorkspaceAndSupportedButNotCurrentlyTracked.Select(s => s.Jurisdiction));
            var tracked = results.InThisWorkspaceAndSupportedAndTracked;
            // US has both a filing and a payment row, while Missouri has only a filing.
            Assert.Equal(new[] { "Tracking All", "Tracking Returns" }, tracked.Select(s => s.TrackingStatus));
            // The clean payment row is reported as saved, with its 2030 value untouched.
            Assert.Equal(new DateTime(2030, 1, 1), tracked[0].NextPaymentDueUTC);
            Assert.Null(tracked[0].CurrentPaymentFrequency); // "" reads as none
            // The command names the payroll row's type, Withholding, even though the tracked
            // filing is Annual Withholding.
            Assert.Equal("US-MO Withholding", tracked[1].CommandString);
            Assert.Equal("Not Supported", results.InThisWorkspaceButNotSupported[0].CommandString);
        }

        [Fact]
        public void WithoutAnActiveFederalPaymentStateWithholdingSaysNoUS()
        {
            int id;
            // There is only an Oregon payment row and no federal one.
            var tracker = TestAtlas.Company(NoFilings, new[] { Payment("Withholding", "US-OR", "Monthly") }, out id);
            var viewer = new TestPayrollViewer(PayrollSources.SyvetixOnlineDatabase,
                TestPayrollViewer.Row("Withholding", "US-OR", new DateTime(2026, 1, 2), 10),
                TestPayrollViewer.Row("Withholding", "US", new DateTime(2026, 1, 2), 10));

            var statuses = Main.GetTJTrackingStatuses(viewer, tracker).EverythingActiveInThisWorkspace;

            var oregon = statuses.Single(s => s.Jurisdiction == "US-OR");
            Assert.Equal("Tracking Payments", oregon.TrackingStatus);
            Assert.Equal("No US", oregon.CommandString);
            Assert.Equal("Not Enabled", statuses.Single(s => s.Jurisdiction == "US").TrackingStatus);
            Assert.Equal("US Withholding", statuses.Single(s => s.Jurisdiction == "US").CommandString);
        }

        [Fact]
        public void TrackingRowsAreCreatedWhenAskedAndSaveAllWritesThemBack()
        {
            int id;
            var tracker = TestAtlas.Company(NoFilings, new[] { Payment("Withholding", "US", "Monthly") }, out id);

            // With false nothing is created. With true, the two Missouri filings that are not
            // ADPOnly get rows.
            Assert.Empty(Main.GetFilingTrackingInfos("Withholding", "US-MO", new TypeJur("Withholding", "US-MO"), tracker, false));
            var created = Main.GetFilingTrackingInfos("Withholding", "US-MO", new TypeJur("Withholding", "US-MO"), tracker, true);
            Assert.Equal(new[] { "Withholding", "Annual Withholding" }, created.Select(f => f.Type));
            // No Payment entry exists for Annual Withholding in US-MO, so nothing is created even
            // when creation is asked for.
            Assert.Null(Main.GetPaymentTrackingInfo(new TypeJur("Annual Withholding", "US-MO"), tracker, true));
            // Oregon has a Payment entry, so a new row starts as Uninitialized.
            Assert.Equal("Uninitialized", Main.GetPaymentTrackingInfo(new TypeJur("Withholding", "US-OR"), tracker, true).TrackingStatus);
            tracker.SaveAll();

            var reloaded = new CloudDeadlineTrackerInfo(id, "C" + id);
            Assert.Equal(new[] { "Withholding", "Annual Withholding" }, reloaded.FilingTrackingInfos.Select(f => f.Type));
            // Saving assigns each new filing row a positive id.
            Assert.All(reloaded.FilingTrackingInfos, f => Assert.True(f.FilingTrackingID > 0));
            // The count is the original US row plus the created Oregon row.
            Assert.Equal(2, reloaded.PaymentTrackingInfos.Count);
            Assert.Equal("Monthly", Main.GetCurrentPaymentFrequencyForTypeJur(new TypeJur("Withholding", "US"), reloaded));
            // The new Oregon row has no frequency yet.
            Assert.Null(Main.GetCurrentPaymentFrequencyForTypeJur(new TypeJur("Withholding", "US-OR"), reloaded));
        }
    }
}
