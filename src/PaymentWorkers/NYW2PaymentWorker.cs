/*
 * Puts every Withholding/US-NY liability on the 3-Day schedule and sets its due date two banking
 * days after the transaction. The reporting period is that single day. CalculateActualDueDate also
 * accepts Quarterly and 5-Day and treats all three the same; any other string throws.
 */
using System;

using Syvetix.EFP;

namespace Syvetix.EFP.DeadlineCalculator.PaymentWorkers
{
    public class NYW2PaymentWorker : PaymentWorker
    {
        public override bool SupportsTJ(TypeJur tj)
        {
            return (tj == new TypeJur("Withholding", "US-NY"));
        }

        public override void DetermineFrequencyForLiability(TaxWithheldTransaction liability)
        {
            liability.Frequency = "3-Day";
            liability.ExplanationFrequency = "NY withholding payments must be made within 2 business days after your tax liability balance exceeds $700.";
        }

        protected override bool CalculateActualDueDate(TaxWithheldTransaction liabilityTransaction)
        {
            switch (liabilityTransaction.Frequency)
            {
                case "Quarterly":
                case "3-Day":
                case "5-Day":
                    // DTAddBankingDays counts the two days using the liability's TJ. Start and end
                    // dates are both set to the TransactionDate.
                    liabilityTransaction.DueDate = DTAddBankingDays(liabilityTransaction.TransactionDate, 2, liabilityTransaction.TJ);
                    liabilityTransaction.ExplanationDueDate = "You must remit payment within 2 banking days following the payroll when your total liability balance for New York State, New York City, and Yonkers exceeds $700.";
                    liabilityTransaction.ReportingPeriodStartDate = liabilityTransaction.TransactionDate;
                    liabilityTransaction.ReportingPeriodEndDate = liabilityTransaction.TransactionDate;
                    return true;
                default:
                    throw (new Exception("Can not calculate due date."));

            }
        }
    }
}
