/*
 * Sets remittance frequency and due date for the TypeJur with type "Withholding" and jurisdiction
 * "US-SC", branching on whether the payroll viewer reports the corporate state of residency as
 * "SC". Residents copy the federal frequency and defer due dates to the federal calculation, with
 * the explanation prefixed. Non-residents get Quarterly or Monthly from quarter-to-date
 * withholding. Both methods query residency separately, so they take matching branches only while
 * the viewer returns the same state.
 */
using System;

namespace Syvetix.EFP.DeadlineCalculator.PaymentWorkers
{
    public class SCW2PaymentWorker : PaymentWorker
    {
        public override bool SupportsTJ(TypeJur tj)
        {
            return (tj == new TypeJur("Withholding", "US-SC"));
        }
        public override void DetermineFrequencyForLiability(TaxWithheldTransaction liability)
        {
            bool isSCResident = (payrollViewer.GetCorporateStateOrProvinceOfResidency() == "SC");
            if (isSCResident)
            {
                string federalAcceleratedFrequency = GetFederalPaymentFrequency();
                liability.ExplanationFrequency = "As a resident of SC, your tax payment schedule follows that of your federal payments.  You have indicated that you remit federal taxes on a " + federalAcceleratedFrequency.ToString() + " basis.";
                liability.Frequency = federalAcceleratedFrequency;
            }
            else
            {
                // The cut-off is strict: 499.99 withheld so far this quarter gives Quarterly, and
                // exactly 500 gives Monthly.
                decimal NonResQTDHoldings = GetQTDLiability(liability.TransactionDate, liability.TJ);
                if (NonResQTDHoldings < 500)
                {
                    liability.ExplanationFrequency = "You are a non-resident employer in the state of SC who has withheld " + NonResQTDHoldings.ToString("c") + " in state tax so far this quarter.  Since this is less than $500.00 you must make tax payments on a quarterly basis.";
                    liability.Frequency = "Quarterly";
                }
                else
                {
                    liability.ExplanationFrequency = "You are a non-resident employer in the state of SC who has withheld " + NonResQTDHoldings.ToString("c") + " in state tax so far this quarter.  Since this $500.00 or more, you must make tax payments on a monthly basis.";
                    liability.Frequency = "Monthly";
                }
            }
        }
        protected override bool CalculateActualDueDate(TaxWithheldTransaction liabilityTransaction)
        {
            bool isSCResident = (payrollViewer.GetCorporateStateOrProvinceOfResidency() == "SC");
            // We defer to the Federal Deadline Calculator if the person is in SC.
            if (isSCResident)
            {
                // The federal helper's result is returned as is, after its explanation is wrapped
                // with the state sentence.
                bool retVal = FillWithFedDueDate(liabilityTransaction, false);
                liabilityTransaction.ExplanationDueDate = "South Carolina requires " + liabilityTransaction.Frequency + " payers to remit their taxes along the federal governments deadlines.  " + liabilityTransaction.ExplanationDueDate;
                return retVal;
            }
            else
            {
                switch (liabilityTransaction.Frequency)
                {
                    case "Quarterly":
                        liabilityTransaction.ExplanationDueDate = "For Quarterly Payers, the remittance is due by the last day of the month following the end of the quarter.";
                        liabilityTransaction.DueDate = DTGetLastDayOfMonthAfterQuarter(liabilityTransaction.TransactionDate);
                        FillWithQuarterlyReportingPeriodDates(liabilityTransaction);
                        return true;
                    case "Monthly":
                        liabilityTransaction.ExplanationDueDate = "For Monthly Payers, the remittance is due on the 15th day of the month following the liabilityTransaction.";
                        // Due on the 15th of the following month, e.g. a transaction in month 3 is
                        // due on the 15th of month 4.
                        liabilityTransaction.DueDate = DTGetDayOfNextMonth(liabilityTransaction.TransactionDate, 15);
                        FillWithMonthlyReportingPeriodDates(liabilityTransaction);
                        return true;
                    // This case passes true to the federal helper and reports success without
                    // checking its return value; the non-resident frequency logic above never
                    // assigns Semi-Weekly.
                    case "Semi-Weekly":
                        FillWithFedDueDate(liabilityTransaction, true);
                        return true;
                }
            }
            // Reached only by non-residents whose frequency matches none of the three cases.
            throw new Exception("Could not calculated due date for a payment frequency.");
        }
    }
}
