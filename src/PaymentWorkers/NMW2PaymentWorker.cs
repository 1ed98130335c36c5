/*
 * Classifies Withholding/US-NM liabilities as Monthly, Semi-Annual or Quarterly. It first uses the
 * 12-month average monthly liability, then the liability of the most recently finished half-year,
 * read directly through payrollViewer. CalculateActualDueDate gives each schedule a deadline on
 * the 25th of a month, and any other Frequency throws.
 */
using System;

using Syvetix.EFP;

namespace Syvetix.EFP.DeadlineCalculator.PaymentWorkers
{
    public class NMW2PaymentWorker : PaymentWorker
    {
        public override bool SupportsTJ(TypeJur tj)
        {
            return (tj == new TypeJur("Withholding", "US-NM"));
        }

        public override void DetermineFrequencyForLiability(TaxWithheldTransaction liability)
        {
            String over12MonthExplanation2;
            decimal averageMonth = GetAverageMnthlyLiabilityOver12Months(liability.TransactionDate, liability.TJ, out over12MonthExplanation2);
            // An average strictly above 200 returns Monthly immediately; only lower averages reach
            // the half-year check.
            if (averageMonth > 200)
            {
                liability.ExplanationFrequency = over12MonthExplanation2 + "  An employer whose average tax liability is above $200.00 per month is a Monthly payer.";
                liability.Frequency = "Monthly";
                return;
            }

            decimal lastCalYearLiability = 0;
            // The check compares against the last completed half-year. From July onward it uses
            // January to June of the same year; earlier months use July to December of the
            // previous year.
            if (liability.TransactionDate.Month >= 7)
            {
                lastCalYearLiability = payrollViewer.GetPaymentLiability(liability.TJ, new DateTime(liability.TransactionDate.Year, 1, 1), new DateTime(liability.TransactionDate.Year, 6, 30));
                liability.ExplanationFrequency = "Your liability over the last semi-annual period (January-June of " + liability.TransactionDate.Year + ") was " + lastCalYearLiability.ToString("c");
            }
            else
            {
                lastCalYearLiability = payrollViewer.GetPaymentLiability(liability.TJ, new DateTime(liability.TransactionDate.Year - 1, 7, 1), new DateTime(liability.TransactionDate.Year - 1, 12, 31));
                liability.ExplanationFrequency = "Your liability over the last semi-annual period (July-December of " + (liability.TransactionDate.Year - 1) + ") was " + lastCalYearLiability.ToString("c");
            }
            // 1200 or less, inclusive, is Semi-Annual. Anything above falls through to Quarterly,
            // and that branch's explanation replaces the half-year text written above with the
            // 12-month text.
            if (lastCalYearLiability <= 1200)
            {
                liability.ExplanationFrequency = liability.ExplanationFrequency + ".  An employer whose semi-annual liability is less than $1,200 is a Semi-Annual payer.";
                liability.Frequency = "Semi-Annual";
                return;
            }

            liability.ExplanationFrequency = over12MonthExplanation2 + "  An employer whose average tax liability is $200.00 or less per month is a Quarterly payer.";
            liability.Frequency = "Quarterly";
            return;
        }

        protected override bool CalculateActualDueDate(TaxWithheldTransaction liabilityTransaction)
        {

            switch (liabilityTransaction.Frequency)
            {
                case "Quarterly":
                    liabilityTransaction.ExplanationDueDate = "Quarterly payments are due on the 25th day of the month following the end of the quarter.";
                    // This takes the last day of the month after the quarter ends and moves to its
                    // 25th; for example, a May transaction gives July 25.
                    liabilityTransaction.DueDate = DTGetDayOfMonth(DTGetLastDayOfMonthAfterQuarter(liabilityTransaction.TransactionDate), 25);
                    FillWithQuarterlyReportingPeriodDates(liabilityTransaction);
                    return true;
                case "Monthly":
                    liabilityTransaction.ExplanationDueDate = "Monthly payments are due on the 25th of the following month.";
                    liabilityTransaction.DueDate = DTGetDayOfNextMonth(liabilityTransaction.TransactionDate, 25);
                    FillWithMonthlyReportingPeriodDates(liabilityTransaction);
                    return true;
                case "Semi-Annual":

                    // Transactions in July or later are due January 25 of the next year; earlier
                    // ones are due July 25 of the same year.
                    if (liabilityTransaction.TransactionDate.Month >= 7)
                    {
                        liabilityTransaction.DueDate = new DateTime(liabilityTransaction.TransactionDate.Year + 1, 1, 25);
                    }
                    else
                    {
                        liabilityTransaction.DueDate = new DateTime(liabilityTransaction.TransactionDate.Year, 7, 25);
                    }

                    liabilityTransaction.ExplanationDueDate = "Semi-Annual liabilities are due the 25th of the month following the semi-annual period (either July 25th or January 25th).";
                    FillWithSemiAnnualReportingPeriodDates(liabilityTransaction);
                    return true;
                default:
                    throw (new Exception("I was unable to determine the due date for this payment."));

            }
        }
    }
}
