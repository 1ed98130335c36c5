/*
 * Chooses the payment frequency and due date for Arizona withholding (Withholding / US-AZ). The
 * choice rests on the average quarterly liability over 12 months: a small average gives Quarterly,
 * and a larger one copies the employer's federal deposit frequency. CalculateActualDueDate
 * computes Quarterly and Annual dates itself. For Monthly and Semi-Weekly it hands off to
 * FillWithFedDueDate and then adds an Arizona prefix to the explanation.
 */
using System;

namespace Syvetix.EFP.DeadlineCalculator.PaymentWorkers
{
    public class AZW2PaymentWorker : PaymentWorker
    {
        public override bool SupportsTJ(TypeJur tj)
        {
            return tj == new TypeJur("Withholding", "US-AZ");
        }

        public override void DetermineFrequencyForLiability(TaxWithheldTransaction liability)
        {
            string explanation;
            decimal avg = GetAverageQtrLiabilityOver12Months(liability.TransactionDate, liability.TJ, out explanation);

            // The test is <= 1500, so an average of exactly $1,500.00 per quarter stays Quarterly.
            // Anything above that takes the federal frequency.
            if (avg <= 1500)
            {
                liability.ExplanationFrequency = "Arizona allows employers to pay withholding tax quarterly as long as their average withholding per quarter is $1,500 or less.  " + explanation + "  Since that amount does not exceed $1,500, you are a Quarterly payer.";
                liability.Frequency = "Quarterly";
            }
            else
            {
                liability.ExplanationFrequency = "Arizona requires employers to pay Arizona withholding tax at the same time they pay their federal tax liability if their average withholding per quarter is more than $1,500.  " + explanation + "  Since that amount exceeds $1,500, your payments are due with the same frequency as your federal withholding deposits.  You have indicated that your federal payments are due " + GetFederalPaymentFrequency() + ".";
                // GetFederalPaymentFrequency is called twice, once for the text and once for the
                // value. Whatever string it returns must be one that CalculateActualDueDate
                // recognises.
                liability.Frequency = GetFederalPaymentFrequency();
            }
        }

        protected override bool CalculateActualDueDate(TaxWithheldTransaction liabilityTransaction)
        {
            bool result;
            switch (liabilityTransaction.Frequency)
            {
                case "Quarterly":
                    liabilityTransaction.DueDate = DTGetLastDayOfMonthAfterQuarter(liabilityTransaction.TransactionDate);
                    liabilityTransaction.ExplanationDueDate = "Quarterly payments are due at the end of the month following the quarter in which wages were withheld.";
                    FillWithQuarterlyReportingPeriodDates(liabilityTransaction);
                    break;
                case "Annual":
                    liabilityTransaction.ExplanationDueDate = "Annual payments are due at the end of the month following the year.";
                    // The reporting period is filled before the due date because the due date is
                    // derived from ReportingPeriodEndDate. A period ending December 31 gives a due
                    // date of January 31.
                    FillWithAnnualReportingPeriodDates(liabilityTransaction);
                    liabilityTransaction.DueDate = DTGetLastDayOfNextMonth(liabilityTransaction.ReportingPeriodEndDate);
                    break;
                case "Monthly":
                    // The due date comes from the federal logic. The explanation is prefixed only
                    // after that call, so it wraps whatever text FillWithFedDueDate left. The
                    // call's own result is returned.
                    result = FillWithFedDueDate(liabilityTransaction);
                    liabilityTransaction.ExplanationDueDate = "Arizona requires " + liabilityTransaction.Frequency + " payers to remit their taxes along the federal governments deadlines.  " + liabilityTransaction.ExplanationDueDate;
                    return result;
                case "Semi-Weekly":
                    // Same as Monthly, except that false is passed as the second argument of
                    // FillWithFedDueDate.
                    result = FillWithFedDueDate(liabilityTransaction, false);
                    liabilityTransaction.ExplanationDueDate = "Arizona requires " + liabilityTransaction.Frequency + " payers to remit their taxes along the federal governments deadlines.  " + liabilityTransaction.ExplanationDueDate;
                    return result;
                default:
                    // A federal frequency copied above that is not Monthly or Semi-Weekly ends up
                    // here and throws.
                    throw new Exception("Could not calculate due date");
            }

            return true;
        }
    }
}
