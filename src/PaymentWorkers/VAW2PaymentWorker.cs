/*
 * Sets the payment frequency and due date for Virginia withholding (Withholding / US-VA). The
 * monthly liability average over 12 months falls into one of three bands: Quarterly, Monthly or
 * Semi-Weekly. CalculateActualDueDate computes the Quarterly and Monthly dates itself and returns
 * the federal result for Semi-Weekly. Any other string throws.
 */
using System;

namespace Syvetix.EFP.DeadlineCalculator.PaymentWorkers
{
    public class VAW2PaymentWorker : PaymentWorker
    {
        public override bool SupportsTJ(TypeJur tj)
        {
            return tj == new TypeJur("Withholding", "US-VA");
        }

        public override void DetermineFrequencyForLiability(TaxWithheldTransaction liability)
        {
            string expl;

            // The value tested is the monthly average from GetAverageMnthlyLiabilityOver12Months.
            // Below $100 is Quarterly, $100 up to $999.99 is Monthly, and $1,000 or more is
            // Semi-Weekly; so $250 gives Monthly and exactly $1,000.00 gives Semi-Weekly.
            decimal running12MonthTotalOfWithheldTax = GetAverageMnthlyLiabilityOver12Months(liability.TransactionDate, liability.TJ, out expl);
            if (running12MonthTotalOfWithheldTax < 100)
            {
                liability.ExplanationFrequency = expl + "  If your average tax liability is less than $100 per month, you will be assigned a quarterly payer status.";
                liability.Frequency = "Quarterly";
            }
            else if (running12MonthTotalOfWithheldTax < 1000)
            {
                liability.ExplanationFrequency = expl + "  If your average tax liability is more than $100 but less than $1,000 per month, you will be assigned a monthly payer status.";
                liability.Frequency = "Monthly";
            }
            else
            {
                liability.ExplanationFrequency = expl + "  If your average tax liability is more than $1,000 per month, you will be assigned a semi-weekly payer status.";
                liability.Frequency = "Semi-Weekly";
            }
        }

        protected override bool CalculateActualDueDate(TaxWithheldTransaction liabilityTransaction)
        {
            switch (liabilityTransaction.Frequency)
            {
                case "Quarterly":
                    liabilityTransaction.ExplanationDueDate = "Quarterly Payers are due on the last day of the month following the close of each quarter.";
                    liabilityTransaction.DueDate = DTGetLastDayOfMonthAfterQuarter(liabilityTransaction.TransactionDate);
                    FillWithQuarterlyReportingPeriodDates(liabilityTransaction);
                    break;

                case "Monthly":
                    liabilityTransaction.ExplanationDueDate = "Monthly Payers are due on the 25th day of the next month.";
                    // The 25th of the month after the transaction, e.g. an August liability is due
                    // September 25.
                    liabilityTransaction.DueDate = DTGetDayOfNextMonth(liabilityTransaction.TransactionDate, 25);
                    FillWithMonthlyReportingPeriodDates(liabilityTransaction);
                    break;

                case "Semi-Weekly":
                    // Returns FillWithFedDueDate's result, so the Semi-Weekly dates and
                    // explanation come only from that call.
                    return FillWithFedDueDate(liabilityTransaction);

                default:
                    throw new Exception("I was unable to determine the due date for this payment.");
            }

            return true;
        }
    }
}
