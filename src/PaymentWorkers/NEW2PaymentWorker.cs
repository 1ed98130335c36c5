/*
 * Decides between Monthly and Quarterly for Withholding/US-NE liabilities using the liability's
 * own Balance and, in a quarter's second month, the previous month's liability.
 * CalculateActualDueDate then applies the 15th of the next month for Monthly, or the last day of
 * the month after the quarter for Quarterly. Any other Frequency throws.
 */
using System;

using Syvetix.EFP;

namespace Syvetix.EFP.DeadlineCalculator.PaymentWorkers
{
    public class NEW2PaymentWorker : PaymentWorker
    {
        public override bool SupportsTJ(TypeJur tj)
        {
            return (tj == new TypeJur("Withholding", "US-NE"));
        }

        public override void DetermineFrequencyForLiability(TaxWithheldTransaction liability)
        {
            // Month % 3 > 0 means the first or second month of a quarter, such as 1, 2, 4 or 5.
            // The first clause needs a Balance above 500 in such a month. The second applies in a
            // second month (month % 3 == 2) when the prior month's liability exceeded 500. For
            // example, February with a Balance of 300 after a January liability of 600 is Monthly,
            // while March can never qualify.
            if ((liability.Balance > 500 && liability.TransactionDate.Month % 3 > 0) || (liability.TransactionDate.Month % 3 == 2 && GetLastMonthLiability(liability.TransactionDate, liability.TJ) > 500))
            {
                liability.Frequency = "Monthly";
                liability.ExplanationFrequency = "Any employer who's accumulated monthly tax withheld exceeds $500 during either of the first two months of a quarter is considered a Monthly payer.  For example, if you withhold only $400 in January, you are still on the Quarterly schedule.  If you withhold $600 in February, you must remit the entire $1000 on the monthly schedule.  Wages for March are included on the Quarterly schedule automatically.  A second example.  If you withhold $600 in January, you must pay on the monthly schedule for February as well, regardless of the amount withheld.";
                // The first clause is tested again only to choose which reason to append; when
                // both clauses hold, the Balance reason is used.
                if (liability.Balance > 500 && liability.TransactionDate.Month % 3 > 0)
                {
                    liability.ExplanationFrequency = liability.ExplanationFrequency + "  You have a liability balance of over $500 and it's one of the first two months of this quarter.";
                }
                else
                {
                    liability.ExplanationFrequency = liability.ExplanationFrequency + "  You had a liability of over $500 in the first month of this quarter.  You must pay on the monthly schedule for this month as well.";
                }

            }
            else
            {
                liability.Frequency = "Quarterly";
                liability.ExplanationFrequency = "You have not met the requirements to be a monthly filer and are therefore considered a Quarterly payer.";
            }
        }

        protected override bool CalculateActualDueDate(TaxWithheldTransaction liabilityTransaction)
        {
            if (liabilityTransaction.Frequency == "Monthly")
            {
                liabilityTransaction.DueDate = DTGetDayOfNextMonth(liabilityTransaction.TransactionDate, 15);
                liabilityTransaction.ExplanationDueDate = "Monthly payments are due by the 15th of the following month.";
                FillWithMonthlyReportingPeriodDates(liabilityTransaction);
                return true;
            }
            else if (liabilityTransaction.Frequency == "Quarterly")
            {
                // Quarterly liabilities are due on the last day of the month after the quarter
                // ends, so a February transaction is due on April 30.
                liabilityTransaction.DueDate = DTGetLastDayOfMonthAfterQuarter(liabilityTransaction.TransactionDate);
                liabilityTransaction.ExplanationDueDate = "Quarterly payments are due at the end of the month following the end of the quarter.";
                FillWithQuarterlyReportingPeriodDates(liabilityTransaction);
                return true;
            }
            else
            {
                throw (new Exception("I was unable to determine the due date for this payment."));
            }
        }
    }
}
