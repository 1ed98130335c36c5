/*
 * DetermineFrequencyForLiability puts every Withholding/US-ND liability on the Quarterly schedule
 * without looking at any amounts. CalculateActualDueDate also handles Annual, using a January 31
 * deadline, and throws for anything else.
 */
using System;

using Syvetix.EFP;

namespace Syvetix.EFP.DeadlineCalculator.PaymentWorkers
{
    public class NDW2PaymentWorker : PaymentWorker
    {
        public override bool SupportsTJ(TypeJur tj)
        {
            return (tj == new TypeJur("Withholding", "US-ND"));
        }

        public override void DetermineFrequencyForLiability(TaxWithheldTransaction liability)
        {
            // This code always writes Quarterly, so the Annual branch below runs only if Frequency
            // has been set to Annual elsewhere.
            liability.Frequency = "Quarterly";
            liability.ExplanationFrequency = "All payers are Quarterly payers unless ND specifically designates an employer as an Annual Payer.";
        }

        protected override bool CalculateActualDueDate(TaxWithheldTransaction liabilityTransaction)
        {
            if (liabilityTransaction.Frequency == "Quarterly")
            {
                // The due date is the last day of the month after the quarter ends; for example, a
                // May transaction is due on July 31.
                liabilityTransaction.DueDate = DTGetLastDayOfMonthAfterQuarter(liabilityTransaction.TransactionDate);
                liabilityTransaction.ExplanationDueDate = "Quarterly payments are due by the last day of the month following the end of the calendar quarter.";
                FillWithQuarterlyReportingPeriodDates(liabilityTransaction);
                return true;
            }
            else if (liabilityTransaction.Frequency == "Annual")
            {
                // Annual liabilities are due January 31 of the year after the transaction.
                liabilityTransaction.DueDate = new DateTime(liabilityTransaction.TransactionDate.Year + 1, 1, 31);
                liabilityTransaction.ExplanationDueDate = "Annual payments are due on January 31st.";
                FillWithAnnualReportingPeriodDates(liabilityTransaction);
                return true;
            }
            else
            {
                throw (new Exception("I was unable to determine the due date for this payment."));
            }
        }
    }
}
