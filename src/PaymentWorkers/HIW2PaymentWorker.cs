/*
 * Sets Hawaii withholding schedules from the previous calendar year's liability:
 * DetermineFrequencyForLiability picks Quarterly, Monthly or Semi-Weekly, and
 * CalculateActualDueDate turns that string into a due date and reporting period.
 */
using System;

namespace Syvetix.EFP.DeadlineCalculator.PaymentWorkers
{
    public class HIW2PaymentWorker : PaymentWorker
    {
        public override bool SupportsTJ(TypeJur tj)
        {
            return (tj == new TypeJur("Withholding", "US-HI"));
        }
       

        public override void DetermineFrequencyForLiability(TaxWithheldTransaction liability)
        {
            decimal lastCalenderYearLiability = 
                GetLastCalendarYearLiability(liability.TransactionDate, liability.TJ);

            liability.ExplanationFrequency = "Your HI liability over the previous calendar year was " +
                lastCalenderYearLiability.ToString("c") + ".  ";

            // Bounds: under 5,000 is Quarterly; 5,000 up to and including 40,000 is Monthly, so
            // 40,000.00 is Monthly and 40,000.01 is Semi-Weekly.
            if( lastCalenderYearLiability < 5000 )
            {
                liability.ExplanationFrequency += "Since this is below $5,000, you are a Quarterly payer.";
                liability.Frequency = "Quarterly";                
            }
            else if (lastCalenderYearLiability <= 40000)
            {
                liability.ExplanationFrequency += "Since this is between $5,000 and $40,000, you are a Monthly payer.";
                liability.Frequency = "Monthly";
            }
            else 
            {
                liability.ExplanationFrequency += "Since this exceeds $40,000, you are a Semi-Weekly payer.";
                liability.Frequency = "Semi-Weekly";
            }
        }

        protected override bool CalculateActualDueDate(TaxWithheldTransaction liabilityTransaction)
        {
            if (liabilityTransaction.Frequency == "Quarterly")
            {
                liabilityTransaction.ExplanationDueDate =
                    "Quarterly payers must remit taxes by the 15th day of the month following the close of the quarterly period.";
                // The 15th of the first month of the next quarter, e.g. a transaction on 10
                // February gives 15 April.
                liabilityTransaction.DueDate = DTGetDayOfMonth(DTGetFirstDayOfNextQuarter(liabilityTransaction.TransactionDate), 15);

                FillWithQuarterlyReportingPeriodDates(liabilityTransaction);
                return true;
            }

            if (liabilityTransaction.Frequency == "Monthly")
            {
                liabilityTransaction.ExplanationDueDate =
                    "Monthly payers must remit taxes by the 15th day of the month following the close of the monthly period.";
                // The 15th of the month after the transaction, e.g. 20 November gives 15 December.
                liabilityTransaction.DueDate = DTGetDayOfNextMonth(liabilityTransaction.TransactionDate, 15);

                FillWithMonthlyReportingPeriodDates(liabilityTransaction);
                return true;
            }

            if (liabilityTransaction.Frequency == "Semi-Weekly")
            {
                // Semi-Weekly dates come from the shared federal due-date routine; this branch
                // writes no explanation of its own.
                FillWithFedDueDate(liabilityTransaction, true);
                return true;
            }

            // Reached for any Frequency string other than the three set by
            // DetermineFrequencyForLiability.
            throw new Exception("Can not calculate due date.");
        }
    }
}
