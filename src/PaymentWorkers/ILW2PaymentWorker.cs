/*
 * Sets the payment frequency and due date for Illinois withholding (Withholding / US-IL). Two
 * totals are compared against fixed thresholds: the federal look-back period liability and the
 * current quarter's liability. CalculateActualDueDate sends Semi-Weekly to the federal due-date
 * logic. It gives three monthly spellings the 15th of the next month, and Annual January 31 of the
 * following year.
 */
using System;

namespace Syvetix.EFP.DeadlineCalculator.PaymentWorkers
{
    public class ILW2PaymentWorker : PaymentWorker
    {
        public override bool SupportsTJ(TypeJur tj)
        {
            return tj == new TypeJur("Withholding", "US-IL");
        }

        public override void DetermineFrequencyForLiability(TaxWithheldTransaction liability)
        {
            // The look-back total is checked first, then this quarter's total, then the look-back
            // total again. The order of the branches therefore sets which rule wins.
            decimal avg12MonthLiability = GetMyLiabilityAcrossFederalLookBackPeriod(liability.TransactionDate, liability.TJ);

            decimal lastQuarterLiability = GetQtrLiability(liability.TransactionDate, liability.TJ);
            // Both Semi-Weekly branches use strictly greater than $12,000. A look-back of exactly
            // $12,000 with a quarter of $12,500 still becomes Semi-Weekly through the quarter
            // check.
            if (avg12MonthLiability > 12000)
            {
                liability.ExplanationFrequency = "You withheld " + avg12MonthLiability.ToString("c") + " during the IL lookback period.  Taxpayers who, during the 'look-back period' reported more than $12,000 in withholding are assigned the Semi-Weekly payment frequency.";
                liability.Frequency = "Semi-Weekly";
            }
            else if (lastQuarterLiability > 12000)
            {
                liability.ExplanationFrequency = "You withheld " + lastQuarterLiability.ToString("c") + " of IL tax this past quarter.  Even though you are not assigned a Semi-Weekly frequency, your withholding has exceeded $12,000 in this quarter.  Illinois businesses who withhold more than $12,000 in a given quarter are automatically reclassified as a Semi-Weekly payer.  You should change the frequency of this payment to Semi-Weekly and begin following Semi-Weekly payment deadlines.";
                liability.Frequency = "Semi-Weekly";
            }
            else if (avg12MonthLiability > 1000)
            {
                liability.ExplanationFrequency = "You withheld " + avg12MonthLiability.ToString("c") + " during the IL lookback period.  Taxpayers who, during the 'look-back period' reported more than $1,000 but no more than $12,000 in withholding are assigned the Monthly payment frequency.";
                // This branch stores "Monthly / Quarterly Return", not "Monthly". The due-date
                // switch lists it among its three monthly spellings, so both sides must change
                // together.
                liability.Frequency = "Monthly / Quarterly Return";
            }
            else
            {
                // Reached when the look-back total is $1,000 or less, so exactly $1,000.00 is
                // Annual.
                liability.ExplanationFrequency = "You withheld " + avg12MonthLiability.ToString("c") + " during the IL lookback period.  Taxpayers who, during the 'look-back period' reported less than $1,000 in withholding are assigned the Annual payment frequency.";
                liability.Frequency = "Annual";
            }
        }

        protected override bool CalculateActualDueDate(TaxWithheldTransaction liabilityTransaction)
        {
            switch (liabilityTransaction.Frequency)
            {
                case "Semi-Weekly":
                    // Returns FillWithFedDueDate's result directly. For Semi-Weekly, this method
                    // sets no dates of its own.
                    return FillWithFedDueDate(liabilityTransaction);

                case "Monthly":
                case "Monthly / Quarterly Return":
                case "Monthly / Annual Return":
                    // All three monthly spellings share this rule. A March liability is due April
                    // 15.
                    liabilityTransaction.DueDate = DTGetDayOfNextMonth(liabilityTransaction.TransactionDate, 15);
                    liabilityTransaction.ExplanationDueDate = "Monthly payers must pay by the 15th of the month for all tax withheld during the preceeding month.";
                    FillWithMonthlyReportingPeriodDates(liabilityTransaction);
                    break;

                case "Annual":
                    liabilityTransaction.DueDate = new DateTime(liabilityTransaction.TransactionDate.Year + 1, 1, 31);
                    liabilityTransaction.ExplanationDueDate = "Annual payers must pay by January 31st of the following year.";
                    FillWithAnnualReportingPeriodDates(liabilityTransaction);
                    break;

                default:
                    throw new Exception("Could not calculate a due date for a payment frequency.");
            }

            return true;
        }
    }
}
