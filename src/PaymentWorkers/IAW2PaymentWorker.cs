#region

using System;

#endregion

namespace Syvetix.EFP.DeadlineCalculator.PaymentWorkers
{
    /// <summary>
    ///   Describes an object that knows about how payments should be due in Iowa for withheld taxes.
    /// </summary>
    public class IAW2PaymentWorker : PaymentWorker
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
            return (tj == new TypeJur("Withholding", "US-IA"));
        }

        /// <summary>
        ///   Based on the information/rules the worker has about how payments should be treated for a
        ///   given jurisdiction, determine what frequency payments must be made on for a given withholding liability.
        /// </summary>
        /// <param name="liability"> The liability to determine a frequency for. </param>
        public override void DetermineFrequencyForLiability(TaxWithheldTransaction liability)
        {
            decimal last12MonthLiability = GetLast12MonthLiability(liability.TransactionDate, liability.TJ);

            string msg;
            // Despite the variable name, this is the average monthly liability, not the peak
            // month.
            decimal maxMonthlyVal = GetAverageMnthlyLiabilityOver12Months(liability.TransactionDate, liability.TJ, out msg);

            // Either test alone is enough: over $120,000 a year or over $10,000 average per month.
            // For example, $90,000 a year averages $7,500 a month, which stays Monthly.
            if (last12MonthLiability > 120000M || maxMonthlyVal > 10000M)
            {
                liability.ExplanationFrequency = "You withheld " + last12MonthLiability.ToString("c") + " over the last year.  " + msg + "  Employers that withhold more than $120,000 year or more than $10,000 in a month are Semi-Monthly Payers.";
                liability.Frequency = "Semi-Monthly";
            }
            else if (last12MonthLiability > 6000M || maxMonthlyVal > 500M)
            {
                liability.ExplanationFrequency = "You withheld " + last12MonthLiability.ToString("c") + " over the last year.  " + msg + "  Employers that withhold more than $6,000 year or $500 in a month are Monthly Payers.";
                liability.Frequency = "Monthly";
            }
            else
            {
                liability.ExplanationFrequency = "You withheld " + last12MonthLiability.ToString("c") + " over the last year.  " + msg + "  Employers that withhold less than $6,000 a year and less than $500 per month are Quarterly "
                                                 + "Payers.";
                liability.Frequency = "Quarterly";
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
                case "Quarterly":
                    liabilityTransaction.ExplanationDueDate = "Quarterly payments must be submitted by the end of the month following the quarter-end.";
                    liabilityTransaction.DueDate = DTGetLastDayOfMonthAfterQuarter(liabilityTransaction.TransactionDate);
                    FillWithQuarterlyReportingPeriodDates(liabilityTransaction);
                    return true;
                case "Monthly":
                    //if transaction is in the third month of the quarter, then it is the same as a quarterly payer
                    if (liabilityTransaction.TransactionDate.Month % 3 == 0)
                    {
                        liabilityTransaction.ExplanationDueDate = "In the 3rd month of a quarter, monthly payments must be made on the last day of the month following the end of the quarter.";
                        liabilityTransaction.ExplanationDueDate += "  This transaction was in the third month of the quarter.";
                        liabilityTransaction.DueDate = DTGetLastDayOfMonthAfterQuarter(liabilityTransaction.TransactionDate);
                    }
                    else
                    {
                        liabilityTransaction.ExplanationDueDate = "In the 1st and 2nd months of a quarter, monthly payments must be made by the 15th of the following month.";
                        liabilityTransaction.ExplanationDueDate += "  This transaction was in the first two months of the quarter.";
                        liabilityTransaction.DueDate = DTGetDayOfNextMonth(liabilityTransaction.TransactionDate, 15);
                    }
                    FillWithMonthlyReportingPeriodDates(liabilityTransaction);
                    return true;
                case "Semi-Monthly":
                    liabilityTransaction.ExplanationDueDate = "Semi-Monthly payers must remit taxes twice a month.  " +
                                                              "Taxes withheld between the 1st and 15th of the month are due on the 25th of that month.  " +
                                                              "Taxes withheld between the 16th and last day of the month, are due on the 10th day of the following month.";
                    FillWithSemiMonthlyReportingPeriodDates(liabilityTransaction);

                    // Ten days after the semi-monthly period end, for example Jan 15 gives Jan 25
                    // and Jan 31 gives Feb 10. This relies on
                    // FillWithSemiMonthlyReportingPeriodDates running first.
                    liabilityTransaction.DueDate = liabilityTransaction.ReportingPeriodEndDate.AddDays(10);

                    // This appended text contains HTML line breaks, so the explanation is meant
                    // for HTML display.
                    liabilityTransaction.ExplanationDueDate += "<br><br>The transaction on " + liabilityTransaction.TransactionDate.ToShortDateString() + " had a period-end of " + liabilityTransaction.ReportingPeriodEndDate.ToShortDateString() +
                                                               " and is due 10 days later, on " + liabilityTransaction.DueDate.ToShortDateString() + ".";
                    return true;
            }
            throw new Exception("Unable to calculate Due date for frequency.");
        }
    }
}
