/*
 * Chooses the federal deposit schedule for the TypeJur with type "Withholding" and jurisdiction
 * "US", and sends every due date to the shared federal calculation. Lookback liability above
 * 50,000 means Semi-Weekly. Fifty thousand or less means Monthly, unless any single liability
 * entry since 1900 reached 100,000.
 */
using System;

namespace Syvetix.EFP.DeadlineCalculator.PaymentWorkers
{
    public class USW2PaymentWorker : PaymentWorker
    {
        public override bool SupportsTJ(TypeJur tj)
        {
            return (tj == new TypeJur("Withholding", "US"));
        }
        public override void DetermineFrequencyForLiability(TaxWithheldTransaction liability)
        {
            decimal lookbackTax = GetFederalLiabilityAcrossFederalLookBackPeriod(liability.TransactionDate);
            // Exactly 50,000 falls in the lower tier.
            if (lookbackTax <= 50000)
            {
                // In the caching viewer the 100,000 test is inclusive and per entry: one check
                // date totalling exactly 100,000 is enough, while several smaller dates summing
                // past it are not.
                if (payrollViewer.HasEverHadOverXLiabilityInAPayroll(liability.TJ, 100000, new DateTime(1900,1,1)))
                {
                    liability.Frequency = "Semi-Weekly";
                    liability.ExplanationFrequency = "You have had to make a next-day payment at some point in the past.  Companies that have ever needed a next-day payment must deposit on a Semi-Weekly basis.";
                }
                else
                {
                    liability.Frequency = "Monthly";
                    liability.ExplanationFrequency = "You have accumulated " + lookbackTax.ToString("c") + " of federal withholding liability during the most recent lookback period (the 12 months preceeding the most recent July 1st).  Since this amount is $50,000 or less, you are a Monthly Depositor.";
                }
            }
            else
            {
                liability.Frequency = "Semi-Weekly";
                liability.ExplanationFrequency = "You have accumulated " + lookbackTax.ToString("c") + " of federal withholding liability during the most recent lookback period (the 12 months preceeding the most recent July 1st).  Since this amount is over $50,000, you are a Semi-Weekly Depositor.";
            }
        }
        protected override bool CalculateActualDueDate(TaxWithheldTransaction liabilityTransaction)
        {
            return (FillWithFedDueDate(liabilityTransaction, false));
        }
    }
}
