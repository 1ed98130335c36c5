/*
 * Sets Kansas withholding schedules from the previous calendar year's liability in five tiers,
 * from Annual up to Quad-Monthly. DetermineFrequencyForLiability writes the Frequency string and
 * explanation, and CalculateActualDueDate reads that string to set the due date, reporting period
 * and due-date explanation. Annual, quarterly and monthly deadlines are fixed days after the
 * period, while semi-monthly and quad-monthly deadlines are counted from the computed period end,
 * so those branches must fill the period before setting DueDate.
 */
using System;

namespace Syvetix.EFP.DeadlineCalculator.PaymentWorkers
{
    public class KSW2PaymentWorker : PaymentWorker
    {
        public override bool SupportsTJ(TypeJur tj)
        {
            return (tj == new TypeJur("Withholding", "US-KS"));
        }

        public override void DetermineFrequencyForLiability(TaxWithheldTransaction liability)
        {
            decimal lastCalenderYearLiability =
                GetLastCalendarYearLiability(liability.TransactionDate, liability.TJ);

            // Each upper bound is inclusive: 200, 1,200, 8,000 and 100,000 stay in the lower tier.
            if (lastCalenderYearLiability <= 200)
            {
                liability.ExplanationFrequency = "If the preceding year's withholding is $200.00 or less, you are an Annual payer.";
                liability.Frequency = "Annual";
            }
            else if (lastCalenderYearLiability <= 1200)
            {
                liability.ExplanationFrequency = "If the preceding year's withholding is between $200.01 and 1,200.00, you are a Quarterly payer.";
                liability.Frequency = "Quarterly";
            }
            else if (lastCalenderYearLiability <= 8000 )
            {
                liability.ExplanationFrequency = "If the preceding year's withholding is between $1,200.01 and 8,000.00, you are a Monthly payer.";
                liability.Frequency = "Monthly";
            }
            else if (lastCalenderYearLiability <= 100000 ) 
            {
                liability.ExplanationFrequency = "If the preceding year's is between $8,000.01 and $100,000.00, you are a Semi-Monthly payer.";
                liability.Frequency = "Semi-Monthly";
            }
            else if( lastCalenderYearLiability > 100000 )
            {
                liability.ExplanationFrequency = "If the preceding year's withholding is $100,000.01 or more, you are a Quad-Monthly payer.";
                liability.Frequency = "Quad-Monthly";
            }
            else
            {
                throw new Exception("I was unable to determine the frequency for this payment.");
            }
        }

        protected override bool CalculateActualDueDate(TaxWithheldTransaction liabilityTransaction)
        {
            if (liabilityTransaction.Frequency == "Annual")
            {
                // Annual remitters pay on the 25th of January following the close of the calendar year.
                liabilityTransaction.ExplanationDueDate = 
                    "Annual payers must remit the total tax withheld on January 25th of the following year.";
                // A transaction anywhere in 2014 is due 25 January 2015.
                liabilityTransaction.DueDate = new DateTime(liabilityTransaction.TransactionDate.Year+1, 1, 25);

                FillWithAnnualReportingPeriodDates(liabilityTransaction);
                return true;
            }
            else if (liabilityTransaction.Frequency == "Quarterly")
            {
                liabilityTransaction.ExplanationDueDate = 
                    "Quarterly payers must remit the total tax withheld 25 days following end of quarter.";
                // The last day of the month after the quarter is moved to the 25th, e.g. a
                // transaction on 3 August gives 31 October, then 25 October.
                liabilityTransaction.DueDate = DTSetDay( DTGetLastDayOfMonthAfterQuarter(liabilityTransaction.TransactionDate), 25);

                FillWithQuarterlyReportingPeriodDates(liabilityTransaction);
                return true;
            }
            else if (liabilityTransaction.Frequency == "Monthly")
            {
                liabilityTransaction.ExplanationDueDate =
                    "Monthly payers must remit the total tax withheld 15 days after the end of the month.";
                // The 15th of the next month, e.g. 28 March gives 15 April.
                liabilityTransaction.DueDate = DTGetDayOfNextMonth(liabilityTransaction.TransactionDate, 15);

                FillWithMonthlyReportingPeriodDates(liabilityTransaction);
                return true;
            }
            else if (liabilityTransaction.Frequency == "Semi-Monthly")
            {
                liabilityTransaction.ExplanationDueDate =
                    "Semi-Monthly payers must remit the total tax withheld 10 days after the end of each reporting period. "+
                    "The first reporting period begins on the first of the month and ends on the 15th.  The second reporting period begins on the 16th "+
                    "and ends on the last day of the month.";

                // The period end is read on the next line, so this fill must run first.
                FillWithSemiMonthlyReportingPeriodDates(liabilityTransaction);
                // Ten calendar days with no banking adjustment: a period ending the 15th is due
                // the 25th, and one ending 30 June is due 10 July.
                liabilityTransaction.DueDate = liabilityTransaction.ReportingPeriodEndDate.AddDays(10);
                return true;
            }
            else if (liabilityTransaction.Frequency == "Quad-Monthly" ||
                     liabilityTransaction.Frequency == "Quarter-Monthly")
            {
                // The 7th, the 15th, the 21st and the last day of the month.
                liabilityTransaction.ExplanationDueDate =
                    "Quad-Monthly payers must remit the total tax withheld within three banking days of the 7th, 15th, 21st and the last day or the month.";

                // Start days 1, 8, 16 and 22 sit one past the end days 7, 15 and 21 on the next
                // line; a transaction on the 18th falls in the 16th to 21st period.
                liabilityTransaction.ReportingPeriodStartDate = DTGetPreviousDayInDays(liabilityTransaction.TransactionDate, new int[] {1,8,16, 22}, true);
                liabilityTransaction.ReportingPeriodEndDate = DTGetNextDayInDays(liabilityTransaction.TransactionDate, new int[] { 7, 15, 21,
                                                                                                                         DateTime.DaysInMonth(liabilityTransaction.TransactionDate.Year, liabilityTransaction.TransactionDate.Month) }, true );
                // Counted from the period end, not the transaction date, so a transaction on the
                // 16th and one on the 21st share a due date.
                liabilityTransaction.DueDate = DTAddBankingDays(liabilityTransaction.ReportingPeriodEndDate, 3, liabilityTransaction.TJ);
                return true;
            }
            // Reached for any Frequency string not matched above.
            throw new Exception("I was unable to determine the due date for this payment.");
        }
    }
}
