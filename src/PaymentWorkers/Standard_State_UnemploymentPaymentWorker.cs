/*
 * Chooses payment frequencies and due dates for unemployment liabilities.
 * Standard_State_UnemploymentPaymentWorker handles state unemployment TJs and always assigns
 * Quarterly. Its due date is the last day of the month after the quarter, except for US-MO.
 * USUIPaymentWorker handles federal unemployment ("US") and picks Annual or Quarterly with a $500
 * test. For both, DetermineFrequencyForLiability must run first, because CalculateActualDueDate
 * reads the Frequency it sets.
 */
#region

using System;

#endregion

namespace Syvetix.EFP.DeadlineCalculator.PaymentWorkers
{
    class Standard_State_UnemploymentPaymentWorker : PaymentWorker
    {

        public override bool SupportsTJ(TypeJur tj)
        {
            // The comparison is case-sensitive, so a type such as "unemployment" is not claimed.
            if (String.Compare(tj.Type, "Unemployment") != 0)
                return false;
            // The federal "US" TJ goes to USUIPaymentWorker below, and US-IL is kept out of this
            // worker.
            if (tj.Jurisdiction == "US" || tj.Jurisdiction == "US-IL")
                return false;
            // A state is only claimed when Main has payment information for it.
            if (Main.GetAtlasPaymentInformationFor(tj) == null)
                return false;
            return true;
        }

        public Standard_State_UnemploymentPaymentWorker()
        {
        }

        public override void DetermineFrequencyForLiability(TaxWithheldTransaction liability)
        {
            liability.Frequency = "Quarterly";

            // The allowed frequencies only change the explanation wording; Frequency is Quarterly
            // whatever this returns.
            var allowedFrequencies = Main.GetAllowedPaymentFrequenciesFor(liability.TJ.Type, liability.TJ.Jurisdiction);

            if (allowedFrequencies.Count > 1)
                liability.ExplanationFrequency = Main.GetJurisdictionRowForJurisdictionID(liability.TJ.Jurisdiction).Name + " unemployment payments are due Quarterly unless the state specifically informs you otherwise.";
            else
                liability.ExplanationFrequency = Main.GetJurisdictionRowForJurisdictionID(liability.TJ.Jurisdiction).Name + " unemployment payments are due Quarterly.";
        }

        protected override bool CalculateActualDueDate(TaxWithheldTransaction liability)
        {
            liability.ExplanationDueDate = "Quarterly payments must be made by the last day of the month following the end of the quarter.";
            liability.DueDate = DTGetLastDayOfMonthAfterQuarter(liability.TransactionDate);

            // For US-MO the due date is the 25th of the month after the transaction, not of the
            // month after the quarter. A payroll on February 10 is due March 25.
            if (liability.TJ.Jurisdiction == "US-MO")
                liability.DueDate = DTGetDayOfNextMonth(liability.TransactionDate, 25);

            FillWithQuarterlyReportingPeriodDates(liability);

            return false;
        }

    }

    public class USUIPaymentWorker : PaymentWorker
    {
        public override bool SupportsTJ(TypeJur tj)
        {
            return (tj == new TypeJur("Unemployment", "US"));
        }

        public override void DetermineFrequencyForLiability(TaxWithheldTransaction liability)
        {

            string maxBalName = String.Empty;
            decimal maxBal = GetMaximumQtrlyLiabilityOver12Months(liability.TransactionDate, liability.TJ, out maxBalName);
            // Annual needs both the current balance and the largest quarter of the past 12 months
            // under $500. A balance of $300 with one $520 quarter gives Quarterly.
            if (liability.Balance < 500 && maxBal < 500)
            {
                liability.Frequency = "Annual";
                liability.ExplanationFrequency = "You have accumulated less than $500 of FUTA liability and therefore do not need to file this liability until year-end.";
            }
            else
            {
                liability.Frequency = "Quarterly";
                liability.ExplanationFrequency = "You are required to pay your FUTA liability at the end of this quarter because your liability exceeds $500.";
            }
        }

        protected override bool CalculateActualDueDate(TaxWithheldTransaction liabilityTransaction)
        {
            switch (liabilityTransaction.Frequency)
            {
                case "Quarterly":
                    liabilityTransaction.DueDate = DTGetLastDayOfMonthAfterQuarter(liabilityTransaction.TransactionDate);
                    liabilityTransaction.ExplanationDueDate = "Quarterly payments are due the last day of the month following the end of the quarter.   (April 30, July 31, October 31, and January 31)";
                    FillWithQuarterlyReportingPeriodDates(liabilityTransaction);
                    return true;
                case "Annual":
                    // A transaction in year Y is due on January 31 of year Y+1.
                    liabilityTransaction.DueDate = new DateTime(liabilityTransaction.TransactionDate.Year + 1, 1, 31);
                    liabilityTransaction.ExplanationDueDate = "Annual payments due by January 31 of the folllowing year.";
                    FillWithAnnualReportingPeriodDates(liabilityTransaction);
                    return true;

                // Any frequency other than Quarterly or Annual ends here, so Frequency must
                // already be set.
                default:
                    throw new Exception("Can not calculate due date.");
            }
        }
    }
}
