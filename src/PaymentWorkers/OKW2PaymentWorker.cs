#region

using System;

#endregion

namespace Syvetix.EFP.DeadlineCalculator.PaymentWorkers
{
    /// <summary>
    ///   Describes an object that knows about how payments should be due in Oklahoma for withheld taxes.
    /// </summary>
    public class OKW2PaymentWorker : PaymentWorker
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
            return (tj == new TypeJur("Withholding", "US-OK"));
        }

        /// <summary>
        ///   Based on the information/rules the worker has about how payments should be treated for a
        ///   given jurisdiction, determine what frequency payments must be made on for a given withholding liability.
        /// </summary>
        /// <param name="liability"> The liability to determine a frequency for. </param>
        public override void DetermineFrequencyForLiability(TaxWithheldTransaction liability)
        {
            // The federal enum name uses an underscore, so it is replaced to match the
            // "Semi-Weekly" string.
            string fedPaySched = payrollViewer.GetFederalUSPaymentFrequency().ToString().Replace("_", "-");
            if (fedPaySched == "Semi-Weekly")
            {
                liability.Frequency = "Semi-Weekly";
                liability.ExplanationFrequency = "Employers who are required to follow the Federal semi-weekly payment schedule must remit to Oklahoma in the same manner.";
                return;
            }

            string avgQtrBreakdown;
            decimal avgQtrlyLiabOver12Months = GetAverageQtrLiabilityOver12Months(liability.TransactionDate, liability.TJ, out avgQtrBreakdown);

            string avgMonthlyBreakDown;
            // Only the breakdown text is requested here; the average monthly value and its text
            // are not used in the decision.
            GetAverageMnthlyLiabilityOver12Months(liability.TransactionDate, liability.TJ, out avgMonthlyBreakDown);

            // Exactly $500 average per quarter is Quarterly. The later throw is unreachable
            // because the two tests cover every value.
            if (avgQtrlyLiabOver12Months <= 500M)
            {
                liability.ExplanationFrequency = avgQtrBreakdown + "  Employers that are required to withhold $500 or less per quarter are Quarterly payers.";
                liability.Frequency = "Quarterly";
                return;
            }
            if (avgQtrlyLiabOver12Months > 500M)
            {
                liability.ExplanationFrequency = avgQtrBreakdown + "  Employers that are required to withhold more than $500 per quarter are Monthly payers.";
                liability.Frequency = "Monthly";
                return;
            }

            throw new Exception("I was unable to determine the frequency for this payment.");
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
                    // The 20th of the first month of the next quarter, for example a Feb liability
                    // is due Apr 20.
                    liabilityTransaction.DueDate = DTSetDay(DTGetFirstDayOfNextQuarter(liabilityTransaction.TransactionDate), 20);
                    liabilityTransaction.ExplanationDueDate = "Quarterly payments must be made by 20th day of the month following the close of the quarter.";
                    FillWithQuarterlyReportingPeriodDates(liabilityTransaction);
                    return true;
                case "Monthly":
                    liabilityTransaction.ExplanationDueDate = "Monthly payments must be made by the 20th day of the following month.";
                    liabilityTransaction.DueDate = DTGetDayOfNextMonth(liabilityTransaction.TransactionDate, 20);
                    FillWithMonthlyReportingPeriodDates(liabilityTransaction);
                    return true;
                case "Semi-Weekly":
                    FillWithFedDueDate(liabilityTransaction, false);
                    return true;
            }
            throw new Exception("I was unable to determine the due date for this payment.");
        }
    }
}
