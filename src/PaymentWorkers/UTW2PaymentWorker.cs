/*
 * Sets Withholding/US-UT liabilities to Annual, Quarterly or Monthly in two steps. First the
 * 12-month total decides Annual; only then is the 12-month average monthly liability computed and
 * used to pick between Quarterly and Monthly. CalculateActualDueDate gives Annual a January 31
 * deadline and the other two a last-day-of-month deadline. An unknown Frequency throws.
 */
using System;

using Syvetix.EFP;

namespace Syvetix.EFP.DeadlineCalculator.PaymentWorkers
{
    public class UTW2PaymentWorker : PaymentWorker
    {
        public override bool SupportsTJ(TypeJur tj)
        {
            return (tj == new TypeJur("Withholding", "US-UT"));
        }

        public override void DetermineFrequencyForLiability(TaxWithheldTransaction liability)
        {

            decimal last; decimal averageMonth;
            // The 12-month total decides Annual first: under 1000 returns at once. For example, a
            // total of 950 is Annual, and exactly 1000 moves on to the average test.
            last = GetLast12MonthLiability(liability.TransactionDate, liability.TJ);
            if (last < 1000)
            {
                liability.Frequency = "Annual";
                liability.ExplanationFrequency = "You withheld " + last.ToString("c") + " over the past 12 months.  Employers who withhold less than $1,000 per year may pay Annual.";
                return;
            }

            // The average is computed only when the total is 1000 or more. An average below 1000
            // is Quarterly, so 999.99 is Quarterly and 1000 is Monthly.
            averageMonth = GetAverageMnthlyLiabilityOver12Months(liability.TransactionDate, liability.TJ, out String over12MonthExplanation2);
            if (averageMonth < 1000)
            {
                liability.Frequency = "Quarterly";
                liability.ExplanationFrequency = over12MonthExplanation2 + "  Employers who withhold less than $1,000 per month may pay Quarterly";
                return;
            }

            liability.Frequency = "Monthly";
            liability.ExplanationFrequency = over12MonthExplanation2 + "  Employers who withhold $1,000 or more per month must pay Monthly.";
            return;
        }

        protected override bool CalculateActualDueDate(TaxWithheldTransaction liabilityTransaction)
        {
            switch (liabilityTransaction.Frequency)
            {
                case "Annual":
                    liabilityTransaction.ExplanationDueDate = "Annual payments are due on January 31st of the next year.";
                    // Annual liabilities are due January 31 of the year after the transaction.
                    liabilityTransaction.DueDate = new DateTime(liabilityTransaction.TransactionDate.Year + 1, 1, 31);
                    FillWithAnnualReportingPeriodDates(liabilityTransaction);
                    return true;
                case "Quarterly":
                    liabilityTransaction.ExplanationDueDate = "Quarterly payments are due on the last day of the month after the quarter end.";
                    liabilityTransaction.DueDate = DTGetLastDayOfMonthAfterQuarter(liabilityTransaction.TransactionDate);
                    FillWithQuarterlyReportingPeriodDates(liabilityTransaction);
                    return true;
                case "Monthly":
                    liabilityTransaction.ExplanationDueDate = "Monthly payments must be made by the last day of the month after the current month.";
                    // Monthly liabilities are due on the last day of the following month, so a
                    // January transaction is due at the end of February, whatever its length.
                    liabilityTransaction.DueDate = DTGetLastDayOfNextMonth(liabilityTransaction.TransactionDate);
                    FillWithMonthlyReportingPeriodDates(liabilityTransaction);
                    return true;
                default:
                    throw (new Exception("I was unable to determine the due date for this payment."));

            }
        }
    }
}
