/*
 * Tests payment schedules from start to finish. Each fact builds a TestPayrollViewer over the
 * liability rows it gives and turns them into running-balance transactions with
 * Main.GetPaymentLiabilityTransactions. It then hands those transactions to the worker from
 * PaymentWorker.GetPaymentWorker, which groups them into deadlines. The assertions pin
 * frequencies, UTC due dates, amounts and explanation text against the Atlas data that TestAtlas
 * writes. An expected 16:00 UTC is 11 AM EST and 15:00 UTC is 11 AM EDT, so the hour shows whether
 * a date falls in daylight time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Syvetix.EFP.DeadlineCalculator.PayrollViewer;
using Xunit;

namespace Syvetix.EFP.DeadlineCalculator.Tests
{
    /// <summary>The payment schedule of one type/jurisdiction.</summary>
    public class PaymentTests
    {
        static readonly TypeJur Federal = new TypeJur("Withholding", "US");

        /// <summary>
        /// xUnit builds a new instance for each fact, so every test starts with fresh
        /// AtlasDataWebService caches instead of caches filled by an earlier test.
        /// </summary>
        public PaymentTests() { TestAtlas.Use(); }

        /// <summary>
        /// The worker gets the same viewer that produced the transactions. A null frequency makes
        /// the worker estimate one, as the first fact's "You did not choose" explanation shows.
        /// </summary>
        static PaymentSchedule Schedule(TypeJur tj, string frequency, PayrollSources source, params BasicLiability[] rows)
        {
            var viewer = new TestPayrollViewer(source, rows);
            var transactions = Main.GetPaymentLiabilityTransactions(viewer, tj, new DateTime(2026, 1, 1));
            return PaymentWorker.GetPaymentWorker(tj, viewer).CreatePaymentSchedule(transactions, frequency, tj, TestAtlas.Eastern);
        }

        /// <summary>
        /// The two November payrolls share one December deadline, and the December 4 row falls into
        /// January, so one set of rows checks both grouping and the month boundary.
        /// </summary>
        static readonly BasicLiability[] November = {
            TestPayrollViewer.Row("Withholding", "US", new DateTime(2026, 11, 6), 1000),
            TestPayrollViewer.Row("Withholding", "US", new DateTime(2026, 11, 20), 1200),
            TestPayrollViewer.Row("Withholding", "US", new DateTime(2026, 12, 4), 300) };

        [Fact]
        public void FederalScheduleWithAnEstimatedFrequency()
        {
            var viewer = new TestPayrollViewer(PayrollSources.SyvetixOnlineDatabase, November);
            // Balance is a running total in check-date order: 1000, then 1000 + 1200 = 2200, then
            // 2200 + 300 = 2500.
            Assert.Equal(new[] { 1000m, 2200m, 2500m }, Main.GetPaymentLiabilityTransactions(viewer, Federal).Select(t => t.Balance));

            var schedule = Schedule(Federal, null, PayrollSources.SyvetixOnlineDatabase, November);

            // Monthly depositor: due the 15th of the next month, a banking day early, 11 AM Eastern.
            Assert.Equal(new[] { new DateTime(2026, 12, 14, 16, 0, 0), new DateTime(2027, 1, 14, 16, 0, 0) }, schedule.Select(d => d.DueDateUTC));
            // 2200 is the two November rows together, and the December row alone makes the second
            // deadline of 300.
            Assert.Equal(new[] { 2200m, 300m }, schedule.Select(d => d.AmountDue));
            var first = schedule[0];
            Assert.Equal("Monthly", first.underlyingTransactions[0].Frequency);
            Assert.StartsWith("You did not choose a payment frequency when you set up SyvetixOnline.com", first.underlyingTransactions[0].ExplanationFrequency);
            Assert.Contains("you are a Monthly Depositor", first.underlyingTransactions[0].ExplanationFrequency);
            Assert.Equal("12/14/2026 11:00 AM EST", first.DueDateString);
            Assert.Equal("Federal Withholding Liability of $2,200.00 (941-V) must be paid by 12/14/2026 11:00 AM EST.", first.BriefDescription);
            Assert.Equal("You owe $2,200.00 by 12/14/2026 11:00 AM EST for payroll run through 11/20/2026.", first.HTMLFriendlyTitle);
            Assert.Contains("$1,000.00 was withheld from taxable wages of $1,000.00 on 11/6/2026 and is due on 12/14/2026.", first.HTMLTableExplanation);
            Assert.Contains("</li><li>You must submit payment to Syvetix by 11AM EST", first.HTMLTableExplanation);
            Assert.Contains("<li>$1,200.00 was accrued from pay on 11/20/2026 and is due on 12/14/2026.", first.HTMLListExplanation);

            // Paying through November 10 covers the November 6 row. That leaves only the 1200 from
            // November 20 on the December deadline, while the schedule itself still holds both
            // deadlines.
            var pti = new PaymentTrackingInfo { Type = "Withholding", Jurisdiction = "US", LiabilityPaidThrough = new DateTime(2026, 11, 10), IsDirty = true };
            Assert.Equal(2, Main.CalculateIndividualPaymentSchedule(viewer, pti, TestAtlas.Eastern).Count);
            Assert.Equal(1200m, pti.NextDueAmount);
            Assert.Equal(new DateTime(2026, 12, 14, 16, 0, 0), pti.NextDueDateUTC);
            // Recalculating a row clears its IsDirty flag.
            Assert.False(pti.IsDirty);
        }

        [Fact]
        public void AChosenFrequencyMustBeAllowedAndIsWarnedWhenTheEstimateIsDueSooner()
        {
            // Assert.Throws matches only exactly System.Exception. Annual is not among the
            // Semi-Weekly, Monthly and Quarterly rows TestAtlas lists for US.
            Assert.Throws<Exception>(() => Schedule(Federal, "Annual", PayrollSources.SyvetixOnlineDatabase, November));

            var quarterly = Schedule(Federal, "Quarterly", PayrollSources.SyvetixOnlineDatabase, November[0]).Single();
            var transaction = quarterly.underlyingTransactions.Single();
            // The Sunday moves forward to Monday February 1 under the Next adjustment. The
            // database source then pulls it back one banking day to Friday January 29.
            Assert.Equal(new DateTime(2027, 1, 29, 16, 0, 0), quarterly.DueDateUTC); // Jan 31 is a Sunday
            Assert.Equal("You chose a payment frequency of 'Quarterly' when you set up SyvetixOnline.com to track this tax liability.", transaction.ExplanationFrequency);
            // The warning appears because the estimated Monthly frequency would make the same row
            // due December 14, earlier than the chosen quarterly date.
            Assert.StartsWith("Although you specified that your payment frequency was 'Quarterly' when you set up SyvetixOnline.com to track this tax liability, you perhaps should be paying on a 'Monthly' basis.  If so, this would mean that your payment would be due on 12/14/2026.", transaction.Warning);
            // When the chosen frequency matches the estimate, Warning stays null.
            Assert.Null(Schedule(Federal, "Monthly", PayrollSources.SyvetixOnlineDatabase, November[0])[0].underlyingTransactions[0].Warning);
        }

        [Fact]
        public void ANextDayPaymentRollsInEarlierLiabilitiesDueLater()
        {
            // The 150000 payroll pushes the balance past 100000. The 1000 from November 6, whose
            // own monthly date would be December 14, is rolled into that earlier next-day payment.
            var schedule = Schedule(Federal, "Monthly", PayrollSources.SyvetixOnlineDatabase,
                TestPayrollViewer.Row("Withholding", "US", new DateTime(2026, 11, 6), 1000),
                TestPayrollViewer.Row("Withholding", "US", new DateTime(2026, 11, 20), 150000));

            var deadline = schedule.Single();
            // Over $100,000: due the next banking day (Monday Nov 23), a banking day early.
            Assert.Equal(new DateTime(2026, 11, 20, 16, 0, 0), deadline.DueDateUTC);
            // 1000 + 150000 = 151000, so a single deadline carries both rows.
            Assert.Equal(151000m, deadline.AmountDue);
            // The rolled row explains the roll, and the row that triggered the next-day rule
            // quotes the combined balance.
            Assert.StartsWith("This payment has been rolled into a later liability", deadline.underlyingTransactions[0].ExplanationDueDate);
            Assert.Contains("balance of $151,000.00", deadline.underlyingTransactions[1].ExplanationDueDate);
        }

        [Fact]
        public void TheGSCSourcePaysTheAgencyOnItsOwnDueDate()
        {
            // These are the same November rows as the first fact, but from GSCDataSource. The date
            // stays on Tuesday December 15 with no banking-day pull-back, and the due-date string
            // has no time of day.
            var first = Schedule(Federal, null, PayrollSources.GSCDataSource, November)[0];
            Assert.Equal(new DateTime(2026, 12, 15, 16, 0, 0), first.DueDateUTC);
            Assert.Equal("12/15/2026", first.DueDateString);
            Assert.Contains("when you set up the Syvetix Center", first.underlyingTransactions[0].ExplanationFrequency);
            // The instruction to send payment by 11 AM appears only for the database source.
            Assert.DoesNotContain("You must submit payment to Syvetix", first.underlyingTransactions[0].ExplanationDueDate);

            // Each caller's worker keeps its own viewer when another caller asks for one.
            var online = new TestPayrollViewer(PayrollSources.SyvetixOnlineDatabase, November);
            var worker = PaymentWorker.GetPaymentWorker(Federal, online);
            PaymentWorker.GetPaymentWorker(Federal, new TestPayrollViewer(PayrollSources.GSCDataSource, November));
            // The worker obtained first must still report the source of its own viewer after the
            // second request for the same type/jurisdiction.
            Assert.Equal(PayrollSources.SyvetixOnlineDatabase, worker.CreatePaymentSchedule(Main.GetPaymentLiabilityTransactions(online, Federal), null, Federal, TestAtlas.Eastern)[0].PayrollSource);
        }

        [Fact]
        public void PaymentDueDatesMoveByTheFrequencysOwnWeekendRules()
        {
            // Maine's quarterly row moves Sunday due dates to Monday and leaves Saturday ones.
            var maine = new TypeJur("Withholding", "US-ME");
            var schedule = Schedule(maine, "Quarterly", PayrollSources.GSCDataSource,
                TestPayrollViewer.Row("Withholding", "US-ME", new DateTime(2026, 8, 7), 100),
                TestPayrollViewer.Row("Withholding", "US-ME", new DateTime(2026, 11, 6), 100));
            // August 7 is in the third quarter, due Saturday October 31. That date stays because
            // Maine has no Saturday adjustment, and it is 15:00 UTC because daylight time still
            // holds. November 6 is due Sunday January 31, which moves to Monday February 1 at
            // 16:00 UTC.
            Assert.Equal(new[] { new DateTime(2026, 10, 31, 15, 0, 0), new DateTime(2027, 2, 1, 16, 0, 0) }, schedule.Select(d => d.DueDateUTC));
            // The adjusted row's explanation ends with a fixed sentence, preceded by two spaces.
            Assert.EndsWith("  This due date has been adjusted because of a weekend.", schedule[1].underlyingTransactions[0].ExplanationDueDate);
        }

        [Fact]
        public void APullBackThatLandsOnAHolidayGoesToTheBankingDayBeforeIt()
        {
            // Due Monday Feb 15 2027, Presidents' Day: moved to Tuesday, then pulled back past the holiday.
            var deadline = Schedule(Federal, "Monthly", PayrollSources.SyvetixOnlineDatabase,
                TestPayrollViewer.Row("Withholding", "US", new DateTime(2027, 1, 8), 900)).Single();
            // Moving from Tuesday February 16 back one banking day skips the Monday holiday and
            // lands on Friday February 12.
            Assert.Equal(new DateTime(2027, 2, 12, 16, 0, 0), deadline.DueDateUTC);
            Assert.Contains("adjusted because of a holiday", deadline.underlyingTransactions[0].ExplanationDueDate);
        }

        /// <summary>
        /// Builds a one-row schedule: a single payroll of 100 from GSCDataSource. It returns the
        /// only transaction so a fact can read that row's period and due date.
        /// </summary>
        static TaxWithheldTransaction Due(string jurisdiction, string frequency, DateTime checkDate)
        {
            return Schedule(new TypeJur("Withholding", jurisdiction), frequency, PayrollSources.GSCDataSource, TestPayrollViewer.Row("Withholding", jurisdiction, checkDate, 100)).Single().underlyingTransactions.Single();
        }

        [Fact]
        public void StateAndLocalWorkersDueDatesAndPeriods()
        {
            // Due dates at 11 AM Eastern; these frequencies move nothing for weekends or holidays.
            Assert.Equal(new DateTime(2026, 11, 9, 16, 0, 0), Due("US-RI", "Daily", new DateTime(2026, 11, 6)).DueDate); // Friday: the next banking day
            var kentucky = Due("US-KY", "Twice-Monthly", new DateTime(2027, 1, 8));
            Assert.Equal(new DateTime(2027, 1, 31), kentucky.ReportingPeriodEndDate); // January is one period
            // The period runs through January 31 and is due February 10 at 11 AM EST.
            Assert.Equal(new DateTime(2027, 2, 10, 16, 0, 0), kentucky.DueDate);
            Assert.Equal(new DateTime(2027, 1, 15, 16, 0, 0), Due("US-OH-GermantownCity", "Quarterly", new DateTime(2026, 10, 9)).DueDate);
            // February 28 2027 is a Sunday. It stands because these frequencies carry no weekend
            // adjustment.
            Assert.Equal(new DateTime(2027, 2, 28, 16, 0, 0), Due("US-OH-XeniaCity", null, new DateTime(2027, 1, 8)).DueDate);
            var stLouis = Due("US-MO-St.Louis", "Quarter-Monthly", new DateTime(2026, 11, 10));
            // The November 10 payroll falls in a quarter-monthly period that begins November 8,
            // and that period is due November 18.
            Assert.Equal(new DateTime(2026, 11, 8), stLouis.ReportingPeriodStartDate);
            Assert.Equal(new DateTime(2026, 11, 18, 16, 0, 0), stLouis.DueDate);
            // A week from Saturday Dec 26 to Friday Jan 1 is cut at January 1.
            Assert.Equal(new DateTime(2027, 1, 1), Due("US-CO", "Weekly", new DateTime(2027, 1, 1)).ReportingPeriodStartDate);
        }

        [Fact]
        public void StateAndLocalWorkersPickTheirFrequencies()
        {
            // Arkansas: a liability from when the company was under a year old stays Monthly.
            var arkansas = new TypeJur("Withholding", "US-AR");
            var viewer = new TestPayrollViewer(PayrollSources.GSCDataSource, TestPayrollViewer.Row("Withholding", "US-AR", new DateTime(2025, 3, 6), 50), TestPayrollViewer.Row("Withholding", "US-AR", new DateTime(2025, 6, 5), 50));
            var schedule = PaymentWorker.GetPaymentWorker(arkansas, viewer).CreatePaymentSchedule(Main.GetPaymentLiabilityTransactions(viewer, arkansas), null, arkansas, TestAtlas.Eastern);
            // Frequency is set per transaction, so only the June 5 row is checked here.
            Assert.Equal("Monthly", schedule.SelectMany(d => d.underlyingTransactions).Single(t => t.TransactionDate == new DateTime(2025, 6, 5)).Frequency);

            // Arizona: $1,200 in each of the last four quarters averages $1,200, whatever the current quarter holds.
            var arizona = Schedule(new TypeJur("Withholding", "US-AZ"), null, PayrollSources.GSCDataSource,
                new[] { new DateTime(2025, 10, 10), new DateTime(2026, 1, 9), new DateTime(2026, 4, 10), new DateTime(2026, 7, 10) }.Select(d => TestPayrollViewer.Row("Withholding", "US-AZ", d, 1200))
                .Concat(new[] { TestPayrollViewer.Row("Withholding", "US-AZ", new DateTime(2026, 11, 6), 1500) }).ToArray());
            // The four rows of 1200 cover one quarter each, from the last quarter of 2025 through
            // the third of 2026. The 1500 row sits in the current quarter.
            var november = arizona.SelectMany(d => d.underlyingTransactions).Single(t => t.TransactionDate == new DateTime(2026, 11, 6));
            Assert.Equal("Quarterly", november.Frequency);
            Assert.Contains("You have withheld an average of $1,200.00 per quarter", november.ExplanationFrequency);

            // Madeira has its own worker: monthly by default.
            Assert.Equal("Monthly", Due("US-OH-MadeiraCity", null, new DateTime(2026, 11, 6)).Frequency);
        }

        [Fact]
        public void StateAndFederalWorkersPickTheirFrequencies()
        {
            // Over $50,000 in the federal lookback: Semi-Weekly; Tuesday's payroll is due Friday.
            var federal = Schedule(Federal, null, PayrollSources.SyvetixOnlineDatabase,
                TestPayrollViewer.Row("Withholding", "US", new DateTime(2024, 9, 6), 60000),
                TestPayrollViewer.Row("Withholding", "US", new DateTime(2026, 11, 10), 1000)).Last();
            Assert.Equal("Semi-Weekly", federal.underlyingTransactions[0].Frequency);
            // Friday November 13 is pulled back one banking day to Thursday November 12 for the
            // database source.
            Assert.Equal(new DateTime(2026, 11, 12, 16, 0, 0), federal.DueDateUTC);

            // Oregon follows the federal frequency and dates, except Quarterly: 30 days after the quarter.
            var oregon = new TypeJur("Withholding", "US-OR");
            var tuesday = TestPayrollViewer.Row("Withholding", "US-OR", new DateTime(2026, 11, 10), 80);
            Assert.Equal(new DateTime(2026, 11, 12, 16, 0, 0), Schedule(oregon, null, PayrollSources.SyvetixOnlineDatabase, tuesday)[0].DueDateUTC);
            // December 31 plus 30 days is Saturday January 30. It moves to Monday February 1 and
            // is then pulled back one banking day to Friday January 29.
            Assert.Equal(new DateTime(2027, 1, 29, 16, 0, 0), Schedule(oregon, "Quarterly", PayrollSources.SyvetixOnlineDatabase, tuesday)[0].DueDateUTC);

            // Maine: under $18,000 last year pays quarterly, otherwise semi-weekly.
            var maine = new TypeJur("Withholding", "US-ME");
            var may = TestPayrollViewer.Row("Withholding", "US-ME", new DateTime(2026, 5, 8), 100);
            // 5000 in 2025 stays under the 18000 threshold.
            var small = Schedule(maine, null, PayrollSources.SyvetixOnlineDatabase, TestPayrollViewer.Row("Withholding", "US-ME", new DateTime(2025, 6, 5), 5000), may).Last();
            Assert.Equal("Quarterly", small.underlyingTransactions[0].Frequency);
            // 15:00 UTC is 11 AM EDT, because July is in daylight time.
            Assert.Equal(new DateTime(2026, 7, 30, 15, 0, 0), small.DueDateUTC);
            // 20000 in 2025 crosses the threshold, so the same May row switches to Semi-Weekly.
            var large = Schedule(maine, null, PayrollSources.SyvetixOnlineDatabase, TestPayrollViewer.Row("Withholding", "US-ME", new DateTime(2025, 6, 5), 20000), may).Last();
            Assert.Equal("Semi-Weekly", large.underlyingTransactions[0].Frequency);
            Assert.Equal(new DateTime(2026, 5, 12, 15, 0, 0), large.DueDateUTC);
        }
    }
}
