using System;

namespace Syvetix.EFP.DeadlineCalculator.PaymentWorkers
{
    /// <summary>
    /// Computes Idaho withholding deposit frequency from the 12-month total and the monthly and
    /// quarterly averages over those months.
    /// </summary>
    public class IDW2PaymentWorker : PaymentWorker
    {
        public override bool SupportsTJ(TypeJur tj)
        {
            return (tj == new TypeJur("Withholding", "US-ID"));
        }

        public override void DetermineFrequencyForLiability(TaxWithheldTransaction liability)
        {
            decimal cumulativeTaxLiabilityIn12Months;
            decimal cumulativeTaxLiabilityIn1MonthAve12Mnths;
            decimal cumulativeTaxLiabilityIn1QuarterAve12Mnths;
            // Explanation text for the averages comes back from the helpers and is put in front of
            // the matching rule below.
            string averageMonthlyDescription, averageQuarterlyDescription;

            // Determine the cumulative tax liability in the last 12 months.
            cumulativeTaxLiabilityIn12Months = GetLast12MonthLiability(liability.TransactionDate, liability.TJ);

            // Determine the cumulative tax liability for 1 month averaged over 12 months.
            cumulativeTaxLiabilityIn1MonthAve12Mnths = GetAverageMnthlyLiabilityOver12Months(liability.TransactionDate, liability.TJ, out averageMonthlyDescription);

            // Determine the cumulative tax liability for 1 quater averaged over 12 months.
            cumulativeTaxLiabilityIn1QuarterAve12Mnths = GetAverageQtrLiabilityOver12Months(liability.TransactionDate, liability.TJ, out averageQuarterlyDescription);
            // Order matters: both Split-Monthly tests come before Annual, and Annual comes before
            // the quarterly average test.
            if( cumulativeTaxLiabilityIn12Months >= 240000)
            {
                // If the employer's aggregate Idaho income tax withholding totaled $240,000 or more during the preceding
                // 12-month period ending June 30th in the prior calendar year, the employer must remit using a split-monthly schedule.
                liability.ExplanationFrequency =
                    "You had " +  cumulativeTaxLiabilityIn12Months.ToString("c") + " of withholding in the previous 12-month period."+
                    "  Employers whose withholding equals or exceeds $240,000 in the previous 12-month period are Split-monthly payers.";
                liability.Frequency = "Split-Monthly";
            }
            else if (cumulativeTaxLiabilityIn1MonthAve12Mnths >= 20000)
            {
                // If your withholding amount for the preceding 12-month period ending June 30th in the prior calendar year
                // (including unemployment insurance withholding) is more than an average of $20,000 per month the employer
                // must remit using a split-monthly schedule.
                liability.ExplanationFrequency = averageMonthlyDescription +
                    "  Employers whose withholding exceeds $20,000 per month are Split-monthly payers.";
                liability.Frequency = "Split-Monthly";
            }
            else if (cumulativeTaxLiabilityIn12Months < 600)
            {
                // If the employer withheld less than $600 during the 12 month period ending June 30th of the calendar
                // year preceding the current calendar year, the employer may remit annually.
                liability.ExplanationFrequency = averageQuarterlyDescription +  
                    "  If your withholding is less than $600 per year then you are an Annual payer.";
                liability.Frequency = "Annual";
            }
            else if (cumulativeTaxLiabilityIn1QuarterAve12Mnths > 600)
            {
                // If your average quarterly tax liability exceeds $600 but is less than $240,000 during the immediate preceding year, the
                // employer must remit using a monthly schedule
                liability.ExplanationFrequency = averageQuarterlyDescription +
                    "  If your withholding exceeds $600 per quarter, but is less than $240,000 in the previous 12 months, you are a Monthly payer.";
                liability.Frequency = "Monthly";
            }
            else
            {
                // If the employer withheld less than $600 each quarter, in the preceeding 12-month period an employer
                // must remit quarterly.
                liability.ExplanationFrequency = averageQuarterlyDescription +
                    "  Employers who withhold less than $600 each quarter are Quarterly payers.";
                liability.Frequency = "Quarterly";
            }
        }

        protected override bool CalculateActualDueDate(TaxWithheldTransaction liabilityTransaction)
        {
            // Each case fills in DueDate and the reporting period; unknown frequencies fall
            // through to the exception.
            switch (liabilityTransaction.Frequency)
            {
                case "Annual":
                    liabilityTransaction.ExplanationDueDate = "Annual Payers must remit by January 31st following the end of the year.";
                    liabilityTransaction.DueDate = new DateTime(liabilityTransaction.TransactionDate.Year + 1, 1, 31);

                    FillWithAnnualReportingPeriodDates(liabilityTransaction);
                    return true;

                case "Quarterly":
                    // Quarterly remitters pay on the last day of the month following the end of each calendar quarter.
                    liabilityTransaction.DueDate = DTGetLastDayOfMonthAfterQuarter(liabilityTransaction.TransactionDate);
                    liabilityTransaction.ExplanationDueDate = "Quarterly payers must remit the tax withheld "+
                        "on the last day of the month following the end of the quarter.";

                    FillWithQuarterlyReportingPeriodDates(liabilityTransaction);
                    return true;

                case "Monthly":
                    // Monthly remitters must pay by the 20th day of the following month.
                    liabilityTransaction.DueDate = DTGetDayOfNextMonth(liabilityTransaction.TransactionDate, 20);
                    liabilityTransaction.ExplanationDueDate = "Monthly payers must remit the tax withheld " + 
                        "on or before the 20th of the month following the payment period.";

                    FillWithMonthlyReportingPeriodDates(liabilityTransaction);
                    return true;

                case "Split-Monthly":

                    liabilityTransaction.ExplanationDueDate = "Split-Monthly payers must remit the income tax accrued from "+
                        "the 16th of the previous month to the 15th of the current month by the 20th of the current month.";
                    // If the late payment fee day falls on a weekend or holiday the fee day becomes the next business day. Even
                    // though the employer has 20 calendar days following the 15th of the month to remit their payment, the
                    // employer is charged a late payment fee if payment is not received by the 20th of the month.
                    if (liabilityTransaction.TransactionDate.Day < 16)
                    {
                        // 1-15th. payment period (16th of previous month - 15th of this month)
                        //              Due this month(20th)
                        liabilityTransaction.DueDate = DTGetDayOfMonth(liabilityTransaction.TransactionDate, 20);
                    }
                    else
                    {
                         // 16 - 31 payment period (15th of this month through 15th of next month)
                         //              Due next month(20th)
                         liabilityTransaction.DueDate = DTGetDayOfNextMonth(liabilityTransaction.TransactionDate, 20);
                    }

                    // The period dates are filled in after DueDate and do not change it.
                    FillWithSemiMonthlyReportingPeriodDates(liabilityTransaction);
                    return true;
            }
            throw new Exception("I was unable to determine the due date for this payment.");
        }
    }
}
