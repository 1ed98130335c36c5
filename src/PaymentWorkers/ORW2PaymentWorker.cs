/*
 * Makes Withholding/US-OR liabilities follow the federal schedule. Frequency is copied from
 * GetFederalPaymentFrequency, and the dates come from FillWithFedDueDate. The only Oregon-specific
 * changes are a prefix on the explanation and a different due date when the federal frequency is
 * Quarterly.
 */
using System;

using Syvetix.EFP;

namespace Syvetix.EFP.DeadlineCalculator.PaymentWorkers
{
    public class ORW2PaymentWorker : PaymentWorker
    {
        public override bool SupportsTJ(TypeJur tj)
        {
            return (tj == new TypeJur("Withholding", "US-OR"));
        }

        public override void DetermineFrequencyForLiability(TaxWithheldTransaction liability)
        {

            liability.ExplanationFrequency = "Oregon requires employers to pay Oregon withholding tax at the same time they pay their federal tax liability .  You have indicated that your federal payments are due " + GetFederalPaymentFrequency() + ".";
            // Because Frequency is whatever string the federal setting returns, the only special
            // case below is when that string is exactly "Quarterly".
            liability.Frequency = GetFederalPaymentFrequency();
        }

        protected override bool CalculateActualDueDate(TaxWithheldTransaction liabilityTransaction)
        {
            // The federal helper sets the dates and explanation first. The Oregon prefix is then
            // added, and for Quarterly the DueDate is replaced with quarter end plus 30 days,
            // keeping the helper's reporting period. The helper's return value is passed through
            // unchanged.
            bool retVal = FillWithFedDueDate(liabilityTransaction, false);
            liabilityTransaction.ExplanationDueDate = "Oregon requires " + liabilityTransaction.Frequency + " payers to remit their taxes along the federal governments deadlines.  " + liabilityTransaction.ExplanationDueDate;
            if (liabilityTransaction.Frequency == "Quarterly")
            {
                liabilityTransaction.DueDate = DTGetLastDayOfQuarter(liabilityTransaction.TransactionDate).AddDays(30);
            }

            return retVal;
        }
    }
}
