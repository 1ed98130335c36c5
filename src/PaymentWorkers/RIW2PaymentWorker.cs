/*
 * Decides the remittance frequency and due date for withholding liabilities under the TypeJur with
 * type "Withholding" and jurisdiction "US-RI". DetermineFrequencyForLiability picks a frequency
 * from the largest monthly liability over the past 12 months and stores it on the transaction with
 * an explanation. CalculateActualDueDate then switches on that stored frequency to set the due
 * date, reporting period and its own explanation, so the frequency must be set first. Any other
 * frequency string throws.
 */
using System;

namespace Syvetix.EFP.DeadlineCalculator.PaymentWorkers
{
    public class RIW2PaymentWorker : PaymentWorker
    {
        public override bool SupportsTJ(TypeJur tj)
        {
            return (tj == new TypeJur("Withholding", "US-RI"));
        }
        public override void DetermineFrequencyForLiability(TaxWithheldTransaction liability)
        {
            string liabilityBasis;
            // The helper also returns a sentence describing the figure through liabilityBasis, and
            // that sentence prefixes each frequency explanation below.
            decimal MonthlyLiability = GetMaximumMnthlyLiabilityOver12Months(liability.TransactionDate, liability.TJ, out liabilityBasis);

            // Thresholds are tested from highest down, so the first match wins: a monthly maximum
            // of 700 fails 24,000, meets 600 and becomes Quarter-Monthly, while 49.99 falls
            // through to Quarterly.
            if (MonthlyLiability >= 24000)
            {
                liability.ExplanationFrequency = liabilityBasis + "  If $24,000 or more is withheld in a month, payments must be remitted Daily.";
                liability.Frequency = "Daily";
            }
            else if (MonthlyLiability >= 600)
            {
                liability.ExplanationFrequency = liabilityBasis + "  If $600 or more is withheld in a month, payments must be remitted Quarter-Monthly.";
                liability.Frequency = "Quarter-Monthly";
            }
            else if (MonthlyLiability >= 50)
            {
                liability.ExplanationFrequency = liabilityBasis + "  If $50 or more is withheld in a month, payments must be remitted Monthly.";
                liability.Frequency = "Monthly";
            }
            else if (MonthlyLiability < 50)
            {
                liability.ExplanationFrequency = liabilityBasis + "  If less than $50 is withheld in a month, payments must be remitted Quarterly.";
                liability.Frequency = "Quarterly";
            }
            else
                throw new Exception("I was unable to determine the frequency for this payment.");
        }

        protected override bool CalculateActualDueDate(TaxWithheldTransaction liabilityTransaction)
        {
            switch (liabilityTransaction.Frequency)
            {
                case "Daily":
                    liabilityTransaction.ExplanationDueDate = "Daily payments must be made on the next banking day.";
                    // Due one banking day after the transaction, and the reporting period is that
                    // single day.
                    liabilityTransaction.DueDate = DTAddBankingDays(liabilityTransaction.TransactionDate, 1, liabilityTransaction.TJ);
                    liabilityTransaction.ReportingPeriodStartDate = liabilityTransaction.TransactionDate;
                    liabilityTransaction.ReportingPeriodEndDate = liabilityTransaction.TransactionDate;
                    return true;
                case "Quarter-Monthly":
                    liabilityTransaction.ExplanationDueDate = "Quarter-Monthly payments must be made 3 banking days after the last day of the quarter-monthly period.  Quarter-monthly periods end on the 7th, 15th, 22nd, and last day of each calendar month.";
                    // Period starts are taken from days 1, 8, 16 and 23, and ends from days 7, 15,
                    // 22 and the month's last day. DaysInMonth computes that last day for the
                    // transaction's own month, e.g. 30 for April or 28 for a non-leap February.
                    // The due date then counts three banking days from the period end.
                    liabilityTransaction.ReportingPeriodStartDate = DTGetPreviousDayInDays(liabilityTransaction.TransactionDate, new int[] { 1, 8, 16, 23 }, true);
                    liabilityTransaction.ReportingPeriodEndDate = DTGetNextDayInDays(liabilityTransaction.TransactionDate, new int[] { 7, 15, 22, DateTime.DaysInMonth(liabilityTransaction.TransactionDate.Year, liabilityTransaction.TransactionDate.Month) }, true);
                    liabilityTransaction.DueDate = DTAddBankingDays(liabilityTransaction.ReportingPeriodEndDate, 3, liabilityTransaction.TJ);
                    return true;
                case "Monthly":

                    // Month % 3 is zero only for months 3, 6, 9 and 12, the last month of each
                    // calendar quarter. June gives 0 and takes the after-quarter rule, while May
                    // gives 2 and is due on the 20th of the next month.
                    if (liabilityTransaction.TransactionDate.Month % 3 == 0)
                    {
                        liabilityTransaction.ExplanationDueDate = "In the 3rd month of a celandar quarter, monthly payments must be made on the last day of the following month.";
                        liabilityTransaction.ExplanationDueDate += "  This transaction was in March, June, September, or December.";
                        liabilityTransaction.DueDate = DTGetLastDayOfMonthAfterQuarter(liabilityTransaction.TransactionDate);
                    }
                    else
                    {
                        liabilityTransaction.ExplanationDueDate = "In the 1st and 2nd months of a quarter, monthly payments must be made by the 20th of the following month.";
                        liabilityTransaction.ExplanationDueDate += "  This transaction was not in March, June, September, or December.";
                        liabilityTransaction.DueDate = DTGetDayOfNextMonth(liabilityTransaction.TransactionDate, 20);
                    }
                    // Reporting dates are filled after either branch, so both monthly cases get
                    // the same period.
                    FillWithMonthlyReportingPeriodDates(liabilityTransaction);
                    return true;
                case "Quarterly":
                    liabilityTransaction.ExplanationDueDate = "Quarterly payments must be made by the last day of the month following the end of the quarter.";
                    // Uses the same after-quarter helper as the third-month monthly case.
                    liabilityTransaction.DueDate = DTGetLastDayOfMonthAfterQuarter(liabilityTransaction.TransactionDate);
                    FillWithQuarterlyReportingPeriodDates(liabilityTransaction);
                    return true;
            }
            throw new Exception("I was unable to determine the due date for this payment.");
        }
    }
}
