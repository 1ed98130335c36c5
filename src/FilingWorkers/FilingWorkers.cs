/*
 * Finds, for one withholding jurisdiction per class, the next reporting period and its filing due
 * date after the most recent filed period. Each class overrides SupportsTJ to accept a single
 * TypeJur and GetFilingWorkerCalculations to fill a FilingWorkerCalculations using inherited date
 * helpers and payrollViewer. Every calculation takes the same path. It defaults a missing period
 * end to the first of the current year and requires Atlas filing information for the frequency. It
 * then picks the period that holds that end date, moves one period ahead if no liability remains
 * in it, and derives the end, due date and name from the chosen start. Classes differ only in
 * their due-date rules and accepted frequencies.
 */
using System;
using Syvetix.EFP.Common.Atlas;

namespace Syvetix.EFP.DeadlineCalculator.FilingWorkers
{
    /// <summary>
    /// Accepts quarterly and monthly frequencies only. Unlike every other worker here, its due date
    /// is a fixed count of calendar days after the period end rather than a day of the following
    /// month.
    /// </summary>
    internal class ALBirminghamWithholdingFilingWorker : FilingWorker
    {
        /// <summary>
        /// Returns true only when the == operator finds tj equal to the Withholding /
        /// US-AL-BirminghamCity pair built here.
        /// </summary>
        public override bool SupportsTJ(TypeJur tj)
        {
            return (tj == new TypeJur("Withholding", "US-AL-BirminghamCity"));
        }
        
        /// <summary>
        /// Returns null in two cases: Atlas has no filing for this jurisdiction and frequency, or
        /// the frequency is neither "Quarterly" nor "Monthly". Callers must handle a null result.
        /// </summary>
        protected override FilingWorkerCalculations GetFilingWorkerCalculations(TypeJur tj, string frequencyOfPaymentAssociatedWithThisFiling, DateTime periodEndDateOfMostRecentFiling, DateTime lastCheckDate)
        {
            // A DateTime.MinValue period end is replaced with the first of January of the current
            // year on the local clock, so results for that input depend on the year the code runs
            // in.
            if(periodEndDateOfMostRecentFiling == DateTime.MinValue)
                periodEndDateOfMostRecentFiling = new DateTime(DateTime.Now.Year, 1, 1);

            // A missing Atlas record for this jurisdiction and frequency ends the calculation with
            // null before any period math or liability query runs.
            EFiling atlasFiling = Main.GetSpecificAtlasFilingInformationFor(tj, frequencyOfPaymentAssociatedWithThisFiling);
            if(atlasFiling == null)
                return null;

            // Created only after both early-null exits, so a null return never leaves a partly
            // filled object behind.
            FilingWorkerCalculations calcs = new FilingWorkerCalculations();
            calcs.TJ = new TypeJur(tj.Type, tj.Jurisdiction);

            // The switch matches the frequency string exactly and case-sensitively, so "quarterly"
            // or "Semi-Monthly" fall to default and give null for this worker.
            switch (frequencyOfPaymentAssociatedWithThisFiling)
            {
                case "Quarterly":
                    // The candidate quarter is the one DTGetFirstDayOfQuarter derives from the
                    // last filed period end; the liability check below decides whether to keep it.
                    calcs.ReportingPeriodStart = DTGetFirstDayOfQuarter(periodEndDateOfMostRecentFiling);
                    // Sums withholding liability from the day after the last filed period end
                    // through the candidate quarter's last day; a total at or below zero moves the
                    // start one quarter ahead. The advance happens at most once, so the next
                    // quarter is returned even if it also has no liability. AddDays(1) throws
                    // ArgumentOutOfRangeException if the period end is DateTime.MaxValue.
                    if(payrollViewer.GetPaymentLiability(new TypeJur("Withholding", tj.Jurisdiction), periodEndDateOfMostRecentFiling.AddDays(1), DTGetLastDayOfQuarter(calcs.ReportingPeriodStart)) <= 0)
                        calcs.ReportingPeriodStart = DTGetFirstDayOfNextQuarter(calcs.ReportingPeriodStart);
                    // End, due date and name are all computed after the possible advance, so they
                    // describe the same quarter as the final start; computing them earlier would
                    // mix two quarters.
                    calcs.ReportingPeriodEnd = DTGetLastDayOfQuarter(calcs.ReportingPeriodStart);
                    // Adds 20 calendar days with no weekend or holiday shift. When the end is a
                    // month's last day, the result is always the 20th of the next month: a 30-day
                    // month ending on day 30 gives day 50, which is the 20th of the following
                    // month.
                    calcs.FilingDueDateUTC = calcs.ReportingPeriodEnd.AddDays(20);
                    calcs.FilingFrequency = "Quarterly";
                    // The quarter label is taken from the end date, which lies in the same quarter
                    // as the final start.
                    calcs.ReportingPeriodName = DTGetQuarterNameWithSuffixAndYear(calcs.ReportingPeriodEnd);
                    break;
                
                case "Monthly":
                    calcs.ReportingPeriodStart = DTGetFirstDayOfMonth(periodEndDateOfMostRecentFiling);
                    // Same keep-or-advance rule as the quarterly branch, applied to one month: the
                    // liability window runs from the day after the last filed end to the candidate
                    // month's last day.
                    if(payrollViewer.GetPaymentLiability(new TypeJur("Withholding", tj.Jurisdiction), periodEndDateOfMostRecentFiling.AddDays(1), DTGetLastDayOfMonth(calcs.ReportingPeriodStart)) <= 0)
                        calcs.ReportingPeriodStart = DTGetFirstDayOfNextMonth(calcs.ReportingPeriodStart);
                    calcs.ReportingPeriodEnd = DTGetLastDayOfMonth(calcs.ReportingPeriodStart);
                    // Uses the same 20-day offset as the quarterly branch; a February ending on
                    // the 28th gives day 48, the 20th of March.
                    calcs.FilingDueDateUTC = calcs.ReportingPeriodEnd.AddDays(20);
                    calcs.FilingFrequency = "Monthly";
                    // Monthly results get the fixed label "Monthly" rather than a month-specific
                    // name, so consecutive monthly results differ only in their dates.
                    calcs.ReportingPeriodName = "Monthly";
                    break;

                default:
                    return null;
            }

            return calcs;
		}
    }

    /// <summary>
    /// Both frequencies are due on the last day of the month after the period ends, as produced by
    /// DTGetLastDayOfNextMonth.
    /// </summary>
    internal class CODenverWithholdingFilingWorker : FilingWorker
    {
        /// <summary>
        /// Accepts only the Withholding / US-CO-Denver pair.
        /// </summary>
        public override bool SupportsTJ(TypeJur tj)
        {
            return (tj == new TypeJur("Withholding", "US-CO-Denver"));
        }
        
        protected override FilingWorkerCalculations GetFilingWorkerCalculations(TypeJur tj, string frequencyOfPaymentAssociatedWithThisFiling, DateTime periodEndDateOfMostRecentFiling, DateTime lastCheckDate)
        {
            if(periodEndDateOfMostRecentFiling == DateTime.MinValue)
                periodEndDateOfMostRecentFiling = new DateTime(DateTime.Now.Year, 1, 1);

            EFiling atlasFiling = Main.GetSpecificAtlasFilingInformationFor(tj, frequencyOfPaymentAssociatedWithThisFiling);
            if (atlasFiling == null)
                return null;

            FilingWorkerCalculations calcs = new FilingWorkerCalculations();
            calcs.TJ = new TypeJur(tj.Type, tj.Jurisdiction);

            switch (frequencyOfPaymentAssociatedWithThisFiling)
            {
                case "Quarterly":
                    calcs.ReportingPeriodStart = DTGetFirstDayOfQuarter(periodEndDateOfMostRecentFiling);
                    // The liability query is keyed to the Withholding type and the incoming
                    // jurisdiction, not to tj itself; for the one pair SupportsTJ accepts, the two
                    // are the same.
                    if (payrollViewer.GetPaymentLiability(new TypeJur("Withholding", tj.Jurisdiction), periodEndDateOfMostRecentFiling.AddDays(1), DTGetLastDayOfQuarter(calcs.ReportingPeriodStart)) <= 0)
                        calcs.ReportingPeriodStart = DTGetFirstDayOfNextQuarter(calcs.ReportingPeriodStart);

                    calcs.ReportingPeriodEnd = DTGetLastDayOfQuarter(calcs.ReportingPeriodStart);
                    // The deadline is tied to the calendar month after ReportingPeriodEnd, not to
                    // a day count, so a quarter is due at the end of the month after it closes.
                    calcs.FilingDueDateUTC = DTGetLastDayOfNextMonth(calcs.ReportingPeriodEnd);

                    calcs.FilingFrequency = "Quarterly";
                    calcs.ReportingPeriodName = DTGetQuarterNameWithSuffixAndYear(calcs.ReportingPeriodEnd);
                    break;

                case "Monthly":
                    calcs.ReportingPeriodStart = DTGetFirstDayOfMonth(periodEndDateOfMostRecentFiling);
                    if (payrollViewer.GetPaymentLiability(new TypeJur("Withholding", tj.Jurisdiction), periodEndDateOfMostRecentFiling.AddDays(1), DTGetLastDayOfMonth(calcs.ReportingPeriodStart)) <= 0)
                        calcs.ReportingPeriodStart = DTGetFirstDayOfNextMonth(calcs.ReportingPeriodStart);

                    calcs.ReportingPeriodEnd = DTGetLastDayOfMonth(calcs.ReportingPeriodStart);
                    // Monthly filings use the same month-end rule as quarterly ones, so the two
                    // frequencies differ only in period length.
                    calcs.FilingDueDateUTC = DTGetLastDayOfNextMonth(calcs.ReportingPeriodEnd);

                    calcs.FilingFrequency = "Monthly";
                    calcs.ReportingPeriodName = "Monthly";
                    break;

                default:
                    return null;
            }

            return calcs;
        }
    }


    /// <summary>
    /// Quarterly filings are due on the last day of the next month. Monthly filings are due on the
    /// 15th of the next month, set through the day argument to DTGetDayOfNextMonth.
    /// </summary>
    internal class OHCincinnatiWithholdingFilingWorker : FilingWorker
    {
        public override bool SupportsTJ(TypeJur tj)
        {
            // Accepts only the Withholding / US-OH-CincinnatiCity pair.
            return (tj == new TypeJur("Withholding", "US-OH-CincinnatiCity"));
        }

        protected override FilingWorkerCalculations GetFilingWorkerCalculations(TypeJur tj, string frequencyOfPaymentAssociatedWithThisFiling, DateTime periodEndDateOfMostRecentFiling, DateTime lastCheckDate)
        {
            if (periodEndDateOfMostRecentFiling == DateTime.MinValue)
                periodEndDateOfMostRecentFiling = new DateTime(DateTime.Now.Year, 1, 1);

            EFiling atlasFiling = Main.GetSpecificAtlasFilingInformationFor(tj, frequencyOfPaymentAssociatedWithThisFiling);
            if (atlasFiling == null)
                return null;

            FilingWorkerCalculations calcs = new FilingWorkerCalculations();
            calcs.TJ = new TypeJur(tj.Type, tj.Jurisdiction);

            switch (frequencyOfPaymentAssociatedWithThisFiling)
            {
                case "Quarterly":
                    calcs.ReportingPeriodStart = DTGetFirstDayOfQuarter(periodEndDateOfMostRecentFiling);
                    if (payrollViewer.GetPaymentLiability(new TypeJur("Withholding", tj.Jurisdiction), periodEndDateOfMostRecentFiling.AddDays(1), DTGetLastDayOfQuarter(calcs.ReportingPeriodStart)) <= 0)
                        calcs.ReportingPeriodStart = DTGetFirstDayOfNextQuarter(calcs.ReportingPeriodStart);

                    calcs.ReportingPeriodEnd = DTGetLastDayOfQuarter(calcs.ReportingPeriodStart);
                    // The quarterly deadline uses the month-end rule, unlike the monthly branch
                    // below.
                    calcs.FilingDueDateUTC = DTGetLastDayOfNextMonth(calcs.ReportingPeriodEnd);

                    calcs.FilingFrequency = "Quarterly";
                    calcs.ReportingPeriodName = DTGetQuarterNameWithSuffixAndYear(calcs.ReportingPeriodEnd);
                    break;

                case "Monthly":
                    calcs.ReportingPeriodStart = DTGetFirstDayOfMonth(periodEndDateOfMostRecentFiling);
                    if (payrollViewer.GetPaymentLiability(new TypeJur("Withholding", tj.Jurisdiction), periodEndDateOfMostRecentFiling.AddDays(1), DTGetLastDayOfMonth(calcs.ReportingPeriodStart)) <= 0)
                        calcs.ReportingPeriodStart = DTGetFirstDayOfNextMonth(calcs.ReportingPeriodStart);

                    calcs.ReportingPeriodEnd = DTGetLastDayOfMonth(calcs.ReportingPeriodStart);
                    // The day argument 15 gives the 15th of the month after the period end;
                    // changing it alters monthly deadlines only.
                    calcs.FilingDueDateUTC = DTGetDayOfNextMonth(calcs.ReportingPeriodEnd, 15);

                    calcs.FilingFrequency = "Monthly";
                    calcs.ReportingPeriodName = "Monthly";
                    break;

                default:
                    return null;
            }

            return calcs;
        }
    }


    /// <summary>
    /// Uses the same rules as the Cincinnati worker: quarterly filings are due on the last day of
    /// the next month, and monthly filings on the 15th of the next month.
    /// </summary>
    internal class OHBlueAshWithholdingFilingWorker : FilingWorker
    {
        public override bool SupportsTJ(TypeJur tj)
        {
            // Accepts only the Withholding / US-OH-BlueAshCity pair.
            return (tj == new TypeJur("Withholding", "US-OH-BlueAshCity"));
        }

        protected override FilingWorkerCalculations GetFilingWorkerCalculations(TypeJur tj, string frequencyOfPaymentAssociatedWithThisFiling, DateTime periodEndDateOfMostRecentFiling, DateTime lastCheckDate)
        {
            if (periodEndDateOfMostRecentFiling == DateTime.MinValue)
                periodEndDateOfMostRecentFiling = new DateTime(DateTime.Now.Year, 1, 1);

            EFiling atlasFiling = Main.GetSpecificAtlasFilingInformationFor(tj, frequencyOfPaymentAssociatedWithThisFiling);
            if (atlasFiling == null)
                return null;

            FilingWorkerCalculations calcs = new FilingWorkerCalculations();
            calcs.TJ = new TypeJur(tj.Type, tj.Jurisdiction);

            switch (frequencyOfPaymentAssociatedWithThisFiling)
            {
                case "Quarterly":
                    calcs.ReportingPeriodStart = DTGetFirstDayOfQuarter(periodEndDateOfMostRecentFiling);
                    if (payrollViewer.GetPaymentLiability(new TypeJur("Withholding", tj.Jurisdiction), periodEndDateOfMostRecentFiling.AddDays(1), DTGetLastDayOfQuarter(calcs.ReportingPeriodStart)) <= 0)
                        calcs.ReportingPeriodStart = DTGetFirstDayOfNextQuarter(calcs.ReportingPeriodStart);

                    calcs.ReportingPeriodEnd = DTGetLastDayOfQuarter(calcs.ReportingPeriodStart);
                    // Month-end deadline for quarterly filings.
                    calcs.FilingDueDateUTC = DTGetLastDayOfNextMonth(calcs.ReportingPeriodEnd);

                    calcs.FilingFrequency = "Quarterly";
                    calcs.ReportingPeriodName = DTGetQuarterNameWithSuffixAndYear(calcs.ReportingPeriodEnd);
                    break;

                case "Monthly":
                    calcs.ReportingPeriodStart = DTGetFirstDayOfMonth(periodEndDateOfMostRecentFiling);
                    if (payrollViewer.GetPaymentLiability(new TypeJur("Withholding", tj.Jurisdiction), periodEndDateOfMostRecentFiling.AddDays(1), DTGetLastDayOfMonth(calcs.ReportingPeriodStart)) <= 0)
                        calcs.ReportingPeriodStart = DTGetFirstDayOfNextMonth(calcs.ReportingPeriodStart);

                    calcs.ReportingPeriodEnd = DTGetLastDayOfMonth(calcs.ReportingPeriodStart);
                    // Mid-month deadline for monthly filings, on the 15th of the month after the
                    // period end.
                    calcs.FilingDueDateUTC = DTGetDayOfNextMonth(calcs.ReportingPeriodEnd, 15);

                    calcs.FilingFrequency = "Monthly";
                    calcs.ReportingPeriodName = "Monthly";
                    break;

                default:
                    return null;
            }

            return calcs;
        }
    }


    /// <summary>
    /// Both frequencies are due on the last day of the month after the period ends, the same rule
    /// as the Denver and Madeira workers.
    /// </summary>
    internal class OHClydeWithholdingFilingWorker : FilingWorker
    {
        public override bool SupportsTJ(TypeJur tj)
        {
            // Accepts only the Withholding / US-OH-ClydeCity pair.
            return (tj == new TypeJur("Withholding", "US-OH-ClydeCity"));
        }

        protected override FilingWorkerCalculations GetFilingWorkerCalculations(TypeJur tj, string frequencyOfPaymentAssociatedWithThisFiling, DateTime periodEndDateOfMostRecentFiling, DateTime lastCheckDate)
        {
            if (periodEndDateOfMostRecentFiling == DateTime.MinValue)
                periodEndDateOfMostRecentFiling = new DateTime(DateTime.Now.Year, 1, 1);

            EFiling atlasFiling = Main.GetSpecificAtlasFilingInformationFor(tj, frequencyOfPaymentAssociatedWithThisFiling);
            if (atlasFiling == null)
                return null;

            FilingWorkerCalculations calcs = new FilingWorkerCalculations();
            calcs.TJ = new TypeJur(tj.Type, tj.Jurisdiction);

            switch (frequencyOfPaymentAssociatedWithThisFiling)
            {
                case "Quarterly":
                    calcs.ReportingPeriodStart = DTGetFirstDayOfQuarter(periodEndDateOfMostRecentFiling);
                    if (payrollViewer.GetPaymentLiability(new TypeJur("Withholding", tj.Jurisdiction), periodEndDateOfMostRecentFiling.AddDays(1), DTGetLastDayOfQuarter(calcs.ReportingPeriodStart)) <= 0)
                        calcs.ReportingPeriodStart = DTGetFirstDayOfNextQuarter(calcs.ReportingPeriodStart);

                    calcs.ReportingPeriodEnd = DTGetLastDayOfQuarter(calcs.ReportingPeriodStart);
                    // Quarterly deadline: last day of the month after the quarter's end.
                    calcs.FilingDueDateUTC = DTGetLastDayOfNextMonth(calcs.ReportingPeriodEnd);

                    calcs.FilingFrequency = "Quarterly";
                    calcs.ReportingPeriodName = DTGetQuarterNameWithSuffixAndYear(calcs.ReportingPeriodEnd);
                    break;

                case "Monthly":
                    calcs.ReportingPeriodStart = DTGetFirstDayOfMonth(periodEndDateOfMostRecentFiling);
                    if (payrollViewer.GetPaymentLiability(new TypeJur("Withholding", tj.Jurisdiction), periodEndDateOfMostRecentFiling.AddDays(1), DTGetLastDayOfMonth(calcs.ReportingPeriodStart)) <= 0)
                        calcs.ReportingPeriodStart = DTGetFirstDayOfNextMonth(calcs.ReportingPeriodStart);

                    calcs.ReportingPeriodEnd = DTGetLastDayOfMonth(calcs.ReportingPeriodStart);
                    // Monthly deadline: last day of the month after the month's end, matching the
                    // quarterly rule.
                    calcs.FilingDueDateUTC = DTGetLastDayOfNextMonth(calcs.ReportingPeriodEnd);

                    calcs.FilingFrequency = "Monthly";
                    calcs.ReportingPeriodName = "Monthly";
                    break;

                default:
                    return null;
            }

            return calcs;
        }
    }


    /// <summary>
    /// Both frequencies are due on the 15th of the month after the period ends, a rule shared with
    /// the Franklin worker.
    /// </summary>
    internal class OHGermantownWithholdingFilingWorker : FilingWorker
    {
        public override bool SupportsTJ(TypeJur tj)
        {
            // Accepts only the Withholding / US-OH-GermantownCity pair.
            return (tj == new TypeJur("Withholding", "US-OH-GermantownCity"));
        }

        protected override FilingWorkerCalculations GetFilingWorkerCalculations(TypeJur tj, string frequencyOfPaymentAssociatedWithThisFiling, DateTime periodEndDateOfMostRecentFiling, DateTime lastCheckDate)
        {
            if (periodEndDateOfMostRecentFiling == DateTime.MinValue)
                periodEndDateOfMostRecentFiling = new DateTime(DateTime.Now.Year, 1, 1);

            EFiling atlasFiling = Main.GetSpecificAtlasFilingInformationFor(tj, frequencyOfPaymentAssociatedWithThisFiling);
            if (atlasFiling == null)
                return null;

            FilingWorkerCalculations calcs = new FilingWorkerCalculations();
            calcs.TJ = new TypeJur(tj.Type, tj.Jurisdiction);

            switch (frequencyOfPaymentAssociatedWithThisFiling)
            {
                case "Quarterly":
                    calcs.ReportingPeriodStart = DTGetFirstDayOfQuarter(periodEndDateOfMostRecentFiling);
                    if (payrollViewer.GetPaymentLiability(new TypeJur("Withholding", tj.Jurisdiction), periodEndDateOfMostRecentFiling.AddDays(1), DTGetLastDayOfQuarter(calcs.ReportingPeriodStart)) <= 0)
                        calcs.ReportingPeriodStart = DTGetFirstDayOfNextQuarter(calcs.ReportingPeriodStart);

                    calcs.ReportingPeriodEnd = DTGetLastDayOfQuarter(calcs.ReportingPeriodStart);
                    // Quarterly filings here are due mid-month, earlier than under the month-end
                    // quarterly rule used by Denver, Cincinnati, Blue Ash, Clyde, Miamisburg and
                    // Madeira.
                    calcs.FilingDueDateUTC = DTGetDayOfNextMonth(calcs.ReportingPeriodEnd, 15);

                    calcs.FilingFrequency = "Quarterly";
                    calcs.ReportingPeriodName = DTGetQuarterNameWithSuffixAndYear(calcs.ReportingPeriodEnd);
                    break;

                case "Monthly":
                    calcs.ReportingPeriodStart = DTGetFirstDayOfMonth(periodEndDateOfMostRecentFiling);
                    if (payrollViewer.GetPaymentLiability(new TypeJur("Withholding", tj.Jurisdiction), periodEndDateOfMostRecentFiling.AddDays(1), DTGetLastDayOfMonth(calcs.ReportingPeriodStart)) <= 0)
                        calcs.ReportingPeriodStart = DTGetFirstDayOfNextMonth(calcs.ReportingPeriodStart);

                    calcs.ReportingPeriodEnd = DTGetLastDayOfMonth(calcs.ReportingPeriodStart);
                    // The monthly deadline matches the quarterly one: the 15th of the month after
                    // the period end.
                    calcs.FilingDueDateUTC = DTGetDayOfNextMonth(calcs.ReportingPeriodEnd, 15);

                    calcs.FilingFrequency = "Monthly";
                    calcs.ReportingPeriodName = "Monthly";
                    break;

                default:
                    return null;
            }

            return calcs;
        }
    }


    /// <summary>
    /// The only worker here that also accepts "Semi-Monthly". Quarterly filings are due on the last
    /// day of the next month, monthly filings on the 15th of the next month, and semi-monthly
    /// filings a count of banking days after the period end.
    /// </summary>
    internal class OHMiamisburgWithholdingFilingWorker : FilingWorker
    {
        public override bool SupportsTJ(TypeJur tj)
        {
            // Accepts only the Withholding / US-OH-MiamisburgCity pair.
            return (tj == new TypeJur("Withholding", "US-OH-MiamisburgCity"));
        }

        protected override FilingWorkerCalculations GetFilingWorkerCalculations(TypeJur tj, string frequencyOfPaymentAssociatedWithThisFiling, DateTime periodEndDateOfMostRecentFiling, DateTime lastCheckDate)
        {
            if (periodEndDateOfMostRecentFiling == DateTime.MinValue)
                periodEndDateOfMostRecentFiling = new DateTime(DateTime.Now.Year, 1, 1);

            EFiling atlasFiling = Main.GetSpecificAtlasFilingInformationFor(tj, frequencyOfPaymentAssociatedWithThisFiling);
            if (atlasFiling == null)
                return null;

            FilingWorkerCalculations calcs = new FilingWorkerCalculations();
            calcs.TJ = new TypeJur(tj.Type, tj.Jurisdiction);

            switch (frequencyOfPaymentAssociatedWithThisFiling)
            {
                case "Quarterly":
                    calcs.ReportingPeriodStart = DTGetFirstDayOfQuarter(periodEndDateOfMostRecentFiling);
                    if (payrollViewer.GetPaymentLiability(new TypeJur("Withholding", tj.Jurisdiction), periodEndDateOfMostRecentFiling.AddDays(1), DTGetLastDayOfQuarter(calcs.ReportingPeriodStart)) <= 0)
                        calcs.ReportingPeriodStart = DTGetFirstDayOfNextQuarter(calcs.ReportingPeriodStart);

                    calcs.ReportingPeriodEnd = DTGetLastDayOfQuarter(calcs.ReportingPeriodStart);
                    calcs.FilingDueDateUTC = DTGetLastDayOfNextMonth(calcs.ReportingPeriodEnd);

                    calcs.FilingFrequency = "Quarterly";
                    calcs.ReportingPeriodName = DTGetQuarterNameWithSuffixAndYear(calcs.ReportingPeriodEnd);
                    break;

                case "Monthly":
                    calcs.ReportingPeriodStart = DTGetFirstDayOfMonth(periodEndDateOfMostRecentFiling);
                    if (payrollViewer.GetPaymentLiability(new TypeJur("Withholding", tj.Jurisdiction), periodEndDateOfMostRecentFiling.AddDays(1), DTGetLastDayOfMonth(calcs.ReportingPeriodStart)) <= 0)
                        calcs.ReportingPeriodStart = DTGetFirstDayOfNextMonth(calcs.ReportingPeriodStart);

                    calcs.ReportingPeriodEnd = DTGetLastDayOfMonth(calcs.ReportingPeriodStart);
                    // Monthly deadline is the 15th of the next month, while quarterly uses
                    // month-end.
                    calcs.FilingDueDateUTC = DTGetDayOfNextMonth(calcs.ReportingPeriodEnd, 15);

                    calcs.FilingFrequency = "Monthly";
                    calcs.ReportingPeriodName = "Monthly";
                    break;

                case "Semi-Monthly":
                    // Semi-monthly periods follow the same start, check and advance pattern, using
                    // the semi-monthly helpers in place of the quarter or month ones.
                    calcs.ReportingPeriodStart = DTGetFirstDayOfSemiMonthlyPeriod(periodEndDateOfMostRecentFiling);
                    // The liability window runs from the day after the last filed end to the
                    // candidate half-month's last day; a total of zero or less advances one
                    // half-month, once at most.
                    if (payrollViewer.GetPaymentLiability(new TypeJur("Withholding", tj.Jurisdiction), periodEndDateOfMostRecentFiling.AddDays(1), DTGetLastDayOfSemiMonthlyPeriod(calcs.ReportingPeriodStart)) <= 0)
                        calcs.ReportingPeriodStart = DTGetFirstDayOfNextSemiMonthlyPeriod(calcs.ReportingPeriodStart);

                    calcs.ReportingPeriodEnd = DTGetLastDayOfSemiMonthlyPeriod(calcs.ReportingPeriodStart);
                    // The due date is five banking days after the period end. tj is passed so
                    // DTAddBankingDays receives the jurisdiction; which days count as banking days
                    // is decided inside that helper.
                    calcs.FilingDueDateUTC = DTAddBankingDays(calcs.ReportingPeriodEnd, 5, tj);

                    calcs.FilingFrequency = "Semi-Monthly";
                    // The label is the fixed word "Semi-Monthly", matching FilingFrequency, in the
                    // same way as the monthly branches.
                    calcs.ReportingPeriodName = "Semi-Monthly";
                    break;

                default:
                    return null;
            }

            return calcs;
        }
    }


    /// <summary>
    /// Both frequencies are due on the last day of the month after the period ends, the same rule
    /// as the Clyde and Denver workers.
    /// </summary>
    internal class OHMadeiraWithholdingFilingWorker : FilingWorker
    {
        public override bool SupportsTJ(TypeJur tj)
        {
            // Accepts only the Withholding / US-OH-MadeiraCity pair.
            return (tj == new TypeJur("Withholding", "US-OH-MadeiraCity"));
        }

        protected override FilingWorkerCalculations GetFilingWorkerCalculations(TypeJur tj, string frequencyOfPaymentAssociatedWithThisFiling, DateTime periodEndDateOfMostRecentFiling, DateTime lastCheckDate)
        {
            if (periodEndDateOfMostRecentFiling == DateTime.MinValue)
                periodEndDateOfMostRecentFiling = new DateTime(DateTime.Now.Year, 1, 1);

            EFiling atlasFiling = Main.GetSpecificAtlasFilingInformationFor(tj, frequencyOfPaymentAssociatedWithThisFiling);
            if (atlasFiling == null)
                return null;

            FilingWorkerCalculations calcs = new FilingWorkerCalculations();
            calcs.TJ = new TypeJur(tj.Type, tj.Jurisdiction);

            switch (frequencyOfPaymentAssociatedWithThisFiling)
            {
                case "Quarterly":
                    calcs.ReportingPeriodStart = DTGetFirstDayOfQuarter(periodEndDateOfMostRecentFiling);
                    if (payrollViewer.GetPaymentLiability(new TypeJur("Withholding", tj.Jurisdiction), periodEndDateOfMostRecentFiling.AddDays(1), DTGetLastDayOfQuarter(calcs.ReportingPeriodStart)) <= 0)
                        calcs.ReportingPeriodStart = DTGetFirstDayOfNextQuarter(calcs.ReportingPeriodStart);

                    calcs.ReportingPeriodEnd = DTGetLastDayOfQuarter(calcs.ReportingPeriodStart);
                    // Quarterly deadline: end of the month after the quarter closes.
                    calcs.FilingDueDateUTC = DTGetLastDayOfNextMonth(calcs.ReportingPeriodEnd);

                    calcs.FilingFrequency = "Quarterly";
                    calcs.ReportingPeriodName = DTGetQuarterNameWithSuffixAndYear(calcs.ReportingPeriodEnd);
                    break;

                case "Monthly":
                    calcs.ReportingPeriodStart = DTGetFirstDayOfMonth(periodEndDateOfMostRecentFiling);
                    if (payrollViewer.GetPaymentLiability(new TypeJur("Withholding", tj.Jurisdiction), periodEndDateOfMostRecentFiling.AddDays(1), DTGetLastDayOfMonth(calcs.ReportingPeriodStart)) <= 0)
                        calcs.ReportingPeriodStart = DTGetFirstDayOfNextMonth(calcs.ReportingPeriodStart);

                    calcs.ReportingPeriodEnd = DTGetLastDayOfMonth(calcs.ReportingPeriodStart);
                    // Monthly deadline: end of the month after the month closes.
                    calcs.FilingDueDateUTC = DTGetLastDayOfNextMonth(calcs.ReportingPeriodEnd);

                    calcs.FilingFrequency = "Monthly";
                    calcs.ReportingPeriodName = "Monthly";
                    break;

                default:
                    return null;
            }

            return calcs;
        }
    }


    /// <summary>
    /// Both frequencies are due on the 15th of the month after the period ends, the same rule as
    /// the Germantown worker.
    /// </summary>
    internal class OHFranklinWithholdingFilingWorker : FilingWorker
    {
        public override bool SupportsTJ(TypeJur tj)
        {
            // Accepts only the Withholding / US-OH-FranklinCity pair.
            return (tj == new TypeJur("Withholding", "US-OH-FranklinCity"));
        }

        protected override FilingWorkerCalculations GetFilingWorkerCalculations(TypeJur tj, string frequencyOfPaymentAssociatedWithThisFiling, DateTime periodEndDateOfMostRecentFiling, DateTime lastCheckDate)
        {
            if (periodEndDateOfMostRecentFiling == DateTime.MinValue)
                periodEndDateOfMostRecentFiling = new DateTime(DateTime.Now.Year, 1, 1);

            EFiling atlasFiling = Main.GetSpecificAtlasFilingInformationFor(tj, frequencyOfPaymentAssociatedWithThisFiling);
            if (atlasFiling == null)
                return null;

            FilingWorkerCalculations calcs = new FilingWorkerCalculations();
            calcs.TJ = new TypeJur(tj.Type, tj.Jurisdiction);

            switch (frequencyOfPaymentAssociatedWithThisFiling)
            {
                case "Quarterly":
                    calcs.ReportingPeriodStart = DTGetFirstDayOfQuarter(periodEndDateOfMostRecentFiling);
                    if (payrollViewer.GetPaymentLiability(new TypeJur("Withholding", tj.Jurisdiction), periodEndDateOfMostRecentFiling.AddDays(1), DTGetLastDayOfQuarter(calcs.ReportingPeriodStart)) <= 0)
                        calcs.ReportingPeriodStart = DTGetFirstDayOfNextQuarter(calcs.ReportingPeriodStart);

                    calcs.ReportingPeriodEnd = DTGetLastDayOfQuarter(calcs.ReportingPeriodStart);
                    // Quarterly filings use the mid-month rule, the 15th of the month after the
                    // quarter's end.
                    calcs.FilingDueDateUTC = DTGetDayOfNextMonth(calcs.ReportingPeriodEnd, 15);

                    calcs.FilingFrequency = "Quarterly";
                    calcs.ReportingPeriodName = DTGetQuarterNameWithSuffixAndYear(calcs.ReportingPeriodEnd);
                    break;

                case "Monthly":
                    calcs.ReportingPeriodStart = DTGetFirstDayOfMonth(periodEndDateOfMostRecentFiling);
                    if (payrollViewer.GetPaymentLiability(new TypeJur("Withholding", tj.Jurisdiction), periodEndDateOfMostRecentFiling.AddDays(1), DTGetLastDayOfMonth(calcs.ReportingPeriodStart)) <= 0)
                        calcs.ReportingPeriodStart = DTGetFirstDayOfNextMonth(calcs.ReportingPeriodStart);

                    calcs.ReportingPeriodEnd = DTGetLastDayOfMonth(calcs.ReportingPeriodStart);
                    // Monthly filings use the same mid-month rule as quarterly ones here.
                    calcs.FilingDueDateUTC = DTGetDayOfNextMonth(calcs.ReportingPeriodEnd, 15);

                    calcs.FilingFrequency = "Monthly";
                    calcs.ReportingPeriodName = "Monthly";
                    break;

                default:
                    return null;
            }

            // Reached only through a matched case, so every non-null result has start, end, due
            // date, frequency and name set.
            return calcs;
        }
    }
}
