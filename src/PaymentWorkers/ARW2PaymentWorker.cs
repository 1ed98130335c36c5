/*
 * Assigns Arkansas withholding (Withholding / US-AR) a payment frequency and a due date.
 * DetermineFrequencyForLiability first looks at when this TJ was first accrued: a first accrual
 * within a year before TransactionDate forces Monthly. Otherwise the past-12-month liability
 * chooses between Monthly and Annual. CalculateActualDueDate switches on that Frequency string to
 * set DueDate, ExplanationDueDate and the matching reporting-period dates.
 */
using System;

namespace Syvetix.EFP.DeadlineCalculator.PaymentWorkers
{
    public class ARW2PaymentWorker : PaymentWorker
    {
        public override bool SupportsTJ(TypeJur tj)
        {
            return tj == new TypeJur("Withholding", "US-AR");
        }

        public override void DetermineFrequencyForLiability(TaxWithheldTransaction liability)
        {
            DateTime dtFirstPayment, dtLastPayment;
            decimal last12MoLiability;
            // Of the two out values, only dtFirstPayment is read below. It marks the earliest
            // accrual of this TJ and decides whether the employer is still in its first year.
            GetTimesThisLiabilityWasAccrued(liability.TJ, out dtFirstPayment, out dtLastPayment);
            // The one-year age is measured back from the transaction date, so recomputing an old
            // transaction gives the result it had at the time.
            if (dtFirstPayment > liability.TransactionDate.AddYears(-1))
            {
                liability.ExplanationFrequency = "All companies that are newly registered with Arkansas are classified as \"Monthly Filers\".  You will not be eligible for a less frequent payment schedule until you have been withholding Arkansas income tax for at least a year.";
                liability.Frequency = "Monthly";
            }
            else
            {
                // The 12-month total is fetched only for employers past their first year. The test
                // is >= 200, so exactly $200.00 is Monthly and $199.99 is Annual.
                last12MoLiability = GetLast12MonthLiability(liability.TransactionDate, liability.TJ);

                if (last12MoLiability >= 200)
                {
                    liability.ExplanationFrequency = "Your company withheld " + last12MoLiability.ToString("c") + " of Arkansas income tax over the past 12 months.  Employers who withhold $200 or more are required to pay on a monthly basis.";
                    liability.Frequency = "Monthly";
                }
                else
                {
                    liability.ExplanationFrequency = "Your company withheld " + last12MoLiability.ToString("c") + " of Arkansas income tax over the past 12 months.  Employers who withhold less than $200 may be reclassified as an Annual filer.  If you believe you meet this threshhold and have not been notified to pay annually, contact the office of the Commissioner of Revenue at Arkansas for reclassification.";
                    liability.Frequency = "Annual";
                }
            }
        }

        protected override bool CalculateActualDueDate(TaxWithheldTransaction liabilityTransaction)
        {
            switch (liabilityTransaction.Frequency)
            {
                case "Monthly":
                    liabilityTransaction.DueDate = DTGetDayOfNextMonth(liabilityTransaction.TransactionDate, 15);
                    liabilityTransaction.ExplanationDueDate = "Monthly payers must remit by the 15th of the following month.  For example, tax payment is due on February 15th for taxes withheld in January.";
                    FillWithMonthlyReportingPeriodDates(liabilityTransaction);
                    break;
                case "Annual":
                    // The date is built straight from the transaction's year, so a January and a
                    // December liability of the same year share the due date January 31 of the
                    // next year.
                    liabilityTransaction.DueDate = new DateTime(liabilityTransaction.TransactionDate.Year + 1, 1, 31);
                    liabilityTransaction.ExplanationDueDate = "Annual payers must remit by January 31st of the following year.";
                    FillWithAnnualReportingPeriodDates(liabilityTransaction);
                    break;
                default:
                    // Any Frequency other than Monthly or Annual, such as Quarterly, throws here.
                    throw new Exception("Could not calculated due date because i did not recognize the frequency.");
            }
            return true;
        }
    }
}
