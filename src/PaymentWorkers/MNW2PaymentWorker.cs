/*
 * Sets the payment frequency and due date for Minnesota withholding (Withholding / US-MN). It uses
 * last calendar year's total and the previous quarter's total: a large previous quarter copies the
 * federal frequency, a small year gives Annual, and the rest is Quarterly. CalculateActualDueDate
 * handles Annual, which depends on the current Balance, and Quarterly itself. Every other
 * Frequency goes to the federal due-date logic.
 */
using System;

namespace Syvetix.EFP.DeadlineCalculator.PaymentWorkers
{
    public class MNW2PaymentWorker : PaymentWorker
    {
        public override bool SupportsTJ(TypeJur tj)
        {
            return tj == new TypeJur("Withholding", "US-MN");
        }

        public override void DetermineFrequencyForLiability(TaxWithheldTransaction liability)
        {
            // The quarter check runs first. A previous quarter above $1,500 wins even when the
            // yearly total is only a few hundred dollars.
            decimal last12MoLiability = GetLastCalendarYearLiability(liability.TransactionDate, liability.TJ);
            decimal lastQtrLiability = GetLastQtrLiability(liability.TransactionDate, liability.TJ);

            if (lastQtrLiability > 1500)
            {
                liability.Frequency = GetFederalPaymentFrequency();
                if (liability.Frequency == "Next-Day") liability.Frequency = "Semi-Weekly";	//MN doesnt have next-day, so next day equals semi-weekly.
                liability.ExplanationFrequency = "You withheld " + lastQtrLiability.ToString("c") + " of MN taxes in the previous quarter.  Since that is over $1,500, Minnesota requires that you remit with the same frequency as your federal depositing schedule.  You have indicated that you are a " + liability.Frequency + " payer with the federal government.";
            }
            else if (last12MoLiability <= 500)
            {
                liability.Frequency = "Annual";
                liability.ExplanationFrequency = "You withheld " + last12MoLiability.ToString("c") + " of MN taxes during the last calendar year.  Since this is $500 or less, you must remit payments Annual.";
            }
            else if (lastQtrLiability <= 1500)
            {
                // The remaining case: a year above $500 with a previous quarter of $1,500 or less.
                liability.Frequency = "Quarterly";
                liability.ExplanationFrequency = "You withheld " + last12MoLiability.ToString("c") + " of MN taxes during the last calendar year and " + lastQtrLiability.ToString("c") + " of taxes during the previous quarter.";
                liability.ExplanationFrequency += "  Since you withheld more than $500 in the previous calendar year and $1,500 or less in the previous quarter, you must remit Quarterly";
            }
            else
                throw new Exception("I was unable to determine the frequency for this payment.");
        }

        protected override bool CalculateActualDueDate(TaxWithheldTransaction liabilityTransaction)
        {
            switch (liabilityTransaction.Frequency)
            {
                case "Annual":
                    // A balance of exactly $500 is not yet over $500, so it stays annual.
                    if (liabilityTransaction.Balance <= 500)
                    {
                        liabilityTransaction.ExplanationDueDate = "Since you are an annual payer and your balance is not yet over $500, you do not need to remit this amount until February 28th of the following calendar year.";
                        liabilityTransaction.DueDate = new DateTime(liabilityTransaction.TransactionDate.Year + 1, 2, 28);
                        FillWithAnnualReportingPeriodDates(liabilityTransaction);
                    }
                    else
                    {
                        liabilityTransaction.ExplanationDueDate = "Since you are an annual payer and your balance has risen above $500, you must pay off this liability on the last day of the following month.";
                        // Once the balance is above $500, the liability is due at the end of the
                        // next month and reported monthly. A March liability with a $600 balance
                        // is due April 30.
                        liabilityTransaction.DueDate = DTGetLastDayOfNextMonth(liabilityTransaction.TransactionDate);
                        FillWithMonthlyReportingPeriodDates(liabilityTransaction);
                    }
                    break;
                case "Quarterly":
                    liabilityTransaction.ExplanationDueDate = "Quarterly payers must remit by the end of month following the end of the quarter in which wages were withheld.";
                    liabilityTransaction.DueDate = DTGetLastDayOfMonthAfterQuarter(liabilityTransaction.TransactionDate);
                    FillWithQuarterlyReportingPeriodDates(liabilityTransaction);
                    break;
                default:
                    // Frequencies copied from the federal setting, such as Semi-Weekly or Monthly,
                    // land here. FillWithFedDueDate's return value is discarded, and the method
                    // still returns true.
                    FillWithFedDueDate(liabilityTransaction);
                    break;
            }

            return true;
        }
    }
}
