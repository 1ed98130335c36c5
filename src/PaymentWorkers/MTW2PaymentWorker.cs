/*
 * Sets Withholding/US-MT liabilities to Accelerated, Monthly or Annual from their total over the
 * federal lookback period, then dates them. Accelerated payers borrow the federal deadline: their
 * Frequency is swapped for the federal frequency during the FillWithFedDueDate call and then
 * restored. Monthly and Annual dates are computed directly here, and an unknown Frequency throws.
 */
using System;

using Syvetix.EFP;

namespace Syvetix.EFP.DeadlineCalculator.PaymentWorkers
{
    public class MTW2PaymentWorker : PaymentWorker
    {
        public override bool SupportsTJ(TypeJur tj)
        {
            return (tj == new TypeJur("Withholding", "US-MT"));
        }

        public override void DetermineFrequencyForLiability(TaxWithheldTransaction liability)
        {
            // This is a total over the lookback period, not a monthly average. The checks below
            // run from the highest threshold down, and each one returns early, so their order
            // matters.
            decimal month12Tot = GetMyLiabilityAcrossFederalLookBackPeriod(liability.TransactionDate, liability.TJ);
            liability.ExplanationFrequency = "Over the lookback period of July 1st through the most recent June 30th, your company has accrued " + month12Tot.ToString("c") + " of MT liability.";
            // 12000 or more is Accelerated, 1200 up to 11999.99 is Monthly, and anything less is
            // Annual. For example, a total of 5000 gives Monthly.
            if (month12Tot >= 12000)
            {
                liability.Frequency = "Accelerated";
                liability.ExplanationFrequency = liability.ExplanationFrequency + "  Since this liability is over $12,000, you are considered an 'Accelerated' payer.";
                return;
            }

            if (month12Tot >= 1200)
            {
                liability.Frequency = "Monthly";
                liability.ExplanationFrequency = liability.ExplanationFrequency + "  Since this liability is over $1,200, you are considered a 'Monthly' payer.";
                return;
            }

            liability.Frequency = "Annual";
            liability.ExplanationFrequency = liability.ExplanationFrequency + "  Since this liability is less than $12,000, you are considered an 'Annual' payer.";
        }

        protected override bool CalculateActualDueDate(TaxWithheldTransaction liabilityTransaction)
        {
            switch (liabilityTransaction.Frequency)
            {
                case "Accelerated":
                    // The federal frequency is written in temporarily so that FillWithFedDueDate
                    // computes dates for that schedule; "Accelerated" is then restored. If the
                    // helper throws, the federal value is left on the liability.
                    liabilityTransaction.Frequency = this.GetFederalPaymentFrequency();
                    FillWithFedDueDate(liabilityTransaction, false);
                    liabilityTransaction.Frequency = "Accelerated";
                    // This prepends to whatever ExplanationDueDate FillWithFedDueDate left behind,
                    // so it must come after that call.
                    liabilityTransaction.ExplanationDueDate = "Accelerated payments must be made according to the federal schedule: " + liabilityTransaction.ExplanationDueDate;
                    return true;
                case "Monthly":
                    liabilityTransaction.ExplanationDueDate = "Monthly payments are due on the 15th of the month after the current month.";
                    liabilityTransaction.DueDate = DTGetDayOfNextMonth(liabilityTransaction.TransactionDate, 15);
                    FillWithMonthlyReportingPeriodDates(liabilityTransaction);
                    return true;
                case "Annual":
                    // The date is a fixed February 28 of the following year, in leap years as
                    // well.
                    liabilityTransaction.DueDate = new DateTime(liabilityTransaction.TransactionDate.Year + 1, 2, 28);
                    liabilityTransaction.ExplanationDueDate = "Your annual payment is due by February 28th of the following year.";
                    FillWithAnnualReportingPeriodDates(liabilityTransaction);
                    return true;
                default:
                    throw (new Exception("I was unable to determine the due date for this payment."));
            }
        }
    }
}
