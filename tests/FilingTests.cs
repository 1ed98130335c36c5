using System;
using Syvetix.EFP.DeadlineCalculator.FilingWorkers;
using Syvetix.EFP.DeadlineCalculator.PayrollViewer;
using Xunit;

namespace Syvetix.EFP.DeadlineCalculator.Tests
{
    /// <summary>The next filing deadline of one type/jurisdiction.</summary>
    public class FilingTests
    {
        public FilingTests() { TestAtlas.Use(); }

        static FilingWorkerCalculations Next(string type, string jurisdiction, string frequency, DateTime reportedThrough, bool adjust, bool submissionTime, params BasicLiability[] rows)
        {
            var tj = new TypeJur(type, jurisdiction);
            var viewer = new TestPayrollViewer(PayrollSources.SyvetixOnlineDatabase, rows);
            return FilingWorker.GetFilingWorker(tj, viewer).GetAdjustedFilingWorkerCalculations(tj, frequency, reportedThrough, DateTime.MinValue, adjust, adjust, submissionTime);
        }

        [Fact]
        public void NextFederalQuarterlyReturnIsDueTheBankingDayBeforeAt11Eastern()
        {
            var calcs = Next("Withholding", "US", "Monthly", new DateTime(2026, 9, 30), true, true, TestPayrollViewer.Row("Withholding", "US", new DateTime(2026, 11, 6), 500));
            Assert.Equal("4th Quarter 2026", calcs.ReportingPeriodName);
            Assert.Equal(new DateTime(2026, 10, 1), calcs.ReportingPeriodStart);
            // Jan 31, 2027 is a Sunday: moved to Monday Feb 1, then back a banking day to Friday.
            Assert.Equal(new DateTime(2027, 1, 29, 16, 0, 0), calcs.FilingDueDateUTC);

            var dmf = DmfEfpDeadlineUtils.CalculateDueDate(new TypeJur("Withholding", "US"), new DateTime(2026, 9, 30), "Monthly", false);
            Assert.Equal("4th Quarter 2026", dmf.ReportingPeriodName);
            Assert.Equal(new DateTime(2027, 2, 1), dmf.FilingDueDateUTC);
        }

        [Fact]
        public void DueDatesMoveByTheAtlasHolidayAndWeekendRules()
        {
            // RI moves "Previous": Sunday Sep 20 to Saturday, then to Friday.
            Assert.Equal(new DateTime(2026, 9, 18), Next("Withholding", "US-RI", "Monthly", new DateTime(2026, 7, 31), true, false, TestPayrollViewer.Row("Withholding", "US-RI", new DateTime(2026, 8, 7), 10)).FilingDueDateUTC);
            Assert.Equal(new DateTime(2026, 9, 20), Next("Withholding", "US-RI", "Monthly", new DateTime(2026, 7, 31), false, false, TestPayrollViewer.Row("Withholding", "US-RI", new DateTime(2026, 8, 7), 10)).FilingDueDateUTC);
            // MO annual, due on its Atlas date Jan 18, 2027 (MLK Day): "Next" gives Tuesday; the
            // banking day before skips the holiday and weekend to Friday Jan 15, and annual types
            // go back one more, to Thursday.
            var annual = Next("Annual Withholding", "US-MO", "Annual", new DateTime(2025, 12, 31), true, true, TestPayrollViewer.Row("Withholding", "US-MO", new DateTime(2026, 3, 6), 10));
            Assert.Equal("2026", annual.ReportingPeriodName);
            Assert.Equal(new DateTime(2027, 1, 14, 16, 0, 0), annual.FilingDueDateUTC);
            // OR unemployment: Oct 31 (Saturday) to Monday Nov 2, back to Friday, and one more
            // banking day for OR/TX unemployment; 11 AM daylight time is 15:00 UTC.
            var unemployment = Next("Unemployment", "US-OR", "Monthly", new DateTime(2026, 6, 30), true, true, TestPayrollViewer.Row("Unemployment", "US-OR", new DateTime(2026, 8, 7), 30, 1000));
            Assert.Equal("3rd Quarter 2026", unemployment.ReportingPeriodName);
            Assert.Equal(new DateTime(2026, 10, 29, 15, 0, 0), unemployment.FilingDueDateUTC);
        }

        [Fact]
        public void StateWorkersPeriodsAndDueDates()
        {
            var moQuarterEnd = Next("Withholding", "US-MO", "Monthly", new DateTime(2026, 8, 31), false, false, TestPayrollViewer.Row("Withholding", "US-MO", new DateTime(2026, 9, 4), 10));
            Assert.Equal("3rd Quarter 2026", moQuarterEnd.ReportingPeriodName);
            Assert.Equal(new DateTime(2026, 10, 31), moQuarterEnd.FilingDueDateUTC);
            // Reported through mid-August with no liability after it: August is passed over.
            Assert.Equal(new DateTime(2026, 9, 1), Next("Withholding", "US-MO", "Monthly", new DateTime(2026, 8, 15), false, false, TestPayrollViewer.Row("Withholding", "US-MO", new DateTime(2026, 9, 4), 10)).ReportingPeriodStart);
            var moMonth = Next("Withholding", "US-MO", "Monthly", new DateTime(2026, 6, 30), false, false, TestPayrollViewer.Row("Withholding", "US-MO", new DateTime(2026, 7, 10), 10));
            Assert.Equal("Monthly", moMonth.ReportingPeriodName);
            Assert.Equal(new DateTime(2026, 8, 15), moMonth.FilingDueDateUTC);

            var ri = Next("Withholding", "US-RI", "Quarter-Monthly", new DateTime(2026, 3, 15), false, false, TestPayrollViewer.Row("Withholding", "US-RI", new DateTime(2026, 3, 20), 10));
            Assert.Equal(new DateTime(2026, 3, 16), ri.ReportingPeriodStart);
            Assert.Equal(new DateTime(2026, 3, 22), ri.ReportingPeriodEnd);
            Assert.Equal(new DateTime(2026, 3, 25), ri.FilingDueDateUTC); // three banking days

            var t4 = Next("T4", "CA", null, new DateTime(2025, 12, 31), false, false);
            Assert.Equal("2026", t4.ReportingPeriodName);
            Assert.Equal(new DateTime(2027, 2, 28), t4.FilingDueDateUTC); // Atlas day 29 capped to February

            var ten99 = Next("1099-MISC", "US", null, new DateTime(2025, 12, 31), false, false);
            Assert.Equal("2026", ten99.ReportingPeriodName);
            Assert.Equal(new DateTime(2027, 3, 31), ten99.FilingDueDateUTC);
            // A first-time filer, passed as the minimum date, reports the current year.
            Assert.Equal(DateTime.Now.Year.ToString(), Next("1099-MISC", "US", null, DateTime.MinValue, false, false).ReportingPeriodName);
        }

        [Fact]
        public void StateWorkersMoveToTheNextPeriodAndKeepTheirFrequency()
        {
            // Canada monthly: reported through May, so June is next.
            Assert.Equal(new DateTime(2026, 6, 1), Next("T4A", "CA", null, new DateTime(2026, 5, 31), false, false).ReportingPeriodStart);

            // RI quarter-monthly: Mar 16-22 has no liability, so Mar 23-31 is next.
            var ri = Next("Withholding", "US-RI", "Quarter-Monthly", new DateTime(2026, 3, 15), false, false, TestPayrollViewer.Row("Withholding", "US-RI", new DateTime(2026, 3, 25), 10));
            Assert.Equal(new DateTime(2026, 3, 23), ri.ReportingPeriodStart);
            Assert.Equal(new DateTime(2026, 3, 31), ri.ReportingPeriodEnd);

            var miamisburg = Next("Withholding", "US-OH-MiamisburgCity", "Semi-Monthly", new DateTime(2026, 3, 15), false, false, TestPayrollViewer.Row("Withholding", "US-OH-MiamisburgCity", new DateTime(2026, 3, 20), 10));
            Assert.Equal(new DateTime(2026, 3, 31), miamisburg.ReportingPeriodEnd);
            Assert.Equal("Semi-Monthly", miamisburg.FilingFrequency);
            Assert.Equal("Semi-Monthly", miamisburg.ReportingPeriodName);

            // OR annual, due on its Atlas date Feb 29: 2027 has no Feb 29, so the 28th.
            Assert.Equal(new DateTime(2027, 2, 28), Next("Withholding", "US-OR", "Annual", new DateTime(2025, 12, 31), false, false, TestPayrollViewer.Row("Withholding", "US-OR", new DateTime(2026, 3, 6), 10)).FilingDueDateUTC);

            // A new hire in a jurisdiction with no New Hire filing: nothing is due.
            var newHire = new TypeJur("New Hire", "US-OR");
            var viewer = new TestPayrollViewer(PayrollSources.SyvetixOnlineDatabase);
            viewer.Hires.Add(new DateTime(2026, 6, 1));
            Assert.Null(FilingWorker.GetFilingWorker(newHire, viewer).GetAdjustedFilingWorkerCalculations(newHire, null, new DateTime(2026, 4, 1), DateTime.MinValue, false, false, false));
        }
    }
}
