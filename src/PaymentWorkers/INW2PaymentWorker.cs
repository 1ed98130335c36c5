#region

using System;

#endregion

namespace Syvetix.EFP.DeadlineCalculator.PaymentWorkers
{
    /// <summary>
    ///   Describes an object that knows about how payments should be due in Indiana for withheld taxes.
    /// </summary>
    public class INW2PaymentWorker : PaymentWorker
    {
        /// <summary>
        ///   Determines if this worker can apply to a particular TJ.
        /// </summary>
        /// <remarks>
        ///   The DeadlineCalculator factory class will pass in every known TJ to each PaymentWorker's SupportsTJ method
        ///   to attempt to determine which PaymentWorker it should use to determine due dates and payment
        ///   frequencies for a given TJ.
        /// </remarks>
        /// <param name="tj"> The TJ to test whether this worker supports. </param>
        /// <returns> True only if this worker supports the supplied TJ. </returns>
        public override bool SupportsTJ(TypeJur tj)
        {
            return (tj == new TypeJur("Withholding", "US-IN"));
        }

        /// <summary>
        ///   Based on the information/rules the worker has about how payments should be treated for a
        ///   given jurisdiction, determine what frequency payments must be made on for a given withholding liability.
        /// </summary>
        /// <param name="liability"> The liability to determine a frequency for. </param>
        public override void DetermineFrequencyForLiability(TaxWithheldTransaction liability)
        {
            decimal lastYearLiability = GetLastCalendarYearLiability(liability.TransactionDate, liability.TJ);
            decimal ytdLiability = GetYTDLiability(liability.TransactionDate, liability.TJ);
            // Last calendar year is averaged over 12 months. The current year is averaged over the
            // months elapsed so far, including the current month, so a $2,400 YTD in March gives
            // $800.
            decimal avgMonthlyLastYear = lastYearLiability / 12M;
            decimal avgMonthlyThisYear = ytdLiability / liability.TransactionDate.Month;

            liability.ExplanationFrequency = "Your average monthly withholding last year was " + avgMonthlyLastYear.ToString("c")
                                             + ", and so far this year it is " + avgMonthlyThisYear.ToString("c") + ".  ";

            // Either year above the threshold is enough, so the higher of the two averages sets
            // the tier.
            if (avgMonthlyLastYear > 1000M || avgMonthlyThisYear > 1000M)
            {
                liability.ExplanationFrequency += "Since the preceding year's (or current year's estimated) average monthly withholding is more than $1,000, you are an Early payer.";
                liability.Frequency = "Early";
            }
            else if (avgMonthlyLastYear > 75M || avgMonthlyThisYear > 75M)
            {
                liability.ExplanationFrequency += "Since the preceding year's (or current year's estimated) average monthly withholding is $1,000 or less but more than $75, you are a Monthly payer.";
                liability.Frequency = "Monthly";
            }
            else if (avgMonthlyLastYear > 10M || avgMonthlyThisYear > 10M)
            {
                liability.ExplanationFrequency += "Since the preceding year's (or current year's estimated) average monthly withholding is "
                                                 + "$75 or less but more than $10, you are a Quarterly payer.";
                liability.Frequency = "Quarterly";
            }
            else
            {
                liability.ExplanationFrequency += "Since the preceding year's (or current year's estimated) average monthly withholding is $10 or less, you "
                                                  + "are an Annual payer.";
                liability.Frequency = "Annual";
            }
        }

        /// <summary>
        ///   Based on the information/rules the worker has about how payments should be treated for a
        ///   given jurisdiction, determine what the deadline is for making payments for a given withholding transaction.
        /// </summary>
        /// <param name="liabilityTransaction">
        ///   The liability to determine a deadline for.
        /// </param>
        protected override bool CalculateActualDueDate(TaxWithheldTransaction liabilityTransaction)
        {
            switch (liabilityTransaction.Frequency)
            {
                case "Annual":
                    liabilityTransaction.ExplanationDueDate = "Annual payers must remit the total tax withheld on January 31st of the following year.";
                    liabilityTransaction.DueDate = new DateTime(liabilityTransaction.TransactionDate.Year + 1, 01, 31);
                    FillWithAnnualReportingPeriodDates(liabilityTransaction);
                    return true;
                case "Quarterly":
                    liabilityTransaction.ExplanationDueDate = "Quarterly payers must remit the total tax withheld on last day of month following end of quarter.";
                    liabilityTransaction.DueDate = DTGetLastDayOfMonthAfterQuarter(liabilityTransaction.TransactionDate);
                    FillWithQuarterlyReportingPeriodDates(liabilityTransaction);
                    return true;
                case "Monthly":
                    liabilityTransaction.ExplanationDueDate = "Monthly payers must remit the total tax withheld 30 days after the end of the month.";
                    // The last day of the month plus 30 days, for example Jan 31 gives Mar 2 (Mar
                    // 1 in a leap year).
                    liabilityTransaction.DueDate = DTGetLastDayOfMonth(liabilityTransaction.TransactionDate).AddDays(30).Date;
                    FillWithMonthlyReportingPeriodDates(liabilityTransaction);
                    return true;
                case "Early":
                    liabilityTransaction.ExplanationDueDate = "Early payers must remit the total tax withheld 20 days after the end of the month.";
                    // The last day of the month plus 20 days, for example Jan 31 gives Feb 20.
                    liabilityTransaction.DueDate = DTGetLastDayOfMonth(liabilityTransaction.TransactionDate).AddDays(20).Date;
                    FillWithMonthlyReportingPeriodDates(liabilityTransaction);
                    return true;
            }
            throw new Exception("I was unable to determine the due date for this payment.");
        }
    }
}
