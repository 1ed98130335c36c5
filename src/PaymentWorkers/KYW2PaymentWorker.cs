/*
 * Sets Kentucky withholding schedules: DetermineFrequencyForLiability picks Annual, Quarterly,
 * Monthly or Twice-Monthly from the previous calendar year's liability, and CalculateActualDueDate
 * turns that Frequency string into a due date, reporting period and explanation. A running balance
 * over 100,000 overrides the schedule and makes the balance due the next banking day. Monthly and
 * Twice-Monthly periods ending on 31 December are moved to a 31 January deadline, which depends on
 * the period dates being filled before that check.
 */
using System;
using System.Data.Linq;

namespace Syvetix.EFP.DeadlineCalculator.PaymentWorkers
{
    public class KYW2PaymentWorker : PaymentWorker
    {
        public override bool SupportsTJ(TypeJur tj)
        {
            return (tj == new TypeJur("Withholding", "US-KY"));
        }
       

        public override void DetermineFrequencyForLiability(TaxWithheldTransaction liability)
        {
            decimal lastCalenderYearLiability = 
                GetLastCalendarYearLiability(liability.TransactionDate, liability.TJ);

            liability.ExplanationFrequency = "Your tax liability last year was " +
                lastCalenderYearLiability.ToString("c") + ".  ";

            // Upper bounds are exclusive: 400.00 is Quarterly, 2,000.00 is Monthly and 50,000.00
            // is Twice-Monthly.
            if( lastCalenderYearLiability < 400 )
            {
                liability.ExplanationFrequency +=
                    "If the preceding year's withholding is less than $400.00, you are an Annual payer.";
                liability.Frequency = "Annual";                
            }
            else if (lastCalenderYearLiability < 2000)
            {
                liability.ExplanationFrequency += 
                    "If the preceding year's withholding is between $400.01 and 1,999 you are a Quarterly payer.";
                liability.Frequency = "Quarterly";
            }
            else if( lastCalenderYearLiability < 50000 )
            {
                liability.ExplanationFrequency +=
                    "If the preceding year's withholding is between $2,000 and $49,999, you are a Monthly payer.";
                liability.Frequency = "Monthly";
            }
            else
            {
                liability.ExplanationFrequency += 
                    "If the preceding year's withholding is $50,000 or more, you are a Twice-Monthly payer.";
                liability.Frequency = "Twice-Monthly";
            }
        }

        protected override bool CalculateActualDueDate(TaxWithheldTransaction liabilityTransaction)
        {
            // Checked before the schedule, so it applies whatever the Frequency; exactly
            // 100,000.00 still follows the regular schedule, and this path sets no reporting
            // period dates.
            if( liabilityTransaction.Balance > 100000 )
            {
                // Next day
                liabilityTransaction.DueDate = DTAddBankingDays(liabilityTransaction.TransactionDate, 1, liabilityTransaction.TJ);
                // The message names the overridden schedule, taken from the Frequency set earlier.
                liabilityTransaction.ExplanationDueDate = "Even though your normal payment schedule is  '"+liabilityTransaction.Frequency+
                    "', you have accumulated a KY withholding tax balance of "+liabilityTransaction.Balance.ToString("c")+".  Since that amount over $100,000 you must remit the balance next-day.";
                return true;
            }
            else
            {  // Do regular schedule
                switch( liabilityTransaction.Frequency )
                {
                    case "Annual":
                        // A transaction anywhere in 2014 is due 31 January 2015.
                        liabilityTransaction.DueDate = new DateTime(liabilityTransaction.TransactionDate.Year+1,1,31);
                        liabilityTransaction.ExplanationDueDate = 
                            "Annual payers must remit the total tax withheld on January 31st of the following year.";

                        FillWithAnnualReportingPeriodDates(liabilityTransaction);
                        return true;

                    case "Quarterly":
                        liabilityTransaction.ExplanationDueDate = 
                            "Quarterly payers must remit the total tax withheld by the end of the month following end of quarter.";
                        liabilityTransaction.DueDate = DTGetLastDayOfMonthAfterQuarter(liabilityTransaction.TransactionDate);

                        FillWithQuarterlyReportingPeriodDates(liabilityTransaction);
                        return true;

                    case "Monthly":
                        liabilityTransaction.ExplanationDueDate = 
                            "Monthly payers must remit the total tax withheld 15 days after the end of the month.";
                        // The 15th of the next month, e.g. 8 June gives 15 July; December is
                        // corrected below.
                        liabilityTransaction.DueDate = DTGetDayOfNextMonth(liabilityTransaction.TransactionDate, 15);

                        FillWithMonthlyReportingPeriodDates(liabilityTransaction);

                        // Reads the period end filled just above, so the fill must stay first;
                        // only December's period matches, moving its 15 January deadline to 31
                        // January.
                        if( liabilityTransaction.ReportingPeriodEndDate.Month == 12 &&
                            liabilityTransaction.ReportingPeriodEndDate.Day == 31 )
                        {
                            // For a December transaction the last day of the next month is 31
                            // January of the following year.
                            liabilityTransaction.DueDate = DTGetLastDayOfNextMonth(liabilityTransaction.TransactionDate);
                            liabilityTransaction.ExplanationDueDate =
                                "Monthly payers must remit the total tax withheld on Jan 31st for liability accrued in December.";
                        }
                        return true;

                    case "Twice-Monthly":

                        liabilityTransaction.ExplanationDueDate = 
                            "Twice-Monthly payers must remit the total tax withheld 10 days after the end of each reporting period. "+
                            "The first reporting period begins on the first of the month and ends on the 15th.  The second reporting period begins on the 16th "+
                            "and ends on the last day of the month.  The exception to this is January.  The reporting period for January is the 1st through the 31st.  "+
                            "Payment is due on February 10th.  Liabilities accrued in December are not due until January 31st.";

                        // The semi-monthly dates are set first and, for January, overwritten by
                        // the monthly period on the next lines.
                        FillWithSemiMonthlyReportingPeriodDates(liabilityTransaction);
                        // January is one period, the 1st through the 31st, due February 10th.
                        if (liabilityTransaction.TransactionDate.Month == 1)
                            FillWithMonthlyReportingPeriodDates(liabilityTransaction);
                        // Due 10 calendar days after the period ends, e.g. a period ending the
                        // 15th is due the 25th.
                        liabilityTransaction.DueDate = liabilityTransaction.ReportingPeriodEndDate.AddDays(10);

                        // Only the 16th to 31st December period matches; its computed 10 January
                        // due date is replaced by 31 January, while the 1st to 15th period stays
                        // due 25 December.
                        if( liabilityTransaction.ReportingPeriodEndDate.Month == 12 &&
                            liabilityTransaction.ReportingPeriodEndDate.Day == 31 )
                        {
                            liabilityTransaction.DueDate = DTGetLastDayOfNextMonth(liabilityTransaction.TransactionDate);
                        }
                        return true;
                }
            }
            // Reached when Frequency matches none of the four cases and the balance is not over
            // 100,000.
            throw new Exception("I was unable to determine the due date for this payment.");
        }
    }
}
