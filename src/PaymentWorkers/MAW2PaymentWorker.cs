/*
 * Classifies Withholding/US-MA liabilities by last calendar year's total into Annual, Quarterly,
 * Monthly or Quarter-Monthly, then turns that Frequency into a due date and reporting period.
 * CalculateActualDueDate switches on the exact strings that DetermineFrequencyForLiability stores.
 * In the Quarter-Monthly case it also looks at the liability's current Balance, so the same payer
 * can get monthly or banking-day deadlines depending on the amount outstanding.
 */
using System;

using Syvetix.EFP;

namespace Syvetix.EFP.DeadlineCalculator.PaymentWorkers
{
    public class MAW2PaymentWorker : PaymentWorker
    {
        public override bool SupportsTJ(TypeJur tj)
        {
            return (tj == new TypeJur("Withholding", "US-MA"));
        }

        public override void DetermineFrequencyForLiability(TaxWithheldTransaction liability)
        {
            // Last calendar year's total is the only input to the tiers below, and each tier uses
            // an inclusive upper bound.
            decimal lastYear = GetLastCalendarYearLiability(liability.TransactionDate, liability.TJ);
            liability.ExplanationFrequency = "Syvetix will use last year's withholding as an estimate for this year.  Last year, you withheld " + lastYear.ToString("c") + ".  ";
            // Tiers are: up to 100 is Annual, 100.01 to 1200 is Quarterly, 1200.01 to 25000 is
            // Monthly, and above 25000 is Quarter-Monthly. For example, 1200.50 lands in Monthly
            // and exactly 100 lands in Annual.
            if (lastYear <= 100)
            {
                liability.ExplanationFrequency = liability.ExplanationFrequency + "If your estimated annual tax withheld is $100 or less you are an Annual payer.";
                liability.Frequency = "Annual";

            }
            else if (lastYear <= 1200)
            {
                liability.ExplanationFrequency = liability.ExplanationFrequency + "If your estimated annual tax withheld is between $101 and $1,200 you are a Quarterly payer.";
                liability.Frequency = "Quarterly";

            }
            else if (lastYear <= 25000)
            {
                liability.ExplanationFrequency = liability.ExplanationFrequency + "If your estimated annual tax withheld is between $1,201 and $25,000 you are a Monthly payer.";
                liability.Frequency = "Monthly";

            }
            else if (lastYear > 25000)
            {
                liability.ExplanationFrequency = liability.ExplanationFrequency + "If your estimated annual tax withheld is more than $25,000 and you expect your accumulated tax withheld is $500 or more by the 7th, 15th, 22nd or last day of the month, you are a Semiweekly payer.";
                // CalculateActualDueDate matches the stored string "Quarter-Monthly", not the
                // wording used in the explanation text.
                liability.Frequency = "Quarter-Monthly";

            }
            else
            {
                throw (new Exception("I was unable to determine the frequency for this payment."));
            }
        }

        protected override bool CalculateActualDueDate(TaxWithheldTransaction liabilityTransaction)
        {
            switch (liabilityTransaction.Frequency)
            {
                case "Annual":
                    liabilityTransaction.ExplanationDueDate = "Annual payers must remit the total tax withheld on January 31st of the following year.";
                    // The due date is January 31 of the year after the transaction, so a
                    // transaction in year Y is due on January 31 of Y+1.
                    liabilityTransaction.DueDate = new DateTime(liabilityTransaction.TransactionDate.Year + 1, 1, 31);
                    FillWithAnnualReportingPeriodDates(liabilityTransaction);
                    return true;
                case "Quarterly":
                    liabilityTransaction.ExplanationDueDate = "Quarterly payers must remit the total tax withheld by the end of the month following end of quarter.";
                    liabilityTransaction.DueDate = DTGetLastDayOfMonthAfterQuarter(liabilityTransaction.TransactionDate);
                    FillWithQuarterlyReportingPeriodDates(liabilityTransaction);
                    return true;
                case "Monthly":
                    liabilityTransaction.ExplanationDueDate = "Monthly payers must remit the total tax withheld by the end of the following month.";
                    // Month % 3 == 0 selects the quarter-end months 3, 6, 9 and 12. Those are due
                    // on the last day of the next month; every other month is due on the 15th of
                    // the next month. For example, June goes to July's last day and May goes to
                    // June 15.
                    if (liabilityTransaction.TransactionDate.Month % 3 == 0)
                    {
                        liabilityTransaction.DueDate = DTGetLastDayOfNextMonth(liabilityTransaction.TransactionDate);
                    }
                    else
                    {
                        liabilityTransaction.DueDate = DTGetDayOfNextMonth(liabilityTransaction.TransactionDate, 15);
                    }
                    FillWithMonthlyReportingPeriodDates(liabilityTransaction);
                    return true;
                case "Weekly":
                // Weekly is handled by the same code as Quarter-Monthly.
                case "Quarter-Monthly":
                    // A Balance under 500 falls back to the monthly rule: due on the last day of
                    // the next month, with monthly period dates. A Balance of exactly 500 takes
                    // the banking-day path.
                    if (liabilityTransaction.Balance < 500)
                    {
                        liabilityTransaction.ExplanationDueDate = "Even though you normally pay Quarter-Monthly, your current liability is under $500.  Accordingly, you don't need to pay this liability until the end of the following month.";
                        liabilityTransaction.DueDate = DTGetLastDayOfNextMonth(liabilityTransaction.TransactionDate);
                        FillWithMonthlyReportingPeriodDates(liabilityTransaction);
                        return true;
                    }
                    else
                    {
                        liabilityTransaction.ExplanationDueDate = "Quarter-Monthly payers must remit the total tax withheld within 3 business days after the monthly period in which they accumulated more than $500 in income tax withheld. The period end dates are the 7th, 15th, 22nd and last day of the month.";
                        // The period runs from the 1st, 8th, 16th or 23rd to the 7th, 15th, 22nd
                        // or the month's last day. The last day comes from DateTime.DaysInMonth,
                        // so 28-, 29- and 30-day months end correctly. For a transaction on the
                        // 10th, these day lists bound the period to the 8th through the 15th.
                        liabilityTransaction.ReportingPeriodStartDate = DTGetPreviousDayInDays(liabilityTransaction.TransactionDate, new int[] { 1, 8, 16, 23 }, true);
                        liabilityTransaction.ReportingPeriodEndDate = DTGetNextDayInDays(liabilityTransaction.TransactionDate, new int[] { 7, 15, 22, DateTime.DaysInMonth(liabilityTransaction.TransactionDate.Year, liabilityTransaction.TransactionDate.Month) }, true);
                        // This line must run after ReportingPeriodEndDate is set, because it reads
                        // that date. It adds three banking days, counted by DTAddBankingDays for
                        // the liability's TJ.
                        liabilityTransaction.DueDate = DTAddBankingDays(liabilityTransaction.ReportingPeriodEndDate, 3, liabilityTransaction.TJ);
                        return true;
                    }
                default:
                    throw (new Exception("I was unable to determine the due date for this payment."));
            }
        }
    }
}
