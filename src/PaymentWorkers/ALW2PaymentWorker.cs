/*
 * Decides how often an employer pays Withholding / US-AL tax and when each payment is due.
 * SupportsTJ matches this worker to a TypeJur by comparing it with ==.
 * DetermineFrequencyForLiability sets Frequency and ExplanationFrequency from the largest monthly
 * liability over 12 months. CalculateActualDueDate then reads that Frequency to set DueDate,
 * ExplanationDueDate and the reporting period. The two methods share only the strings "Monthly"
 * and "Quarterly", so a string changed on one side makes the due-date step throw.
 */
using System;

namespace Syvetix.EFP.DeadlineCalculator.PaymentWorkers
{
    public class ALW2PaymentWorker : PaymentWorker
    {
        public override bool SupportsTJ(TypeJur tj)
        {
            return tj == new TypeJur("Withholding", "US-AL");
        }

        public override void DetermineFrequencyForLiability(TaxWithheldTransaction liability)
        {
            string explanation;
            decimal last12MonthMaxWithheldTax = GetMaximumMnthlyLiabilityOver12Months(liability.TransactionDate, liability.TJ, out explanation);

            // The test is strictly greater than 1000, so a peak month of exactly $1,000.00 gives
            // Quarterly and $1,000.01 gives Monthly.
            if (last12MonthMaxWithheldTax > 1000)
            {
                liability.Frequency = "Monthly";
                liability.ExplanationFrequency = explanation + "  Employers that withhold over $1,000 in a month must remit payments Monthly.";

            }
            else
            {
                //IF the employer withheld more than $1,000 in any ONE month of a quarter, file monthly.  Otherwise, file quarterly.
                liability.ExplanationFrequency = explanation + "  Employers who withhold less than $1,000 in a month must remit payments Quarterly.";
                liability.Frequency = "Quarterly";
            }
        }

        protected override bool CalculateActualDueDate(TaxWithheldTransaction liabilityTransaction)
        {
            if (liabilityTransaction.Frequency == "Monthly")
            {
                //IF the liability is accrued in the 3rd month of the Qtr, then the date would be due the last day of the following month
                //Generically, the date is due on the 15th.
                if (liabilityTransaction.TransactionDate.Month % 3 == 0)
                {
                    liabilityTransaction.DueDate = DTGetLastDayOfMonthAfterQuarter(liabilityTransaction.TransactionDate);
                    liabilityTransaction.ExplanationDueDate = "Monthly payments for liabilities accrued in the 3rd month of a quarter must be made by the last day of the month following the end of the quarter.";
                }
                else
                {
                    liabilityTransaction.DueDate = DTGetDayOfNextMonth(liabilityTransaction.TransactionDate, 15);
                    liabilityTransaction.ExplanationDueDate = "Monthly payments are due the 15th of the month following the month in which the tax was withheld.";
                }
                // The reporting period is filled for both monthly branches, so it stays one month
                // even when the due date follows the quarter rule.
                FillWithMonthlyReportingPeriodDates(liabilityTransaction);
            }
            else if (liabilityTransaction.Frequency == "Quarterly")
            {
                liabilityTransaction.DueDate = DTGetLastDayOfMonthAfterQuarter(liabilityTransaction.TransactionDate);
                liabilityTransaction.ExplanationDueDate = "Quarterly payments must be made by the last day of the month following the end of the quarter.";
                FillWithQuarterlyReportingPeriodDates(liabilityTransaction);
            }
            else
                throw new Exception("Could not calculate a due date for a payment frequency.");

            return true;
        }
    }
}
