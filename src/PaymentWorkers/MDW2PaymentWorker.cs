/*
 * Sets the payment frequency and due date for Maryland withholding (Withholding / US-MD). The
 * frequency draws on last calendar year's total, the current Balance and, in the middle band, the
 * liability in each of the four quarters before the current one, read through payrollViewer.
 * CalculateActualDueDate maps Annual, Quarterly, Monthly and Accelerated to their due dates.
 * Accelerated gets a reporting period of the transaction day alone, and any other string throws.
 */
using System;
using Syvetix.EFP.DeadlineCalculator.PayrollViewer;

namespace Syvetix.EFP.DeadlineCalculator.PaymentWorkers
{
    public class MDW2PaymentWorker : PaymentWorker
    {
        public override bool SupportsTJ(TypeJur tj)
        {
            return tj == new TypeJur("Withholding", "US-MD");
        }

        public override void DetermineFrequencyForLiability(TaxWithheldTransaction liability)
        {
            decimal last12MoLiability = GetLastCalendarYearLiability(liability.TransactionDate, liability.TJ);

            // Accelerated needs both at least $15,000 last year and a current Balance of at least
            // $700. An employer with $20,000 last year but a $500 Balance falls through to the
            // checks below.
            if (last12MoLiability >= 15000 && liability.Balance >= 700)
            {
                liability.ExplanationFrequency = String.Format("Since your withholding last year of {0:c} meets or exceeds $15,000 and you have current liability of over $700, you must pay as an 'accelerated payer'.", last12MoLiability);
                liability.Frequency = "Accelerated";
            }
            else if (last12MoLiability < 250)
            {
                liability.ExplanationFrequency = String.Format("Your withholding last year ({0:c}) was less than $250.00, therefore you are an Annual payer.", last12MoLiability);
                liability.Frequency = "Annual";
            }
            else
            {
                // Starts at the first day of the current quarter and steps back three months on
                // each pass, so the four windows are the four whole quarters before the one
                // holding TransactionDate. A May transaction checks Jan–Mar, then Oct–Dec, Jul–Sep
                // and Apr–Jun of the prior year.
                DateTime firstDayOfQuarter = DTGetFirstDayOfQuarter(liability.TransactionDate);
                int numQtrsWhereLiabilityExceededMinimum = 0;
                string message = "";
                for (int i = 0; i < 4; i++)
                {
                    DateTime endDateOfQtr = firstDayOfQuarter;
                    firstDayOfQuarter = firstDayOfQuarter.AddMonths(-3);
                    // endDateOfQtr is the first day of the following quarter, so the message below
                    // subtracts one day to show the quarter's last day.
                    decimal liabilityInQtr = payrollViewer.GetPaymentLiability(liability.TJ, firstDayOfQuarter, endDateOfQtr);
                    // Only a quarter strictly above $700 counts. One such quarter is enough for
                    // Monthly, and each one adds a sentence to the explanation.
                    if (liabilityInQtr > 700)
                    {
                        numQtrsWhereLiabilityExceededMinimum++;
                        message += String.Format("You had {0:c} of liability from {1} to {2}.  ", liabilityInQtr, firstDayOfQuarter.ToShortDateString(), endDateOfQtr.AddDays(-1).ToShortDateString());
                    }
                }

                if (numQtrsWhereLiabilityExceededMinimum >= 1)
                {
                    liability.ExplanationFrequency = "Employers whose withholding exceeds $700.00 in any one quarter is a Monthly Payer.  " + message;
                    liability.Frequency = "Monthly";
                }
                else
                {
                    liability.ExplanationFrequency = "Your quarterly withholding is less than $700 per qurater.  According to MD, that makes you a Quarterly payer.";
                    liability.Frequency = "Quarterly";
                }
            }
        }

        protected override bool CalculateActualDueDate(TaxWithheldTransaction liabilityTransaction)
        {
            switch (liabilityTransaction.Frequency)
            {
                case "Annual":
                    liabilityTransaction.ExplanationDueDate = "Annual payers must remit the total tax withheld on January 31st of the following year.";
                    liabilityTransaction.DueDate = new DateTime(liabilityTransaction.TransactionDate.Year + 1, 1, 31);
                    FillWithAnnualReportingPeriodDates(liabilityTransaction);
                    break;
                case "Quarterly":
                    liabilityTransaction.ExplanationDueDate = "Quarterly payers must remit the total tax withheld by the 15th of the month following end of quarter.";
                    // Takes the last day of the month after the quarter, then moves to the 15th. A
                    // May liability gives July 31, then July 15.
                    liabilityTransaction.DueDate = DTGetDayOfMonth(DTGetLastDayOfMonthAfterQuarter(liabilityTransaction.TransactionDate), 15);
                    FillWithQuarterlyReportingPeriodDates(liabilityTransaction);
                    break;
                case "Monthly":
                    liabilityTransaction.ExplanationDueDate = "Monthly payers must remit the total tax withheld 15 days after the end of the month.";
                    liabilityTransaction.DueDate = DTGetDayOfNextMonth(liabilityTransaction.TransactionDate, 15);
                    FillWithMonthlyReportingPeriodDates(liabilityTransaction);
                    break;
                case "Accelerated":
                    liabilityTransaction.ExplanationDueDate = "Accelerated payers must remit the total tax withheld within 3 business days after they accumulate more than $700 in income tax withheld.";
                    // The due date is three banking days after the transaction, counted for this
                    // TJ. The reporting period is narrowed to the transaction day itself.
                    liabilityTransaction.DueDate = DTAddBankingDays(liabilityTransaction.TransactionDate, 3, liabilityTransaction.TJ);
                    liabilityTransaction.ReportingPeriodStartDate = liabilityTransaction.TransactionDate;
                    liabilityTransaction.ReportingPeriodEndDate = liabilityTransaction.TransactionDate;
                    break;
                default:
                    throw new Exception("I was unable to determine the due date for this payment.");
            }

            return true;
        }
    }
}
