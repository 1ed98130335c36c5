using System;

namespace Syvetix.EFP.DeadlineCalculator.PaymentWorkers
{
    /// <summary>
    /// Computes North Carolina withholding deposit frequency from the average monthly withholding.
    /// </summary>
    public class NCW2PaymentWorker : PaymentWorker
    {
        public override bool SupportsTJ(TypeJur tj)
        {
            return ( tj == new TypeJur("Withholding", "US-NC") );
        }
       
        public override void DetermineFrequencyForLiability(TaxWithheldTransaction liability)
        {
            decimal last12MonthLiability = GetLast12MonthLiability(liability.TransactionDate, liability.TJ);

            DateTime liabAccrualDate = this.payrollViewer.GetFirstDateCompanyAccruedLiability(liability.TJ);
            // Months are counted as 30-day blocks up to the transaction date, so an old
            // transaction is judged as it was then; under 30 days gives 0.
            int monthsWithLiability = (liability.TransactionDate - liabAccrualDate).Days / 30;
            decimal avgMonthlyPayment = new decimal(0);

            // If it is less than 12 months since the company has been making payments
            // adjust the 12 month liability to accomodate the amount of time they have been paying taxes.
            if (monthsWithLiability == 0)
            {
                // This is the first month so avg is what they have been paying
                avgMonthlyPayment = last12MonthLiability;
            }
            else
            {
                // The total is divided by months with liability, at most 12, so a new company is
                // not averaged over months it had none. For example, 6,000 over 4 months is 1,500
                // a month.
                int months = Math.Min(monthsWithLiability, 12);
                avgMonthlyPayment = last12MonthLiability / months;
            }

            liability.ExplanationFrequency = "You have been paying an average of "+avgMonthlyPayment.ToString("c")+" of tax per month over the past 12 months.";
            
            if (avgMonthlyPayment < 250)
            {
                // Quarterly: If an employer makes an average of less than $250 per month in North Carolina income tax
                // payments, the employer is a quarterly remitter.
                liability.ExplanationFrequency += "  An employer who withholds an average of less than $250 of North Carolina " +
                    "income tax per month is a Quarterly payer.";
                liability.Frequency = "Quarterly";
                return;
            }

            if (avgMonthlyPayment < 2000)
            {
                // Monthly: If an employer makes an average of at least $250 but less than $2,000 per month in North
                // Carolina income tax payments, the employer is a monthly remitter.
                liability.ExplanationFrequency += "  An employer who withholds an average of at least $250 but less than $2,000 of North Carolina " +
                    "income tax per month is a Monthly payer.";
                liability.Frequency = "Monthly";
                return;
            }

            // Semiweekly: If an employer makes an average of $2,000 or more per month in North Carolina income tax
            // payments, the employer is a semiweekly remitter.
           if (avgMonthlyPayment >= 2000)
           {
               liability.ExplanationFrequency += "  An employer who withholds an average of $2,000 or more of North Carolina income tax per month are Semiweekly payers.";
               liability.Frequency = "Semi-Weekly";
               return;
           }
            throw new Exception("I was unable to determine the frequency for this payment.");
        }

        protected override bool CalculateActualDueDate(TaxWithheldTransaction liabilityTransaction)
        {
            switch (liabilityTransaction.Frequency)
            {
                case "Quarterly":
                    liabilityTransaction.DueDate = DTGetLastDayOfMonthAfterQuarter(liabilityTransaction.TransactionDate);
                    liabilityTransaction.ExplanationDueDate = "Quarterly payments are due by the last day of the month following the end of the calendar quarter.";

                    FillWithQuarterlyReportingPeriodDates(liabilityTransaction);
                    return true;

                case "Monthly":
                    // December withholding is due January 31 instead of the 15th.
                    if( liabilityTransaction.TransactionDate.Month == 12)
                    {
                        liabilityTransaction.DueDate = new DateTime(liabilityTransaction.TransactionDate.Year +1, 1, 31);
                        liabilityTransaction.ExplanationDueDate = "Monthly payments withheld in December are due by January 31st.";
                    }
                    else
                    {
                        liabilityTransaction.DueDate = DTGetDayOfNextMonth(liabilityTransaction.TransactionDate, 15);
                        liabilityTransaction.ExplanationDueDate = "All monthly payments are due by the 15th day of the month following the month in which the tax was withheld.";
                    }
                    FillWithMonthlyReportingPeriodDates(liabilityTransaction);
                    return true;

                case "Semi-Weekly":

                    // Semi-Weekly takes its due date and period from the shared federal
                    // calculation.
                    FillWithFedDueDate(liabilityTransaction, true);
                    return true;
            }
            throw new Exception("I was unable to determine the due date for this payment.");
        }
    }
}
