/*
 * Sets the payment frequency and due date for Michigan withholding (Withholding / US-MI). The
 * frequency comes from last calendar year's monthly average: $40,000 or more is Accelerated,
 * anything less is Monthly. CalculateActualDueDate also handles Annual and Quarterly. For
 * Accelerated, it borrows the federal frequency so the federal due-date logic can run, then
 * restores the stored value.
 */
using System;
using Syvetix.EFP.DeadlineCalculator.PayrollViewer;

namespace Syvetix.EFP.DeadlineCalculator.PaymentWorkers
{
    public class MIW2PaymentWorker : PaymentWorker
    {
        /// <summary>
        /// Write-only, with no getter. It replaces the payrollViewer field inherited from
        /// PaymentWorker.
        /// </summary>
        public IPayrollViewer PayrollViewer { set { payrollViewer = value; } }

        public override bool SupportsTJ(TypeJur tj)
        {
            return tj == new TypeJur("Withholding", "US-MI");
        }

        public override void DetermineFrequencyForLiability(TaxWithheldTransaction liability)
        {
            decimal last12MoLiability = GetLastCalendarYearLiability(liability.TransactionDate, liability.TJ);
            // Last calendar year's total divided by 12. For example, $480,000 gives $40,000 a
            // month and Accelerated, while $479,999 gives about $39,999.92 and Monthly.
            decimal avgPerMonth = last12MoLiability / 12;

            if (avgPerMonth >= 40000)
            {
                liability.Frequency = "Accelerated";
                liability.ExplanationFrequency = "Your average monthly withholding last calendar year was " + avgPerMonth.ToString("c") + ".  Since that is more than $40,000 you are considered an 'Accelerated' payer.";
            }
            else
            {
                liability.Frequency = "Monthly";
                liability.ExplanationFrequency = "Your average monthly withholding last calendar year was " + avgPerMonth.ToString("c") + ".  Since that is less than $40,000 you are considered a 'Monthly' payer.";
            }
        }

        protected override bool CalculateActualDueDate(TaxWithheldTransaction liabilityTransaction)
        {
            switch (liabilityTransaction.Frequency)
            {
                case "Annual":
                    liabilityTransaction.ExplanationDueDate = "Annual payments must be made on or before February 28th of the following year.";
                    // A fixed February 28 of the year after the transaction.
                    liabilityTransaction.DueDate = new DateTime(liabilityTransaction.TransactionDate.Year + 1, 2, 28);
                    FillWithAnnualReportingPeriodDates(liabilityTransaction);
                    break;
                case "Quarterly":
                    liabilityTransaction.ExplanationDueDate = "Quarterly payments must be made on or before the 20th day of the month following the quarter.";
                    // This starts from the first day of the next quarter and moves to day 20. A
                    // May liability gives July 1, then July 20.
                    liabilityTransaction.DueDate = DTGetDayOfMonth(DTGetFirstDayOfNextQuarter(liabilityTransaction.TransactionDate),20);
                    FillWithQuarterlyReportingPeriodDates(liabilityTransaction);
                    break;
                case "Monthly":
                    liabilityTransaction.ExplanationDueDate = "Monthly payments must be made on or before the 20th day of the following month.";
                    liabilityTransaction.DueDate = DTGetDayOfNextMonth(liabilityTransaction.TransactionDate, 20);
                    FillWithMonthlyReportingPeriodDates(liabilityTransaction);
                    break;
                case "Accelerated":
                    // Frequency is swapped to the federal value so that FillWithFedDueDate works
                    // from the federal schedule, then set back to Accelerated. The explanation
                    // prefix is added after the call, so it wraps whatever text the call left.
                    liabilityTransaction.Frequency = GetFederalPaymentFrequency();
                    FillWithFedDueDate(liabilityTransaction, false);
                    liabilityTransaction.Frequency = "Accelerated";
                    liabilityTransaction.ExplanationDueDate = "Accelerated payments must be made according to the federal schedule." + liabilityTransaction.ExplanationDueDate;
                    break;
                default:
                    throw new Exception("I was unable to determine the due date for this payment.");
            }

            return true;
        }


    }
}
