/*
 * Sets the payment frequency and due dates for District of Columbia withholding (Withholding /
 * US-DC). The frequency comes from the average monthly liability over 12 months, split into three
 * bands: Annual, Quarterly and Monthly. CalculateActualDueDate maps each band to a due date on the
 * 20th and fills the matching reporting period. Any other Frequency string throws.
 */
using System;

namespace Syvetix.EFP.DeadlineCalculator.PaymentWorkers
{
    public class DCW2PaymentWorker : PaymentWorker
    {
        public override bool SupportsTJ(TypeJur tj)
        {
            return tj == new TypeJur("Withholding", "US-DC");
        }

        public override void DetermineFrequencyForLiability(TaxWithheldTransaction liability)
        {
            string explanation;
            // The bands are half-open: below $200 is Annual, $200 up to $799.99 is Quarterly, and
            // $800 or more is Monthly. For example, $500 gives Quarterly and exactly $800.00 gives
            // Monthly.
            decimal avgLiab = GetAverageMnthlyLiabilityOver12Months(liability.TransactionDate, liability.TJ, out explanation);

            //12 month cumulative income tax and related interest withheld equal to:
            //Less than $200.00 - Annual Returns and Payments
            //At least $200.00, but less than $800.00 - Quarterly Returns and Payments
            //$800.00 or more- Monthly Returns and Payments

            if (avgLiab < 200)
            {
                liability.ExplanationFrequency = explanation + "  An employer whose average tax liability is below $200.00 per month is an Annual Payer.";
                liability.Frequency = "Annual";
            }
            else if (avgLiab < 800)
            {
                liability.ExplanationFrequency = explanation + "  An employer whose average tax liability is between $200 and $800 per month is a Quarterly Payer.";
                liability.Frequency = "Quarterly";
            }
            else
            {
                liability.ExplanationFrequency = explanation + "  An employer whose average tax liability is $800 or more per month is a Monthly Payer.";
                liability.Frequency = "Monthly";
            }
        }

        protected override bool CalculateActualDueDate(TaxWithheldTransaction liabilityTransaction)
        {
            if (liabilityTransaction.Frequency == "Annual")
            {
                // The date is built from the transaction's year alone, so every Annual liability
                // of that year is due January 20 of the next year.
                liabilityTransaction.DueDate = new DateTime(liabilityTransaction.TransactionDate.Year + 1, 1, 20);
                liabilityTransaction.ExplanationDueDate = "Your annual payment is due by January 20th of the following year.";
                FillWithAnnualReportingPeriodDates(liabilityTransaction);

            }
            else if (liabilityTransaction.Frequency == "Quarterly")
            {
                liabilityTransaction.ExplanationDueDate = "Quarterly Payers must remit on the 20th day of the month following the end of the quarter.";
                // Takes the last day of the month after the quarter, then moves to day 20 of that
                // same month. A February liability gives April 30, then April 20.
                liabilityTransaction.DueDate = DTGetDayOfMonth(DTGetLastDayOfMonthAfterQuarter(liabilityTransaction.TransactionDate), 20);
                FillWithQuarterlyReportingPeriodDates(liabilityTransaction);
            }
            else if (liabilityTransaction.Frequency == "Monthly")
            {
                liabilityTransaction.ExplanationDueDate = "Monthly payers must remit taxes withheld by the 20th day of the following month.";
                // The 20th of the month after the transaction, e.g. a June liability is due July
                // 20.
                liabilityTransaction.DueDate = DTGetDayOfNextMonth(liabilityTransaction.TransactionDate, 20);
                FillWithMonthlyReportingPeriodDates(liabilityTransaction);
            }
            else
                throw new Exception("Could not calculate DC W-2 due date.");

            return true;
        }
    }
}
