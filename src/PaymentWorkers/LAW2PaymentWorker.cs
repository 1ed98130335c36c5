/*
 * Handles liabilities whose TypeJur equals Withholding/US-LA. DetermineFrequencyForLiability sorts
 * the payer into one of three schedules using the 12-month average monthly liability, and writes
 * both Frequency and ExplanationFrequency. CalculateActualDueDate reads that Frequency string back
 * to set DueDate, ExplanationDueDate and the reporting period. The strings written by the first
 * method must match the case labels in the second exactly; any other value reaches the throwing
 * default.
 */
using System;
using System.Linq;

using Syvetix.EFP;

namespace Syvetix.EFP.DeadlineCalculator.PaymentWorkers
{
    public class LAW2PaymentWorker : PaymentWorker
    {
        public override bool SupportsTJ(TypeJur tj)
        {
            return (tj == new TypeJur("Withholding", "US-LA"));
        }

        public override void DetermineFrequencyForLiability(TaxWithheldTransaction liability)
        {
            String over12MonthExplanation;
            // Besides the average, the helper returns explanatory text through the out parameter,
            // and each branch puts that text in front of its own rule sentence.
            decimal averageMonth = GetAverageMnthlyLiabilityOver12Months(liability.TransactionDate, liability.TJ, out over12MonthExplanation);
            // Bands are checked from the top: 2000 or more is Semi-Monthly, 500 up to 1999.99 is
            // Monthly, and anything lower, including zero, is Quarterly. For example, an average
            // of 1999.99 gives Monthly.
            if (averageMonth >= 2000)
            {
                liability.ExplanationFrequency = over12MonthExplanation + "  Each employer who withholds from the combined wages of all employees $2,000 per month or more is a Semimonthly payer.";
                liability.Frequency = "Semi-Monthly";
                return;
            }
            else if (averageMonth >= 500)
            {
                liability.ExplanationFrequency = over12MonthExplanation + "  Each employer who withholds from the combined wages of all employees at least $500 but less than $2,000 per month is a Monthly payer.";
                liability.Frequency = "Monthly";
                return;
            }
            else
            {
                liability.ExplanationFrequency = over12MonthExplanation + "  Each employer who withholds from the combined wages of all employees less than $500 per month is Quarterly payer.";
                liability.Frequency = "Quarterly";
                return;
            }
        }

        protected override bool CalculateActualDueDate(TaxWithheldTransaction liabilityTransaction)
        {
            switch (liabilityTransaction.Frequency)
            {
                case "Quarterly":
                    liabilityTransaction.ExplanationDueDate = "Quarterly payments are due on the last day of the month following the close of the quarterly period.";
                    liabilityTransaction.DueDate = DTGetLastDayOfMonthAfterQuarter(liabilityTransaction.TransactionDate);
                    FillWithQuarterlyReportingPeriodDates(liabilityTransaction);
                    return true;
                case "Monthly":
                    liabilityTransaction.ExplanationDueDate = "Monthly payments are due on the last day of the month following the close of the monthly period.";
                    liabilityTransaction.DueDate = DTGetLastDayOfNextMonth(liabilityTransaction.TransactionDate);
                    FillWithMonthlyReportingPeriodDates(liabilityTransaction);
                    return true;
                case "Semi-Monthly":
                    liabilityTransaction.ExplanationDueDate = "Semimonthly payments are due on the 15th day of the month for taxes withheld on wages paid during the period between the 16th day and the last day of the previous month and are due on the last day of the month for taxes withheld on wages paid during the first 15 days of the same month.";
                    FillWithSemiMonthlyReportingPeriodDates(liabilityTransaction);
                    // Days 1 to 15 are the first half of the month and are due on that month's
                    // last day. Day 16 onward goes to DTGetNextDay with 15, so a transaction on
                    // the 20th takes the else branch.
                    if (liabilityTransaction.TransactionDate.Day < 16)
                    {
                        liabilityTransaction.DueDate = DTGetLastDayOfMonth(liabilityTransaction.TransactionDate);
                    }
                    else
                    {
                        liabilityTransaction.DueDate = DTGetNextDay(liabilityTransaction.TransactionDate, 15);
                    }
                    return true;
                default:
                    // Reached by null or by any spelling not listed above, such as "Semimonthly"
                    // without the hyphen.
                    throw (new Exception("I was unable to determine the due date for this payment."));
            }
        }
    }
}
