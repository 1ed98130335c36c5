#region

using System;

#endregion

namespace Syvetix.EFP.DeadlineCalculator.PaymentWorkers
{
    /// <summary>
    ///   Describes an object that knows about how payments should be due in California for withheld taxes.
    /// </summary>
    public class CAW2PaymentWorker : PaymentWorker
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
            return (tj == new TypeJur("Withholding", "US-CA"));
        }

        /// <summary>
        ///   Based on the information/rules the worker has about how payments should be treated for a
        ///   given jurisdiction, determine what frequency payments must be made on for a given withholding liability.
        /// </summary>
        /// <param name="liability"> The liability to determine a frequency for. </param>
        public override void DetermineFrequencyForLiability(TaxWithheldTransaction liability)
        {
            string description;

            // Looks back one year from the transaction date for any single payroll whose CA
            // liability exceeded $500.
            bool bDaily = payrollViewer.HasEverHadOverXLiabilityInAPayroll(
                    liability.TJ, 500M, liability.TransactionDate.AddYears(-1));
            // The description output is not used below; only the maximum monthly amount drives the
            // choice.
            decimal maxMonthlyVal = GetMaximumMnthlyLiabilityOver12Months(liability.TransactionDate, liability.TJ, out description);
            string fedPaymentFrequency = GetFederalPaymentFrequency();

            // Semi-Weekly needs both conditions. A large payroll alone, with a monthly federal
            // schedule, still falls through to the $350 test.
            if (bDaily && fedPaymentFrequency == "Semi-Weekly")
            {
                liability.Frequency = "Semi-Weekly";
                liability.ExplanationFrequency = "You have accumulated more than $500 of California PIT liability in a single pay period and you are required to make "
                    + "Semi-Weekly federal deposits.  According to CA, you are a Semi-Weekly depositor.";
            }
            else if (maxMonthlyVal < 350M)
            {
                liability.Frequency = "Quarterly";
                liability.ExplanationFrequency = "You have not accumulated $350 of California PIT in a single month during the past year.  According "
                    + "to CA, you are a Quarterly depositor.";
            }
            else
            {
                liability.Frequency = "Monthly";
                // bDaily can be true here when the federal schedule is not Semi-Weekly, so both
                // wordings of the pay-period clause are reachable.
                liability.ExplanationFrequency = "You have accumulated " + maxMonthlyVal.ToString("c") + " of liability during a single month during the past year, you have "
                    + (bDaily ? string.Empty : "not ") + " accumulated more than $500 of CA PIT in a single pay period over the past year, and you make " + fedPaymentFrequency
                    + " federal deposits.  According to CA, you are a Monthly depositor.";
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
                case "Semi-Weekly":
                    // Semi-Weekly copies the federal due date; the reporting period is left to
                    // FillWithFedDueDate.
                    return FillWithFedDueDate(liabilityTransaction, false);
                case "Quarterly":
                    liabilityTransaction.DueDate = DTGetLastDayOfMonthAfterQuarter(liabilityTransaction.TransactionDate);
                    liabilityTransaction.ExplanationDueDate = "Quarterly tax payments are due by the end of month following the end of the quarter in which wages were withheld.";
                    FillWithQuarterlyReportingPeriodDates(liabilityTransaction);
                    return true;
                case "Monthly":
                    liabilityTransaction.DueDate = DTGetDayOfNextMonth(liabilityTransaction.TransactionDate, 15);
                    liabilityTransaction.ExplanationDueDate = "Monthly deposits are due by the 15th day of the following month.";
                    FillWithMonthlyReportingPeriodDates(liabilityTransaction);
                    return true;
            }
            // Reached for any frequency other than the three that DetermineFrequencyForLiability
            // assigns.
            throw new Exception("Could not calculate due date for a payment frequency.");
        }
    }

    /// <summary>
    ///   Describes an object that knows about how payments should be due in Colorado for withheld taxes.
    /// </summary>
    public class COW2PaymentWorker : PaymentWorker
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
            return (tj == new TypeJur("Withholding", "US-CO"));
        }

        /// <summary>
        ///   Based on the information/rules the worker has about how payments should be treated for a
        ///   given jurisdiction, determine what frequency payments must be made on for a given withholding liability.
        /// </summary>
        /// <param name="liability"> The liability to determine a frequency for. </param>
        public override void DetermineFrequencyForLiability(TaxWithheldTransaction liability)
        {
            decimal oneYear = GetLast12MonthLiability(liability.TransactionDate, liability.TJ);

            // Bands are half-open: exactly $7,000 is Monthly and exactly $50,000 is Weekly.
            if (oneYear < 7000)
            {
                liability.ExplanationFrequency = "Employers that withhold under $7,000 of tax in a year should remit Quarterly";
                liability.Frequency = "Quarterly";
            }
            else if (oneYear < 50000)
            {
                liability.ExplanationFrequency = "Employers that withhold between $7,000 and $50,000 of tax per year should remit Monthly.";
                liability.Frequency = "Monthly";
            }
            else
            {
                liability.ExplanationFrequency = "Employers that withheld more than $50,000 of tax per year should remit Weekly.";
                liability.Frequency = "Weekly";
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
            if (liabilityTransaction.Frequency == "Quarterly")
            {
                liabilityTransaction.DueDate = DTGetLastDayOfMonthAfterQuarter(liabilityTransaction.TransactionDate);
                liabilityTransaction.ExplanationDueDate = "Quarterly payers must remit to the Colorado Department of Revenue on the last day of the month following the quarter end date.";
                FillWithQuarterlyReportingPeriodDates(liabilityTransaction);
                return true;
            }
            else if (liabilityTransaction.Frequency == "Monthly")
            {
                liabilityTransaction.ExplanationDueDate = "Monthly payers must remit to the Colorado Department of Revenue on or before the fifteenth day of the following month.";
                liabilityTransaction.DueDate = DTGetDayOfNextMonth(liabilityTransaction.TransactionDate, 15);
                // Monthly payers here take semi-monthly reporting period dates, unlike the other
                // monthly cases in these workers.
                FillWithSemiMonthlyReportingPeriodDates(liabilityTransaction);
                return true;
            }
            else if (liabilityTransaction.Frequency == "Weekly")
            {
                // Rolls forward to the first Friday on or after the transaction date, stopping
                // early on December 31 so a week never crosses a year end. For example, Wednesday
                // Dec 29 stops at Friday Dec 31, and Tuesday Dec 31 stops on Dec 31 itself.
                DateTime practicalTransactionDate = liabilityTransaction.TransactionDate.Date;
                while (practicalTransactionDate.DayOfWeek != DayOfWeek.Friday && !(practicalTransactionDate.Month == 12 && practicalTransactionDate.Day == 31))
                    practicalTransactionDate = practicalTransactionDate.AddDays(1);
                liabilityTransaction.DueDate = DTAddBankingDays(practicalTransactionDate, 3, liabilityTransaction.TJ);
                liabilityTransaction.ExplanationDueDate = "Weekly deposits are due 3 days after the friday "
                                                          + "of the week they are withheld.  If December 31st comes before the next friday, then they are due 3 days after December 31st.";

                // The period runs from the previous Saturday through the Friday (or Dec 31) found
                // above.
                liabilityTransaction.ReportingPeriodStartDate = DTGetPreviousDayOfWeek(practicalTransactionDate, DayOfWeek.Saturday, false);
                liabilityTransaction.ReportingPeriodEndDate = practicalTransactionDate;

                // When the week spans a month boundary, it is cut at the month edge on the side
                // where the transaction falls. A week that starts in December and ends in January
                // is cut at January 1.
                if (liabilityTransaction.ReportingPeriodStartDate.Month != liabilityTransaction.ReportingPeriodEndDate.Month)
                    if (liabilityTransaction.TransactionDate.Month == liabilityTransaction.ReportingPeriodStartDate.Month)
                        liabilityTransaction.ReportingPeriodEndDate =
                                DTGetLastDayOfMonth(liabilityTransaction.ReportingPeriodStartDate);
                    else
                        liabilityTransaction.ReportingPeriodStartDate =
                                DTGetFirstDayOfMonth(liabilityTransaction.ReportingPeriodEndDate);
                return true;
            }
            throw new Exception("I was unable to determine the due date for this payment.");
        }
    }

    /// <summary>
    ///   Describes an object that knows about how payments should be due in Georgia for withheld taxes.
    /// </summary>
    public class GAW2PaymentWorker : PaymentWorker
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
            return (tj == new TypeJur("Withholding", "US-GA"));
        }

        /// <summary>
        ///   Based on the information/rules the worker has about how payments should be treated for a
        ///   given jurisdiction, determine what frequency payments must be made on for a given withholding liability.
        /// </summary>
        /// <param name="liability"> The liability to determine a frequency for. </param>
        public override void DetermineFrequencyForLiability(TaxWithheldTransaction liability)
        {
            decimal liabilityAcrossLookBackPeriod = GetMyLiabilityAcrossFederalLookBackPeriod(
                    liability.TransactionDate,
                    liability.TJ);
            // This test comes first, so a lookback liability over $50,000 overrides the annual and
            // average-monthly tests below. Exactly $50,000 does not qualify.
            if (liabilityAcrossLookBackPeriod > 50000M)
            {
                liability.Frequency = "Semi-Weekly";
                liability.ExplanationFrequency = "Employers that withheld more than $50,000 of taxes in the 'lookback period' are classified as Semi-Weekly Payers.  "
                                                 + "The lookback period is the 12-month period that ended on June 30th of the previous calendar year.";
                return;
            }

            decimal last12MonthLiability = GetLast12MonthLiability(liability.TransactionDate, liability.TJ);
            // $800.00 or less over the last 12 months is Annual even if a single month averaged
            // above $200.
            if (last12MonthLiability <= 800M)
            {
                liability.Frequency = "Annual";
                liability.ExplanationFrequency = "Your tax withheld over the last 12 months was " + last12MonthLiability.ToString("c") + ".  An employer whose tax withheld is $800.00 or less in a year "
                                                 + "is an Annual Payer.";
                return;
            }
            string averageMonthlyDescription;
            decimal averageMonthlyLiabOver12Months = GetAverageMnthlyLiabilityOver12Months(liability.TransactionDate, liability.TJ, out averageMonthlyDescription);
            if (averageMonthlyLiabOver12Months > 200M)
            {
                liability.Frequency = "Monthly";
                liability.ExplanationFrequency = averageMonthlyDescription + "  An employer whose tax withheld exceeds $200.00 per month but has withheld less than $50,000 of taxes "
                                                 + "in the 'lookback period' is a Monthly Payer.";
                return;
            }
            // Always true once the previous branch fails, so every path ends in a frequency.
            if (averageMonthlyLiabOver12Months <= 200M)
            {
                liability.Frequency = "Quarterly";
                liability.ExplanationFrequency = averageMonthlyDescription + "  An employer whose tax withheld is $200.00 per month or less but more than $800.00 per year is a Quarterly"
                                                 + " Payer.";
                return;
            }
        }

        /// <summary>
        ///   Based on the information/rules the worker has about how payments should be treated for a
        ///   given jurisdiction, determine what the deadline is for making payments for a given withholding transaction.
        /// </summary>
        /// <param name="liability">
        ///   The liability to determine a deadline for.
        /// </param>
        protected override bool CalculateActualDueDate(TaxWithheldTransaction liability)
        {
            // Any single transaction over $100,000 is due the next banking day whatever its
            // frequency, and no reporting period dates are filled on this path.
            if (liability.Amount > 100000M)
            {
                liability.DueDate = DTAddBankingDays(liability.TransactionDate, 1, liability.TJ);
                liability.ExplanationDueDate = "Even though your normal payment"
                                               + " schedule is '" + liability.Frequency + "', you a payroll with " + liability.Amount.ToString("c") + ".  Since that amount is over $"
                                               + "100,000 you must remit the balance next-day.";
                return true;
            }
            switch (liability.Frequency)
            {
                case "Semi-Weekly":
                    // The result of FillWithFedDueDate is ignored here; this case always reports
                    // success.
                    FillWithFedDueDate(liability, true);
                    return true;
                case "Monthly":
                    liability.ExplanationDueDate = "Monthly Payers must remit on or before the 15th day of the following month.";
                    liability.DueDate = DTGetDayOfMonth(liability.TransactionDate.AddMonths(1), 15);
                    FillWithMonthlyReportingPeriodDates(liability);
                    return true;
                case "Quarterly":
                    liability.ExplanationDueDate = "Quarterly Payers must remit on the last day of the month following the end of the quarter.";
                    // Moves from the quarter's last day to the last day of the following month,
                    // for example Mar 31 to Apr 30.
                    liability.DueDate = DTGetLastDayOfMonth(DTGetLastDayOfQuarter(liability.TransactionDate).AddMonths(1));
                    FillWithQuarterlyReportingPeriodDates(liability);
                    return true;
                case "Annual":
                    liability.ExplanationDueDate = "Annual Payers must remit by January 31st following the end of the year.";
                    // Jan 31 of the year after the transaction.
                    liability.DueDate = new DateTime(liability.TransactionDate.Year + 1, 01, 31);
                    FillWithAnnualReportingPeriodDates(liability);
                    return true;
            }
            throw new Exception("Could not calculate due date for Georgia withholding because I did not recognize the payment frequency (" + liability.Frequency + ").");
        }
    }
}
