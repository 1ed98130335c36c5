/*
 * Local withholding rules are implemented as one PaymentWorker subclass per city, and each
 * subclass claims a single TypeJur through SupportsTJ. DetermineFrequencyForLiability writes a
 * Frequency string and an explanation onto the TaxWithheldTransaction. Some cities use a fixed
 * frequency; others compare past liability totals, obtained from inherited helpers, against dollar
 * thresholds. CalculateActualDueDate then reads that Frequency string and fills in the reporting
 * period, the due date and the due-date explanation. It returns false, changing nothing, for any
 * frequency it does not handle. The classes share no state with one another; apart from the
 * transaction passed in, they touch only the inherited payrollViewer field, which their write-only
 * PayrollViewer property sets.
 */
using System;
using Syvetix.EFP.DeadlineCalculator.PayrollViewer;

namespace Syvetix.EFP.DeadlineCalculator.PaymentWorkers
{
    /// <summary>
    /// Frequency depends on whether any month of the previous calendar year had a liability over
    /// $50. Due dates fall a fixed 20 days after a period-end date.
    /// </summary>
    public class ALBirminghamLocalWithholdingPaymentWorker : PaymentWorker
    {

        /// <summary>
        /// The property is write-only and only stores the viewer in the inherited payrollViewer
        /// field, where the base class's liability lookups can reach it.
        /// </summary>
        public IPayrollViewer PayrollViewer
        {
            set { payrollViewer = value; }
        }
        /// <summary>
        /// Only the Withholding tax type paired with the US-AL-BirminghamCity jurisdiction is
        /// accepted; any other pairing returns false.
        /// </summary>
        public override bool SupportsTJ(TypeJur tj)
        {
            return tj == new TypeJur("Withholding", "US-AL-BirminghamCity");
        }

        public override void DetermineFrequencyForLiability(TaxWithheldTransaction liability)
        {
            // The check is made with a newly built Birmingham TypeJur rather than liability.TJ,
            // anchored on the transaction date.
            bool hasAMonthlyLiability = HasHadAMonthlyLiabilityOver50DollarsDuringLastCalendarYear(liability.TransactionDate, new TypeJur("Withholding", "US-AL-BirminghamCity"));
            // No monthly liability over $50 gives Quarterly. A single such month anywhere in the
            // year is enough to give Monthly.
            if (!hasAMonthlyLiability)
            {
                liability.Frequency = "Quarterly";
                liability.ExplanationFrequency = "AL Birmingham requires that you make payments quarterly if you did not have a monthly liability over $50 during the last calendar year";
            }
            else
            {
                liability.Frequency = "Monthly";
                liability.ExplanationFrequency = "AL Birmingham requires that you make payments monthly if you had at least one monthly liability over $50 during the last calendar year";
            }
        }

        /// <summary>
        /// The result tells the caller whether this worker recognised the Frequency string set
        /// earlier by DetermineFrequencyForLiability.
        /// </summary>
        protected override bool CalculateActualDueDate(TaxWithheldTransaction liability)
        {
            if (liability.Frequency == "Quarterly")
            {
                // The due date is 20 calendar days after the date DTGetLastDayOfQuarter returns
                // for the transaction date. Weekends and holidays are not skipped here.
                liability.DueDate = DTGetLastDayOfQuarter(liability.TransactionDate).AddDays(20);
                liability.ExplanationDueDate = "OH local jurisdiction quarterly withholding filings are always due the last day of the month following the quarter.";
                FillWithQuarterlyReportingPeriodDates(liability);
                return true;
            }
            else if (liability.Frequency == "Monthly")
            {
                // The monthly case uses the same 20-day offset, applied to DTGetLastDayOfMonth
                // instead of the quarter end.
                liability.DueDate = DTGetLastDayOfMonth(liability.TransactionDate).AddDays(20);
                liability.ExplanationDueDate = "Filings are always due the 15th day of the next month.";
                FillWithMonthlyReportingPeriodDates(liability);
                return true;
            }
            // String comparison in C# is case-sensitive, so a value such as "monthly" in lower
            // case also ends up here and returns false.
            return false;
        }
    }

    /// <summary>
    /// Frequency is always set to Monthly without looking at any payroll history.
    /// </summary>
    public class CODenverLocalWithholdingPaymentWorker : PaymentWorker
    {

        public IPayrollViewer PayrollViewer
        {
            set { payrollViewer = value; }
        }
        public override bool SupportsTJ(TypeJur tj)
        {
            return tj == new TypeJur("Withholding", "US-CO-Denver");
        }

        /// <summary>
        /// No liability data is read, so the same answer comes back for every transaction.
        /// </summary>
        public override void DetermineFrequencyForLiability(TaxWithheldTransaction liability)
        {
            liability.Frequency = "Monthly";
            liability.ExplanationFrequency = "The default withholding payments frequency is monthly if you have 10 or more employees";
        }

        protected override bool CalculateActualDueDate(TaxWithheldTransaction liability)
        {
            // DetermineFrequencyForLiability in this class never sets Quarterly, so this branch
            // applies only when Frequency has been assigned by other code.
            if (liability.Frequency == "Quarterly")
            {
                FillWithQuarterlyReportingPeriodDates(liability);
                // The fill call runs first because this line reads ReportingPeriodEndDate.
                // Swapping the two lines would base the due date on whatever end date the
                // liability already held.
                liability.DueDate = DTGetLastDayOfNextMonth(liability.ReportingPeriodEndDate);
                liability.ExplanationDueDate = "Denver quarterly withholding payments are due at the end of the month after the quarter";
                return true;
            }
            else if (liability.Frequency == "Monthly")
            {
                FillWithMonthlyReportingPeriodDates(liability);
                // Both branches take the due date from DTGetLastDayOfNextMonth applied to the
                // period end. The only difference between them is which fill helper sets that end.
                liability.DueDate = DTGetLastDayOfNextMonth(liability.ReportingPeriodEndDate);
                liability.ExplanationDueDate = "Denver monthly withholding payments are due on the 15th day of the following month for the first two months of the quarter.   Payments are due on the last day of the following month for the last month of the quarter.";
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// Frequency is fixed at Quarterly, and only the Quarterly branch is handled when computing due
    /// dates.
    /// </summary>
    public class MIJacksonidentLocalWithholdingPaymentWorker : PaymentWorker
    {

        public IPayrollViewer PayrollViewer
        {
            set { payrollViewer = value; }
        }
        public override bool SupportsTJ(TypeJur tj)
        {
            return tj == new TypeJur("Withholding", "US-MI-Jacksonident");
        }

        /// <summary>
        /// No history lookup is done; every liability for this jurisdiction is reported quarterly.
        /// </summary>
        public override void DetermineFrequencyForLiability(TaxWithheldTransaction liability)
        {
            liability.Frequency = "Quarterly";
            liability.ExplanationFrequency = "Jacksonident withholding payments are due quarterly";
        }

        protected override bool CalculateActualDueDate(TaxWithheldTransaction liability)
        {
            if (liability.Frequency == "Quarterly")
            {
                // The reporting period is filled before the due date because the due date is
                // derived from ReportingPeriodEndDate.
                FillWithQuarterlyReportingPeriodDates(liability);
                liability.DueDate = DTGetLastDayOfNextMonth(liability.ReportingPeriodEndDate);
                liability.ExplanationDueDate = "Jacksonidnent withholding payments are always due the 30 days after the end of the filing period.";
                return true;
            }
            // Because only Quarterly is handled, Monthly or any other value returns false and
            // leaves the dates unset.
            return false;
        }
    }



    /// <summary>
    /// Frequency defaults to Monthly, but due-date logic also handles Quarterly and Quarter-Monthly
    /// values assigned elsewhere. Monthly due dates differ for the last month of each calendar
    /// quarter.
    /// </summary>
    public class MOKansasCityLocalWithholdingPaymentWorker : PaymentWorker
    {

        public IPayrollViewer PayrollViewer
        {
            set { payrollViewer = value; }
        }
        public override bool SupportsTJ(TypeJur tj)
        {
            return tj == new TypeJur("Withholding", "US-MO-KansasCity");
        }

        public override void DetermineFrequencyForLiability(TaxWithheldTransaction liability)
        {
            liability.Frequency = "Monthly";
            liability.ExplanationFrequency = "The default withholding payments frequency is monthly";
        }

        /// <summary>
        /// Three Frequency strings are recognised here. Quarter-Monthly is the only branch that
        /// computes its reporting period inline rather than through a fill helper.
        /// </summary>
        protected override bool CalculateActualDueDate(TaxWithheldTransaction liability)
        {
            if (liability.Frequency == "Quarterly")
            {
                FillWithQuarterlyReportingPeriodDates(liability);
                liability.DueDate = DTGetLastDayOfNextMonth(liability.ReportingPeriodEndDate);
                liability.ExplanationDueDate = "Kansas City quarterly withholding payments are due at the end of the month after the quarter";
                return true;
            }
            else if (liability.Frequency == "Monthly")
            {
                // The period must be filled first, since both the due date and the quarter-end
                // test below read ReportingPeriodEndDate.
                FillWithMonthlyReportingPeriodDates(liability);
                // This 15th-of-next-month date is provisional and is overwritten when the period
                // ends in a quarter's final month.
                liability.DueDate = DTGetDayOfNextMonth(liability.ReportingPeriodEndDate, 15);
                // Month % 3 is 0 only for March, June, September and December. For example, a May
                // period gives 5 % 3 = 2 and keeps the 15th, while a June period gives 0 and
                // switches to the last-day result.
                if ((liability.ReportingPeriodEndDate.Month % 3) == 0)
                {
                    liability.DueDate = DTGetLastDayOfNextMonth(liability.ReportingPeriodEndDate);
                }
                liability.ExplanationDueDate = "Kansas City monthly withholding payments are due on the 15th day of the following month for the first two months of the quarter.   Payments are due on the last day of the following month for the last month of the quarter.";
                return true;
            }
            else if (liability.Frequency == "Quarter-Monthly")
            {
                // The four ranges together cover every day from 1 to 31, so every transaction date
                // lands in exactly one period. For example, 20 November falls in 16–22 November.
                if (liability.TransactionDate.Day >= 1 && liability.TransactionDate.Day <= 7)
                {
                    liability.ReportingPeriodStartDate = new DateTime(liability.TransactionDate.Year, liability.TransactionDate.Month, 1);
                    liability.ReportingPeriodEndDate = new DateTime(liability.TransactionDate.Year, liability.TransactionDate.Month, 7);
                }
                else if (liability.TransactionDate.Day >= 8 && liability.TransactionDate.Day <= 15)
                {
                    liability.ReportingPeriodStartDate = new DateTime(liability.TransactionDate.Year, liability.TransactionDate.Month, 8);
                    liability.ReportingPeriodEndDate = new DateTime(liability.TransactionDate.Year, liability.TransactionDate.Month, 15);
                }
                else if (liability.TransactionDate.Day >= 16 && liability.TransactionDate.Day <= 22)
                {
                    liability.ReportingPeriodStartDate = new DateTime(liability.TransactionDate.Year, liability.TransactionDate.Month, 16);
                    liability.ReportingPeriodEndDate = new DateTime(liability.TransactionDate.Year, liability.TransactionDate.Month, 22);
                }
                else if (liability.TransactionDate.Day >= 23)
                {
                    // The last period runs from the 23rd to the month's actual length, taken from
                    // DateTime.DaysInMonth. February 2024 therefore ends on the 29th and April on
                    // the 30th.
                    liability.ReportingPeriodStartDate = new DateTime(liability.TransactionDate.Year, liability.TransactionDate.Month, 23);
                    liability.ReportingPeriodEndDate = new DateTime(liability.TransactionDate.Year, liability.TransactionDate.Month, DateTime.DaysInMonth(liability.TransactionDate.Year, liability.TransactionDate.Month));
                }
                // The due date is three calendar days after the period end, and AddDays rolls
                // across month and year boundaries. A 23–31 December period is due 3 January; 8–15
                // June is due 18 June.
                liability.DueDate = liability.ReportingPeriodEndDate.AddDays(3);
                liability.ExplanationDueDate = "Kansas City quarter-montly withholding payments are due 3 days after the end of the period.";
                return true;
            }

            return false;
        }
    }


    /// <summary>
    /// The rules are the same as for Kansas City. The difference is that the quarter-monthly period
    /// bounds are found with the DTGetPreviousDayInDays and DTGetNextDayInDays helpers instead of
    /// explicit day ranges.
    /// </summary>
    public class MOStLouisLocalWithholdingPaymentWorker : PaymentWorker
    {

        public IPayrollViewer PayrollViewer
        {
            set { payrollViewer = value; }
        }
        public override bool SupportsTJ(TypeJur tj)
        {
            return tj == new TypeJur("Withholding", "US-MO-St.Louis");
        }

        public override void DetermineFrequencyForLiability(TaxWithheldTransaction liability)
        {
            liability.Frequency = "Monthly";
            liability.ExplanationFrequency = "The default withholding payments frequency is monthly";
        }

        /// <summary>
        /// Any Frequency other than Quarterly, Monthly or Quarter-Monthly falls through to the
        /// final return false.
        /// </summary>
        protected override bool CalculateActualDueDate(TaxWithheldTransaction liability)
        {
            if (liability.Frequency == "Quarterly")
            {
                FillWithQuarterlyReportingPeriodDates(liability);
                liability.DueDate = DTGetLastDayOfNextMonth(liability.ReportingPeriodEndDate);
                liability.ExplanationDueDate = "St. Louis quarterly withholding payments are due at the end of the month after the quarter";
                return true;
            }
            else if (liability.Frequency == "Monthly")
            {
                FillWithMonthlyReportingPeriodDates(liability);
                // The 15th-of-next-month value is replaced below for periods ending in March,
                // June, September or December.
                liability.DueDate = DTGetDayOfNextMonth(liability.ReportingPeriodEndDate, 15);
                // The test reads ReportingPeriodEndDate, which is why the fill helper runs before
                // it.
                if ((liability.ReportingPeriodEndDate.Month % 3) == 0)
                {
                    liability.DueDate = DTGetLastDayOfNextMonth(liability.ReportingPeriodEndDate);
                }
                liability.ExplanationDueDate = "St. Louis monthly withholding payments are due on the 15th day of the following month for the first two months of the quarter.   Payments are due on the last day of the following month for the last month of the quarter.";
                return true;
            }
            else if (liability.Frequency == "Quarter-Monthly")
            {
                // Quarter-monthly periods are days 1-7, 8-15, 16-22 and 23 to the month's end, and
                // each is due three days after it ends. For example, 10 June is due 18 June.
                liability.ReportingPeriodStartDate = DTGetPreviousDayInDays(liability.TransactionDate, new int[] { 1, 8, 16, 23 }, true);
                // The end-day list is built from the transaction's own month, so its last entry is
                // that month's real length, such as 28, 29, 30 or 31.
                liability.ReportingPeriodEndDate = DTGetNextDayInDays(liability.TransactionDate, new int[] { 7, 15, 22, DateTime.DaysInMonth(liability.TransactionDate.Year, liability.TransactionDate.Month) }, true);
                liability.ExplanationDueDate = "St. Louis quarter-montly withholding payments are due 3 days after the end of the period.";
                // This line runs after ReportingPeriodEndDate is assigned above, so the three-day
                // offset applies to the newly computed period end.
                liability.DueDate = liability.ReportingPeriodEndDate.AddDays(3);
                return true;
            }

            return false;
        }
    }

    /// <summary>
    /// Frequency depends on the combined local and Ohio state liability for the 12 months ending 30
    /// June of the year before the transaction.
    /// </summary>
    public class OHCincinnatiLocalWithholdingPaymentWorker : PaymentWorker
    {

        public IPayrollViewer PayrollViewer
        {
            set { payrollViewer = value; }
        }
        public override bool SupportsTJ(TypeJur tj)
        {
            return tj == new TypeJur("Withholding", "US-OH-CincinnatiCity");
        }

        /// <summary>
        /// Two 12-month totals are added together, and the sum is compared with a $2000 ceiling.
        /// </summary>
        public override void DetermineFrequencyForLiability(TaxWithheldTransaction liability)
        {
            // Despite the variable name, the anchor is always 30 June of the prior year. For
            // example, a transaction dated March 2024 gives 30 June 2023.
            DateTime sixMonthsBeforeLastPayDate = new DateTime(liability.TransactionDate.Year - 1, 6, 30);

            // The local total uses the liability's own TJ, and the state total below uses the
            // fixed US-OH withholding TypeJur, both with the same anchor date.
            decimal localLiabilityForPreviousYear = GetLast12MonthLiability(sixMonthsBeforeLastPayDate, liability.TJ);
            decimal stateLiabilityForPreviousYear = GetLast12MonthLiability(sixMonthsBeforeLastPayDate, new TypeJur("Withholding", "US-OH"));

            decimal sumLiability = localLiabilityForPreviousYear + stateLiabilityForPreviousYear;


            // The comparison is inclusive, so a combined total of exactly $2000.00 is Quarterly
            // and $2000.01 is Monthly. ToString("c") formats the sum with the current culture's
            // currency format.
            if (sumLiability <= 2000)
            {
                liability.Frequency = "Quarterly";
                liability.ExplanationFrequency = "OH local jurisdictions are quarterly if the sum of the local tax liability and the state tax liability over the 12 month period ending on June 30th of the preceding calendar year does not exceed $2000.  The combined tax liability for that period was " + sumLiability.ToString("c") + ".";
            }
            else
            {
                liability.Frequency = "Monthly";
                liability.ExplanationFrequency = "OH local jurisdictions are monthly if the sum of the local tax liability and the state tax liability over the 12 month period ending on June 30th of the preceding calendar year does not exceed $2000.  The combined tax liability for that period was " + sumLiability.ToString("c") + ".";
            }
        }

        /// <summary>
        /// Quarterly and Monthly are the only values handled; Semi-Monthly or any other value
        /// returns false.
        /// </summary>
        protected override bool CalculateActualDueDate(TaxWithheldTransaction liability)
        {
            if (liability.Frequency == "Quarterly")
            {
                // Here the due date comes from the transaction date itself, before the reporting
                // period is filled, so the order of the two steps does not matter.
                liability.DueDate = DTGetLastDayOfMonthAfterQuarter(liability.TransactionDate);
                liability.ExplanationDueDate = "OH local jurisdiction quarterly withholding payments are always due the last day of the month following the quarter.";
                FillWithQuarterlyReportingPeriodDates(liability);
                return true;
            }
            else if (liability.Frequency == "Monthly")
            {
                // The day-15 date is computed from the transaction date rather than from the
                // reporting period end.
                liability.DueDate = DTGetDayOfNextMonth(liability.TransactionDate, 15);
                liability.ExplanationDueDate = "Monthly payments are always due the 15th day of the next month.";
                FillWithMonthlyReportingPeriodDates(liability);
                return true;
            }

            return false;
        }
    }

    /// <summary>
    /// The frequency test and due-date rules match the Cincinnati worker, with a different
    /// jurisdiction in SupportsTJ.
    /// </summary>
    public class OHBlueAshLocalWithholdingPaymentWorker : PaymentWorker
    {

        public IPayrollViewer PayrollViewer
        {
            set { payrollViewer = value; }
        }
        public override bool SupportsTJ(TypeJur tj)
        {
            return tj == new TypeJur("Withholding", "US-OH-BlueAshCity");
        }

        /// <summary>
        /// The anchor is 30 June of the year before the transaction, and the total combines the
        /// local TJ with US-OH state liability.
        /// </summary>
        public override void DetermineFrequencyForLiability(TaxWithheldTransaction liability)
        {
            DateTime sixMonthsBeforeLastPayDate = new DateTime(liability.TransactionDate.Year - 1, 6, 30);

            decimal localLiabilityForPreviousYear = GetLast12MonthLiability(sixMonthsBeforeLastPayDate, liability.TJ);
            decimal stateLiabilityForPreviousYear = GetLast12MonthLiability(sixMonthsBeforeLastPayDate, new TypeJur("Withholding", "US-OH"));

            decimal sumLiability = localLiabilityForPreviousYear + stateLiabilityForPreviousYear;


            // Exactly $2000 still counts as Quarterly because the test uses <=.
            if (sumLiability <= 2000)
            {
                liability.Frequency = "Quarterly";
                liability.ExplanationFrequency = "OH local jurisdictions are quarterly if the sum of the local tax liability and the state tax liability over the 12 month period ending on June 30th of the preceding calendar year does not exceed $2000.  The combined tax liability for that period was " + sumLiability.ToString("c") + ".";
            }
            else
            {
                liability.Frequency = "Monthly";
                liability.ExplanationFrequency = "OH local jurisdictions are monthly if the sum of the local tax liability and the state tax liability over the 12 month period ending on June 30th of the preceding calendar year does not exceed $2000.  The combined tax liability for that period was " + sumLiability.ToString("c") + ".";
            }
        }

        /// <summary>
        /// Neither branch reads ReportingPeriodEndDate, so each fill call may come after the
        /// due-date assignment.
        /// </summary>
        protected override bool CalculateActualDueDate(TaxWithheldTransaction liability)
        {
            if (liability.Frequency == "Quarterly")
            {
                liability.DueDate = DTGetLastDayOfMonthAfterQuarter(liability.TransactionDate);
                liability.ExplanationDueDate = "OH local jurisdiction quarterly withholding filings are always due the last day of the month following the quarter.";
                FillWithQuarterlyReportingPeriodDates(liability);
                return true;
            }
            else if (liability.Frequency == "Monthly")
            {
                liability.DueDate = DTGetDayOfNextMonth(liability.TransactionDate, 15);
                liability.ExplanationDueDate = "Filings are always due the 15th day of the next month.";
                FillWithMonthlyReportingPeriodDates(liability);
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// Frequency uses the same combined local-plus-state $2000 test as the other Ohio workers.
    /// Due-date logic also accepts a Semi-Monthly value, due a number of banking days after the
    /// period.
    /// </summary>
    public class OHColumbusLocalWithholdingPaymentWorker : PaymentWorker
    {
        public IPayrollViewer PayrollViewer
        {
            set { payrollViewer = value; }
        }
        public override bool SupportsTJ(TypeJur tj)
        {
            return tj == new TypeJur("Withholding", "US-OH-ColumbusCollection");
        }

        /// <summary>
        /// Semi-Monthly is never chosen here, so the Semi-Monthly due-date branch is reached only
        /// when Frequency is set elsewhere.
        /// </summary>
        public override void DetermineFrequencyForLiability(TaxWithheldTransaction liability)
        {
            DateTime sixMonthsBeforeLastPayDate = new DateTime(liability.TransactionDate.Year - 1, 6, 30);

            decimal localLiabilityForPreviousYear = GetLast12MonthLiability(sixMonthsBeforeLastPayDate, liability.TJ);
            decimal stateLiabilityForPreviousYear = GetLast12MonthLiability(sixMonthsBeforeLastPayDate, new TypeJur("Withholding", "US-OH"));

            decimal sumLiability = localLiabilityForPreviousYear + stateLiabilityForPreviousYear;


            if (sumLiability <= 2000)
            {
                liability.Frequency = "Quarterly";
                liability.ExplanationFrequency = "OH local jurisdictions are quarterly if the sum of the local tax liability and the state tax liability over the 12 month period ending on June 30th of the preceding calendar year does not exceed $2000.  The combined tax liability for that period was " + sumLiability.ToString("c") + ".";
            }
            else
            {
                liability.Frequency = "Monthly";
                liability.ExplanationFrequency = "OH local jurisdictions are monthly if the sum of the local tax liability and the state tax liability over the 12 month period ending on June 30th of the preceding calendar year does not exceed $2000.  The combined tax liability for that period was " + sumLiability.ToString("c") + ".";
            }
        }

        protected override bool CalculateActualDueDate(TaxWithheldTransaction liability)
        {
            if (liability.Frequency == "Quarterly")
            {

                liability.DueDate = DTGetLastDayOfMonthAfterQuarter(liability.TransactionDate);
                liability.ExplanationDueDate = "Quarterly withholding payments are due the last day of the month following the quarter.";
                FillWithQuarterlyReportingPeriodDates(liability);
                return true;
            }
            else if (liability.Frequency == "Monthly")
            {
                liability.ExplanationDueDate = "Monthly payments are due the 15th day of the next month for the first two months of the quarter.  Payments are due the last day of the next month on the third month of the quarter.";
                FillWithMonthlyReportingPeriodDates(liability);
                // The provisional day-15 date comes from the transaction date. The month test
                // below uses the filled period end instead.
                liability.DueDate = DTGetDayOfNextMonth(liability.TransactionDate, 15);
                // For a period ending in March, June, September or December, the due date is
                // replaced with the last-day-of-next-month value based on the period end.
                if ((liability.ReportingPeriodEndDate.Month % 3) == 0)
                {
                    liability.DueDate = DTGetLastDayOfNextMonth(liability.ReportingPeriodEndDate);
                }
                return true;
            }
            else if (liability.Frequency == "Semi-Monthly")
            {
                liability.ExplanationDueDate = "Semi-Monthly payments are due the 5 banking days after the end of the semi-monthly period.";
                // The semi-monthly period is filled first because the banking-day offset starts
                // from ReportingPeriodEndDate.
                FillWithSemiMonthlyReportingPeriodDates(liability);
                // Five banking days are added, with liability.TJ passed along so the helper can
                // work with this jurisdiction, rather than five calendar days.
                liability.DueDate = DTAddBankingDays(liability.ReportingPeriodEndDate, 5, liability.TJ);
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// Frequency depends on the average monthly local liability over 12 months, with a $1000
    /// ceiling for quarterly payments.
    /// </summary>
    public class OHClydeLocalWithholdingPaymentWorker : PaymentWorker
    {

        public IPayrollViewer PayrollViewer
        {
            set { payrollViewer = value; }
        }
        public override bool SupportsTJ(TypeJur tj)
        {
            return tj == new TypeJur("Withholding", "US-OH-ClydeCity");
        }

        public override void DetermineFrequencyForLiability(TaxWithheldTransaction liability)
        {
            // The out string that the averaging helper requires is received here and then never
            // read.
            string nothing;
            // Only the local TJ is averaged; no state liability is added in, unlike the
            // Cincinnati-style workers.
            decimal localAverageLiability = GetAverageMnthlyLiabilityOver12Months(liability.TransactionDate, liability.TJ, out nothing);


            // An average of exactly $1000 is Quarterly; anything above it is Monthly.
            if (localAverageLiability <= 1000)
            {
                liability.Frequency = "Quarterly";
                liability.ExplanationFrequency = "Clyde withholding payments are due quarterly if the local tax liability over the last 12 months does not exceed $1000.  The tax liability for that period was " + localAverageLiability.ToString("c") + ".";
            }
            else
            {
                liability.Frequency = "Monthly";
                liability.ExplanationFrequency = "Clyde withholding payments are due monthly if the local tax liability over the last 12 months exceeds $1000.  The tax liability for that period was " + localAverageLiability.ToString("c") + ".";
            }
        }

        protected override bool CalculateActualDueDate(TaxWithheldTransaction liability)
        {
            if (liability.Frequency == "Quarterly")
            {
                liability.DueDate = DTGetLastDayOfMonthAfterQuarter(liability.TransactionDate);
                liability.ExplanationDueDate = "Clyde quarterly payments are always due the last day of the month following the quarter.";
                FillWithQuarterlyReportingPeriodDates(liability);
                return true;
            }
            else if (liability.Frequency == "Monthly")
            {
                // The monthly due date is based on the transaction date, so the fill call after it
                // does not affect the result.
                liability.DueDate = DTGetLastDayOfNextMonth(liability.TransactionDate);
                liability.ExplanationDueDate = "Clyde monthly payments are always due the last day of the next month.";
                FillWithMonthlyReportingPeriodDates(liability);
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// Frequency is fixed at Monthly, and both monthly and quarterly due dates fall on the last day
    /// of the month after the period.
    /// </summary>
    public class OHXeniaLocalWithholdingPaymentWorker : PaymentWorker
    {

        public IPayrollViewer PayrollViewer
        {
            set { payrollViewer = value; }
        }
        public override bool SupportsTJ(TypeJur tj)
        {
            return tj == new TypeJur("Withholding", "US-OH-XeniaCity");
        }

        /// <summary>
        /// No history is consulted; Monthly is written every time.
        /// </summary>
        public override void DetermineFrequencyForLiability(TaxWithheldTransaction liability)
        {

            liability.Frequency = "Monthly";
            liability.ExplanationFrequency = "The default frequency for Xenia is Monthly.";
        }

        protected override bool CalculateActualDueDate(TaxWithheldTransaction liability)
        {
            if (liability.Frequency == "Quarterly")
            {
                // The fill runs before the due date because DTGetLastDayOfNextMonth is given
                // ReportingPeriodEndDate.
                FillWithQuarterlyReportingPeriodDates(liability);
                liability.DueDate = DTGetLastDayOfNextMonth(liability.ReportingPeriodEndDate);
                liability.ExplanationDueDate = "Xenia quarterly withholding payments are always due the last day of the month following the quarter.";
                return true;
            }
            else if (liability.Frequency == "Monthly")
            {
                FillWithMonthlyReportingPeriodDates(liability);
                liability.DueDate = DTGetLastDayOfNextMonth(liability.ReportingPeriodEndDate);
                liability.ExplanationDueDate = "Xenia monthly payments are always due the last day of the next month.";
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// Frequency is fixed at Monthly. Quarterly due dates use the month after the quarter, and
    /// monthly ones use day 15 of the next month.
    /// </summary>
    public class OHSpringboroLocalWithholdingPaymentWorker : PaymentWorker
    {

        public IPayrollViewer PayrollViewer
        {
            set { payrollViewer = value; }
        }
        public override bool SupportsTJ(TypeJur tj)
        {
            return tj == new TypeJur("Withholding", "US-OH-SpringboroCity");
        }

        public override void DetermineFrequencyForLiability(TaxWithheldTransaction liability)
        {

            liability.Frequency = "Monthly";
            liability.ExplanationFrequency = "The default frequency for Springboro is Monthly.";
        }

        protected override bool CalculateActualDueDate(TaxWithheldTransaction liability)
        {
            if (liability.Frequency == "Quarterly")
            {
                liability.DueDate = DTGetLastDayOfMonthAfterQuarter(liability.TransactionDate);
                liability.ExplanationDueDate = "Springboro quarterly withholding payments are always due the last day of the month following the quarter.";
                FillWithQuarterlyReportingPeriodDates(liability);
                return true;

            }
            else if (liability.Frequency == "Monthly")
            {
                // The monthly date is DTGetDayOfNextMonth with day 15, taken from the transaction
                // date, so it does not depend on the fill call that follows.
                liability.DueDate = DTGetDayOfNextMonth(liability.TransactionDate, 15);
                liability.ExplanationDueDate = "Springboro monthly payments are always due the last day of the next month.";
                FillWithMonthlyReportingPeriodDates(liability);
                return true;
            }

            return false;
        }
    }

    /// <summary>
    /// Frequency is fixed at Monthly. Both branches compute their due date from the transaction
    /// date before filling the period.
    /// </summary>
    public class OHMonroeLocalWithholdingPaymentWorker : PaymentWorker
    {

        public IPayrollViewer PayrollViewer
        {
            set { payrollViewer = value; }
        }
        public override bool SupportsTJ(TypeJur tj)
        {
            return tj == new TypeJur("Withholding", "US-OH-MonroeCity");
        }

        public override void DetermineFrequencyForLiability(TaxWithheldTransaction liability)
        {

            liability.Frequency = "Monthly";
            liability.ExplanationFrequency = "The default frequency for Monroe is Monthly.";
        }

        protected override bool CalculateActualDueDate(TaxWithheldTransaction liability)
        {
            if (liability.Frequency == "Quarterly")
            {
                liability.DueDate = DTGetLastDayOfMonthAfterQuarter(liability.TransactionDate);
                liability.ExplanationDueDate = "Monroe quarterly withholding payments are always due the last day of the month following the quarter.";
                FillWithQuarterlyReportingPeriodDates(liability);
                return true;

            }
            else if (liability.Frequency == "Monthly")
            {
                // The last-day-of-next-month date is taken from the transaction date, so this
                // order of steps is safe.
                liability.DueDate = DTGetLastDayOfNextMonth(liability.TransactionDate);
                liability.ExplanationDueDate = "Monroe monthly payments are always due the last day of the next month.";
                FillWithMonthlyReportingPeriodDates(liability);
                return true;
            }

            return false;
        }
    }


    /// <summary>
    /// Frequency is fixed at Monthly, and both branches place the due date on day 15 of the month
    /// after the reporting period ends.
    /// </summary>
    public class OHMoraineLocalWithholdingPaymentWorker : PaymentWorker
    {

        public IPayrollViewer PayrollViewer
        {
            set { payrollViewer = value; }
        }
        public override bool SupportsTJ(TypeJur tj)
        {
            return tj == new TypeJur("Withholding", "US-OH-MoraineCity");
        }

        public override void DetermineFrequencyForLiability(TaxWithheldTransaction liability)
        {

            liability.Frequency = "Monthly";
            liability.ExplanationFrequency = "The default frequency for Moraine is Monthly.";
        }

        protected override bool CalculateActualDueDate(TaxWithheldTransaction liability)
        {
            if (liability.Frequency == "Quarterly")
            {
                // The quarterly period is filled first because the next line passes
                // ReportingPeriodEndDate to the day-15 helper.
                FillWithQuarterlyReportingPeriodDates(liability);
                liability.DueDate = DTGetDayOfNextMonth(liability.ReportingPeriodEndDate, 15);
                liability.ExplanationDueDate = "Moraine quarterly withholding payments are always due the 15th day of the month following the quarter.";
                return true;

            }
            else if (liability.Frequency == "Monthly")
            {
                // The same fill-then-compute order is used for the monthly period end.
                FillWithMonthlyReportingPeriodDates(liability);
                liability.DueDate = DTGetDayOfNextMonth(liability.ReportingPeriodEndDate, 15);
                liability.ExplanationDueDate = "Moraine monthly payments are always due the 15th day of the next month.";
                return true;
            }

            return false;
        }
    }



    /// <summary>
    /// Frequency is fixed at Monthly. The due dates come from the transaction date, using the same
    /// helpers as the Monroe worker.
    /// </summary>
    public class OHMiddletownLocalWithholdingPaymentWorker : PaymentWorker
    {

        public IPayrollViewer PayrollViewer
        {
            set { payrollViewer = value; }
        }
        public override bool SupportsTJ(TypeJur tj)
        {
            return tj == new TypeJur("Withholding", "US-OH-MiddletownCity");
        }

        public override void DetermineFrequencyForLiability(TaxWithheldTransaction liability)
        {

            liability.Frequency = "Monthly";
            liability.ExplanationFrequency = "The default frequency for Middletown is Monthly.";
        }

        protected override bool CalculateActualDueDate(TaxWithheldTransaction liability)
        {
            if (liability.Frequency == "Quarterly")
            {
                // Neither branch reads the reporting period, so the due date can be set before the
                // fill call.
                liability.DueDate = DTGetLastDayOfMonthAfterQuarter(liability.TransactionDate);
                liability.ExplanationDueDate = "Middletown quarterly withholding payments are always due the last day of the month following the quarter.";
                FillWithQuarterlyReportingPeriodDates(liability);
                return true;

            }
            else if (liability.Frequency == "Monthly")
            {
                liability.DueDate = DTGetLastDayOfNextMonth(liability.TransactionDate);
                liability.ExplanationDueDate = "Middletown monthly payments are always due the last day of the next month.";
                FillWithMonthlyReportingPeriodDates(liability);
                return true;
            }

            return false;
        }
    }


    /// <summary>
    /// Frequency depends on the 12-month average monthly local liability compared with $500.
    /// </summary>
    public class OHGermantownLocalWithholdingPaymentWorker : PaymentWorker
    {

        public IPayrollViewer PayrollViewer
        {
            set { payrollViewer = value; }
        }
        public override bool SupportsTJ(TypeJur tj)
        {
            return tj == new TypeJur("Withholding", "US-OH-GermantownCity");
        }

        public override void DetermineFrequencyForLiability(TaxWithheldTransaction liability)
        {
            string nothing;
            // The out string is required by the helper but ignored; only the returned average is
            // used.
            decimal monthlyLiabilityLast12Months = this.GetAverageMnthlyLiabilityOver12Months(liability.TransactionDate, liability.TJ, out nothing);


            // The test is inclusive, so an average of exactly $500 gives Monthly and $499.99 gives
            // Quarterly.
            if (monthlyLiabilityLast12Months >= 500)
            {
                liability.Frequency = "Monthly";
                liability.ExplanationFrequency = "Germantown requires monthly withholding payments if your average monthly liability exceeds $500.";
            }
            else
            {
                liability.Frequency = "Quarterly";
                liability.ExplanationFrequency = "Germantown allows quarterly withholding payments if your average monthly liability is less than $500.";
            }
        }

        protected override bool CalculateActualDueDate(TaxWithheldTransaction liability)
        {
            if (liability.Frequency == "Quarterly")
            {
                // Quarterly liabilities are due the 15th of the month after the quarter ends.
                liability.DueDate = DTGetDayOfNextMonth(DTGetLastDayOfQuarter(liability.TransactionDate), 15);
                liability.ExplanationDueDate = "Germantown quarterly withholding payments are always due the 15th day of the month following the quarter.";
                FillWithQuarterlyReportingPeriodDates(liability);
                return true;

            }
            else if (liability.Frequency == "Monthly")
            {
                // Monthly liabilities take day 15 of the month after the transaction date.
                liability.DueDate = DTGetDayOfNextMonth(liability.TransactionDate, 15);
                liability.ExplanationDueDate = "Germantown monthly payments are always due the 15th day of the next month.";
                FillWithMonthlyReportingPeriodDates(liability);
                return true;
            }

            return false;
        }
    }

    /// <summary>
    /// Frequency is chosen from prior-calendar-year withholding and the largest monthly liability
    /// in the last quarter, giving Semi-Monthly, Monthly or Quarterly. Semi-monthly due dates are
    /// counted in banking days.
    /// </summary>
    public class OHMiamisburgLocalWithholdingPaymentWorker : PaymentWorker
    {

        public IPayrollViewer PayrollViewer
        {
            set { payrollViewer = value; }
        }
        public override bool SupportsTJ(TypeJur tj)
        {
            return tj == new TypeJur("Withholding", "US-OH-MiamisburgCity");
        }

        public override void DetermineFrequencyForLiability(TaxWithheldTransaction liability)
        {
            //determined liability frequency
            decimal lastCalendarYearLiability = GetLastCalendarYearLiability(liability.TransactionDate, liability.TJ);
            // This second measure can raise the frequency even when the yearly total is low,
            // because each test below joins its conditions with OR.
            decimal maxLiabilityWithinlastQuarter = GetMaximumMonthlyLiabilityForLastQuarter(liability.TransactionDate, liability.TJ);

            // The Semi-Monthly test comes first, so a $12,000 year or a $1,000.01 month wins
            // before the Monthly test is reached. Exactly $1,000 in a month does not qualify.
            if (lastCalendarYearLiability >= 12000 || maxLiabilityWithinlastQuarter > 1000)
            {
                liability.Frequency = "Semi-Monthly";
                liability.ExplanationFrequency = "Miamisburg withholding payments must be made semi-monthly if the total tax withheld for the prior calendar year was $12,000 or more or if the maximum monthly liability during the last quarter exceeded $1,000.";
            }
            else if ((lastCalendarYearLiability > 1199 && lastCalendarYearLiability < 12000) || maxLiabilityWithinlastQuarter > 100)
            {
                // Reached when the year is $1,199.01 up to $11,999.99, or when a quarter month
                // exceeded $100. For example, a $500 year with a $150 month gives Monthly.
                liability.Frequency = "Monthly";
                liability.ExplanationFrequency = "Miamisburg withholding payments must be made monthly if the total tax withheld for the prior calendar year was between $1,199 and $12,000 or if the maximum monthly liability during the last quarter exceeded $100.";
            }
            else
            {
                // Quarterly requires both a year of at most $1,199 and no quarter month above
                // $100. A $1,199 year with a $100 maximum month lands here.
                liability.Frequency = "Quarterly";
                liability.ExplanationFrequency = "Miamisburg withholding payments must be made quarterly if the total tax withheld for the prior calendar year was less than $1,199 and the maximum monthly liability during the last quarter was less than $100.";
            }
        }

        protected override bool CalculateActualDueDate(TaxWithheldTransaction liability)
        {
            if (liability.Frequency == "Quarterly")
            {
                liability.DueDate = DTGetLastDayOfMonthAfterQuarter(liability.TransactionDate);
                liability.ExplanationDueDate = "Miamisburg quarterly withholding payments are always due the last day of the month following the quarter.";
                FillWithQuarterlyReportingPeriodDates(liability);
                return true;

            }
            else if (liability.Frequency == "Monthly")
            {
                // The monthly due date is day 15 of the month after the transaction date.
                liability.DueDate = DTGetDayOfNextMonth(liability.TransactionDate, 15);
                liability.ExplanationDueDate = "Miamisburg monthly payments are always due the last day of the next month.";
                FillWithMonthlyReportingPeriodDates(liability);
                return true;
            }
            else if (liability.Frequency == "Semi-Monthly")
            {
                // The semi-monthly period must be filled first because the banking-day calculation
                // starts from ReportingPeriodEndDate.
                FillWithSemiMonthlyReportingPeriodDates(liability);
                // Five banking days are added to the period end, with the liability's TJ passed to
                // the helper.
                liability.DueDate = DTAddBankingDays(liability.ReportingPeriodEndDate, 5, liability.TJ);
                liability.ExplanationDueDate = "Miamisburg monthly payments are always due the last day of the next month.";
                return true;
            }

            return false;
        }
    }


}
