using System;

namespace Syvetix.EFP.DeadlineCalculator.PaymentWorkers
{
    /// <summary>
    /// Computes Connecticut withholding deposit frequency from the federal lookback total; over
    /// 10,000 is Weekly.
    /// </summary>
    public class CTW2PaymentWorker : PaymentWorker
    {
        public override bool SupportsTJ(TypeJur tj)
        {
            return (tj == new TypeJur("Withholding", "US-CT"));
        }
        
        public override void DetermineFrequencyForLiability(TaxWithheldTransaction liability)
        {
            decimal lookbackPeriodPayment = GetMyLiabilityAcrossFederalLookBackPeriod(liability.TransactionDate, liability.TJ);

            liability.ExplanationFrequency = "Your accumulated liability for the 12 months ending on June 30th of the previous " +
                "calendar year was " + lookbackPeriodPayment.ToString("c") + ".  ";

            if (lookbackPeriodPayment <= 2000)
            {
                liability.ExplanationFrequency += "Since this amount is $2,000 or less, your must remit Quarterly";
                liability.Frequency = "Quarterly";
                return;
            }
            if (lookbackPeriodPayment <= 10000)
            {
                liability.ExplanationFrequency += "Since this amount is over $2,000 but not more than $10,000, your must remit Monthly";
                liability.Frequency = "Monthly";
                return;
            }

            liability.ExplanationFrequency += "Since this amount is more than $10,000 or less, your must remit Weekly";
            liability.Frequency = "Weekly";
        }

        protected override bool CalculateActualDueDate(TaxWithheldTransaction liabilityTransaction)
        {
            if (liabilityTransaction.Frequency == "Quarterly")
            {
                liabilityTransaction.DueDate = DTGetLastDayOfMonthAfterQuarter(liabilityTransaction.TransactionDate);
                liabilityTransaction.ExplanationDueDate = "Quarterly Remitters must make payment by the last day of the month following "+
                    "the calendar quarter during which the wages were paid.";
                FillWithQuarterlyReportingPeriodDates(liabilityTransaction);
                return true;
            }

            if (liabilityTransaction.Frequency == "Monthly")
            {
                liabilityTransaction.DueDate = DTGetDayOfNextMonth(liabilityTransaction.TransactionDate, 15);
                liabilityTransaction.ExplanationDueDate = "Monthly Remitters must make payment by the fifteenth day of the month following the "+
                    "month during which the wages were paid.";
                FillWithMonthlyReportingPeriodDates(liabilityTransaction);
                return true;
            }

            if (liabilityTransaction.Frequency == "Weekly")
            {
                liabilityTransaction.ExplanationDueDate = "Weekly Remitters must make payment by the Wednesday following the weekly period during which the wages were paid.  "+
                    "(Weekly period means the seven-day period beginning on a Saturday and ending on the following Friday.)";

                // The weekly period is from Saturday to Friday but normally we start these calcs from the day things happen
                // If the paycheck date IS not a Friday use the next Friday as the date of the end of the week. Otherwise, the end
                // of the week is today.
                DateTime endOfWeek;
                // A Friday transaction closes its own week; any other day rolls forward to the
                // next Friday.
                if( liabilityTransaction.TransactionDate.DayOfWeek != DayOfWeek.Friday )
                {
                    endOfWeek = DTGetNextDayOfWeek(liabilityTransaction.TransactionDate, DayOfWeek.Friday, false);
                }
                else
                {
                    endOfWeek = liabilityTransaction.TransactionDate;
                }
                
                // Now get the next wednesday after that.
                DateTime dueDate = DTGetNextDayOfWeek(endOfWeek, DayOfWeek.Wednesday, false).Date;

                liabilityTransaction.DueDate = dueDate;
                // This is set before the start date because the start is found backward from it.
                liabilityTransaction.ReportingPeriodEndDate = endOfWeek;

                // The day after the last one is Saturday
                liabilityTransaction.ReportingPeriodStartDate = DTGetPreviousDayOfWeek(endOfWeek, DayOfWeek.Saturday, false);

                // If the due day is in next month the report period should only go up to
                // the end of this month.
                if( liabilityTransaction.ReportingPeriodStartDate.Month != liabilityTransaction.ReportingPeriodEndDate.Month )
                {
                    // If it is the transaction day being in the previous reporting period and month... 
                    if( liabilityTransaction.TransactionDate.Month == liabilityTransaction.ReportingPeriodStartDate.Month )
                    { // Set the period end date to the last day of this month
                        liabilityTransaction.ReportingPeriodEndDate = DTGetLastDayOfMonth(liabilityTransaction.ReportingPeriodStartDate);
                    }
                    else
                    {   // Otherwise the transaction date is in the following month and the reporting period should run to
                        // the beginning of the following month...
                        liabilityTransaction.ReportingPeriodStartDate = DTGetFirstDayOfMonth(liabilityTransaction.ReportingPeriodEndDate);
                    }
                }
                return true;
            }
            throw new Exception("I was unable to determine the due date for this payment.");
        }
    }
}
