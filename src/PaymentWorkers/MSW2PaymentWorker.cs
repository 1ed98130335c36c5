/*
 * Sorts Withholding/US-MS liabilities by the 12-month average monthly liability into
 * Monthly-Accelerated, Monthly or Quarterly, and dates each one. For Monthly-Accelerated, the
 * liability's SpecialLiabilityIndicator chooses between the regular monthly deadline and an
 * estimated-payment record whose dates all equal the transaction date. Only that special case
 * returns false; the other branches return true, and an unknown Frequency throws.
 */
using System;

using Syvetix.EFP;

namespace Syvetix.EFP.DeadlineCalculator.PaymentWorkers
{
    public class MSW2PaymentWorker : PaymentWorker
    {
        public override bool SupportsTJ(TypeJur tj)
        {
            return (tj == new TypeJur("Withholding", "US-MS"));
        }

        public override void DetermineFrequencyForLiability(TaxWithheldTransaction liability)
        {
            String over12MonthExplanation2;
            // The out parameter carries the 12-month explanation, which each branch uses as the
            // start of ExplanationFrequency.
            decimal averageMonth = GetAverageMnthlyLiabilityOver12Months(liability.TransactionDate, liability.TJ, out over12MonthExplanation2);
            // The thresholds are strict: above 20000 is Monthly-Accelerated, above 300 up to 20000
            // is Monthly, and 300 or less, including zero, is Quarterly. For example, exactly 300
            // gives Quarterly and 20000 gives Monthly.
            if (averageMonth > 20000)
            {
                liability.ExplanationFrequency = over12MonthExplanation2 + "  More than $20000 of tax liability per month requires Monthly payment with an accelerated June payment due on the 25th.";
                liability.Frequency = "Monthly-Accelerated";
                return;
            }
            else if (averageMonth > 300)
            {
                liability.ExplanationFrequency = over12MonthExplanation2 + "  More than $300 of tax liability per month requires Monthly payment.";
                liability.Frequency = "Monthly";
                return;
            }
            else
            {
                liability.ExplanationFrequency = over12MonthExplanation2 + "  $300 or less of tax liability per month (less than $900 per quarter) requires Quarterly payment.";
                liability.Frequency = "Quarterly";
                return;
            }
        }

        protected override bool CalculateActualDueDate(TaxWithheldTransaction liabilityTransaction)
        {
            if (liabilityTransaction.Frequency == "Monthly")
            {
                liabilityTransaction.ExplanationDueDate = "Monthly payments are due on the 15th of the month after the current month.";
                liabilityTransaction.DueDate = DTGetDayOfNextMonth(liabilityTransaction.TransactionDate, 15);
                FillWithMonthlyReportingPeriodDates(liabilityTransaction);
                return true;
            }
            else if (liabilityTransaction.Frequency == "Monthly-Accelerated")
            {
                // Only a flagged liability takes this path. Start, end and due dates all become
                // the TransactionDate and the method returns false. An unflagged
                // Monthly-Accelerated liability follows the same 15th-of-next-month rule as plain
                // Monthly.
                if (liabilityTransaction.SpecialLiabilityIndicator == true)
                {
                    liabilityTransaction.ReportingPeriodStartDate = liabilityTransaction.TransactionDate;
                    liabilityTransaction.ReportingPeriodEndDate = liabilityTransaction.TransactionDate;
                    liabilityTransaction.DueDate = liabilityTransaction.TransactionDate;
                    liabilityTransaction.ExplanationDueDate = "Monthly-Accelerated payers are required to make an estimated payment of 75% of their estimated June liability by June 25th.";
                    return false;
                }
                else
                {
                    liabilityTransaction.ExplanationDueDate = "Monthly payments are due on the 15th of the month after the current month.";
                    liabilityTransaction.DueDate = DTGetDayOfNextMonth(liabilityTransaction.TransactionDate, 15);
                    FillWithMonthlyReportingPeriodDates(liabilityTransaction);
                    return true;
                }

            }
            else if (liabilityTransaction.Frequency == "Quarterly")
            {
                liabilityTransaction.ExplanationDueDate = "Quarterly payments are due on the 15th of the month after the current quarter.";
                // The due date is the 15th of the month that opens the next quarter, found by
                // moving to the first day of the next quarter and then to day 15. For example, a
                // February transaction gives April 15.
                liabilityTransaction.DueDate = DTGetDayOfMonth(DTGetFirstDayOfNextQuarter(liabilityTransaction.TransactionDate), 15);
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
