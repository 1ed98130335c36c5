/*
 * Chooses between two schedules for Withholding/US-ME liabilities from last calendar year's
 * withholding total. The Quarterly due date and reporting period are computed here, while
 * Semi-Weekly liabilities are handed entirely to FillWithFedDueDate. Any Frequency other than the
 * two strings this class writes makes CalculateActualDueDate throw.
 */
using System;

using Syvetix.EFP;

namespace Syvetix.EFP.DeadlineCalculator.PaymentWorkers
{
    public class MEW2PaymentWorker : PaymentWorker
    {
        public override bool SupportsTJ(TypeJur tj)
        {
            return (tj == new TypeJur("Withholding", "US-ME"));
        }

        public override void DetermineFrequencyForLiability(TaxWithheldTransaction liability)
        {
            decimal lastYear = GetLastCalendarYearLiability(liability.TransactionDate, liability.TJ);
            liability.ExplanationFrequency = "Your total withholding last year was " + lastYear.ToString("c") + ".  ";
            // The threshold is strict: 17999.99 is Quarterly, and exactly 18000 is Semi-Weekly.
            if (lastYear < 18000)
            {
                liability.ExplanationFrequency = liability.ExplanationFrequency + "Since that amount was less than $18,000, you are a Quarterly Payer.";
                liability.Frequency = "Quarterly";
            }
            else
            {
                liability.ExplanationFrequency = liability.ExplanationFrequency + "Since that amount was $18,000 or more, you are a Semi-Weekly Payer.";
                liability.Frequency = "Semi-Weekly";
            }
        }

        protected override bool CalculateActualDueDate(TaxWithheldTransaction liabilityTransaction)
        {
            if (liabilityTransaction.Frequency == "Quarterly")
            {
                liabilityTransaction.ExplanationDueDate = "Quarterly payments are due the last day of the month following the end of the quarter.";
                liabilityTransaction.DueDate = DTGetLastDayOfMonthAfterQuarter(liabilityTransaction.TransactionDate);
                FillWithQuarterlyReportingPeriodDates(liabilityTransaction);
                return true;
            }
            else if (liabilityTransaction.Frequency == "Semi-Weekly")
            {
                // This branch sets no DueDate, period or explanation itself; FillWithFedDueDate is
                // relied on to fill them. The true second argument differs from the false passed
                // by the MT and OR workers.
                FillWithFedDueDate(liabilityTransaction, true);
                return true;
            }
            else
            {
                throw (new Exception("I was unable to determine the due date for this payment."));
            }           
        }
    }
}
