#region

using System;

#endregion

namespace Syvetix.EFP.DeadlineCalculator.PaymentWorkers
{
    /// <summary>
    ///   Describes an object that knows about how payments should be due in Missouri for withheld taxes.
    /// </summary>
    public class MOW2PaymentWorker : PaymentWorker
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
            return (tj == new TypeJur("Withholding", "US-MO"));
        }

        /// <summary>
        ///   Based on the information/rules the worker has about how payments should be treated for a
        ///   given jurisdiction, determine what frequency payments must be made on for a given withholding liability.
        /// </summary>
        /// <param name="liabilityTransaction"> The liability to determine a frequency for. </param>
        public override void DetermineFrequencyForLiability(TaxWithheldTransaction liabilityTransaction)
        {
            int numOver9000 = 0, numOver500 = 0;
            string msg9000 = string.Empty;
            string msg500 = string.Empty;

            DateTime liabilityTransactionDateAt1stDayOfMonth = DTGetDayOfMonth(liabilityTransaction.TransactionDate, 1);
            // Walks back 12 whole months from the start of the transaction's month, so the current
            // partial month is excluded.
            for (int i = 0; i < 12; i++)
            {
                DateTime mnthEnd = liabilityTransactionDateAt1stDayOfMonth;
                liabilityTransactionDateAt1stDayOfMonth = liabilityTransactionDateAt1stDayOfMonth.AddMonths(-1);
                // Each window runs from the first of a month to its last day; the range is
                // inclusive, so a payroll on the 1st counts in its own month only.
                decimal val = payrollViewer.GetPaymentLiability(liabilityTransaction.TJ, liabilityTransactionDateAt1stDayOfMonth, mnthEnd.AddDays(-1));
                // $9,000 or more, or more than $500. A month of $9,000 or more also counts toward
                // the $500 tally.
                if (val >= 9000M)
                {
                    numOver9000++;
                    msg9000 += "You had " + val.ToString("c") + " of tax liability across " + liabilityTransactionDateAt1stDayOfMonth.ToString("MM/yyyy") + ".  ";
                }
                if (val > 500M)
                {
                    numOver500++;
                    msg500 += "You had " + val.ToString("c") + " of tax liability across " + liabilityTransactionDateAt1stDayOfMonth.ToString("MM/yyyy") + ".  ";
                }
            }
            // Two qualifying months are needed; one large month alone does not change the tier.
            if (numOver9000 >= 2)
            {
                liabilityTransaction.Frequency = "Quarter-Monthly";
                liabilityTransaction.ExplanationFrequency = "Employers required to withhold $9,000 or more per month for at least two months during the preceding12 months are Quarter-Monthly payers.  " + msg9000 + "  Accordingly, it appears you should be a Quarter-Monthly payer.";
            }
            else if (numOver500 >= 2)
            {
                liabilityTransaction.ExplanationFrequency = "Employers required to withhold $500 per month for at least two months during the preceding 12 months are Monthly payers.  " + msg500;
                liabilityTransaction.Frequency = "Monthly";
            }
            else
            {
                DateTime lastStartOfQuarter = DTGetFirstDayOfQuarter(liabilityTransaction.TransactionDate);
                int quartersOver20 = 0;
                string quarterText = "";
                bool firstQuarter = true;
                // Checks the four whole quarters before the current one, newest first.
                // firstQuarter marks only the most recent quarter in the text.
                for (int i = 0; i < 4; i++)
                {
                    DateTime quarterEndDate = lastStartOfQuarter;
                    lastStartOfQuarter = lastStartOfQuarter.AddMonths(-3);
                    decimal val = payrollViewer.GetPaymentLiability(liabilityTransaction.TJ, lastStartOfQuarter, quarterEndDate);

                    if (val > 20M)
                    {
                        quartersOver20++;
                        quarterText += "  You had " + val.ToString("c") + " of liability " + (firstQuarter ? "during the most recent quarter (" : "in a previous quarter (") +
                                       lastStartOfQuarter.ToShortDateString() + " to " + quarterEndDate.AddDays(-1).ToShortDateString() + ").  ";
                    }
                    firstQuarter = false;
                }
                if (quartersOver20 >= 1)
                {
                    liabilityTransaction.Frequency = "Quarterly";
                    liabilityTransaction.ExplanationFrequency = "Employers who have not withheld over $500 in 2 of the last 12 months, "
                                                                + "but who have withheld at least $20 per quarter during at least one quarter of the preceding four quarters are Quarterly payers.  "
                                                                + quarterText + "  Accordingly, it appears you should be a quarterly payer.";
                }
                else
                {
                    liabilityTransaction.Frequency = "Annual";
                    liabilityTransaction.ExplanationFrequency = "Employers required to withhold less than $20 during each of the preceding four quarters are Annual payers.";
                }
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
                    liabilityTransaction.DueDate = new DateTime(liabilityTransaction.TransactionDate.Year + 1, 01, 31);
                    liabilityTransaction.ExplanationDueDate = "Annual payers must remit the total tax withheld on January 31st of the following year.";
                    FillWithAnnualReportingPeriodDates(liabilityTransaction);
                    return true;
                case "Quarterly":
                    liabilityTransaction.DueDate = DTGetLastDayOfMonthAfterQuarter(liabilityTransaction.TransactionDate);
                    liabilityTransaction.ExplanationDueDate = "Quarterly payers must remit the total tax withheld by the end of the month following end of quarter.";
                    FillWithQuarterlyReportingPeriodDates(liabilityTransaction);
                    return true;
                case "Monthly":
                    //if transaction is in the third month of the quarter, then it is the same as a quarterly payer
                    if (liabilityTransaction.TransactionDate.Month % 3 == 0)
                    {
                        liabilityTransaction.DueDate = DTGetLastDayOfMonthAfterQuarter(liabilityTransaction.TransactionDate);
                        liabilityTransaction.ExplanationDueDate = "In the 3rd month of each quarter, monthly payers are required to remit by the last day of the month following the quarter.";
                    }
                    else
                    {
                        liabilityTransaction.DueDate = DTGetDayOfNextMonth(liabilityTransaction.TransactionDate, 15);
                        liabilityTransaction.ExplanationDueDate = "In the first two months of each quarter, monthly payers must remit the total tax withheld by the 15th of the following month.";
                    }
                    FillWithMonthlyReportingPeriodDates(liabilityTransaction);
                    return true;
                case "Quarter-Monthly":
                    liabilityTransaction.ExplanationDueDate = "Quarter-monthly payers must remit the total tax withheld within 3 business days after "
                                                              + "the monthly period in which they accumulated more than $500 in income tax withheld. ";
                    liabilityTransaction.ExplanationDueDate += "  The period end dates are the 7th, 15th, 22nd and last day of the month.";
                    // Periods are 1-7, 8-15, 16-22 and 23 to month end, with the last end worked
                    // out from the actual month length.
                    liabilityTransaction.ReportingPeriodStartDate = DTGetPreviousDayInDays(liabilityTransaction.TransactionDate, new int[] { 1, 8, 16, 23 }, true);
                    liabilityTransaction.ReportingPeriodEndDate = DTGetNextDayInDays(liabilityTransaction.TransactionDate, new int[] { 7, 15, 22, DateTime.DaysInMonth(liabilityTransaction.TransactionDate.Year, liabilityTransaction.TransactionDate.Month) }, true);

                    // Three banking days after the period end, in the TJ's banking calendar.
                    liabilityTransaction.DueDate = DTAddBankingDays(liabilityTransaction.ReportingPeriodEndDate, 3, liabilityTransaction.TJ);
                    return true;
            }
            throw new Exception("I was unable to determine the due date for this payment.");
        }
    }
}
