/*
 * Sets a Weekly, Monthly or Quarterly schedule for Withholding/US-NJ liabilities. The tests run in
 * order: last calendar year's total first, then the current month's liability, then whether the
 * month ends a quarter. CalculateActualDueDate dates each schedule. Weekly uses a
 * Sunday-to-Saturday reporting week, clipped at quarter boundaries, and that branch returns false
 * while the others return true.
 */
using System;

using Syvetix.EFP;

namespace Syvetix.EFP.DeadlineCalculator.PaymentWorkers
{
    public class NJW2PaymentWorker : PaymentWorker
    {
        public override bool SupportsTJ(TypeJur tj)
        {
            return (tj == new TypeJur("Withholding", "US-NJ"));
        }

        public override void DetermineFrequencyForLiability(TaxWithheldTransaction liability)
        {
            decimal lastCalYearLiability = GetLastCalendarYearLiability(liability.TransactionDate, liability.TJ);
            // $10,000 or more last calendar year puts every liability this year on the Weekly
            // schedule.
            if (lastCalYearLiability >= 10000)
            {
                liability.ExplanationFrequency = "You withheld " + lastCalYearLiability.ToString("c") + " of tax liability last year.  Employers required to withhold $10,000 or more during the last calendar year is a Weekly payer.";
                liability.Frequency = "Weekly";
                return;
            }

            // Only the current month's liability is used here, and exactly 500 is not enough, so
            // it stays Quarterly.
            decimal currentMonth = GetMonthLiability(liability.TransactionDate, liability.TJ);
            if (currentMonth > 500 && liability.TransactionDate.Month % 3 > 0)
            {
                liability.ExplanationFrequency = "You have withheld " + currentMonth + " in this month.  Since that is over $500 and it is one of the first two months of the quarter, you must remit the payment Monthly.";
                liability.Frequency = "Monthly";
                return;
            }
            
            // Once the Weekly test has failed, quarter-end months (3, 6, 9, 12) always go
            // Quarterly, whatever the amount.
            if (liability.TransactionDate.Month % 3 == 0)
            {
                liability.ExplanationFrequency = "All taxes withheld in the 3rd month of a quarter are remitted Quarterly.";
                liability.Frequency = "Quarterly";
                return;
            }

            liability.ExplanationFrequency = "You have withheld less than $500 during this month and therefore should remit the payment Quarterly.";
            liability.Frequency = "Quarterly";
        }

        protected override bool CalculateActualDueDate(TaxWithheldTransaction liabilityTransaction)
        {

            switch (liabilityTransaction.Frequency)
            {
                case "Quarterly":
                    liabilityTransaction.ExplanationDueDate = "Quarterly payments are due 30 days following the end of the quarter.";
                    // This adds 30 calendar days to the quarter end, so the day of the month
                    // varies: March 31 gives April 30, and June 30 gives July 30.
                    liabilityTransaction.DueDate = DTGetLastDayOfQuarter(liabilityTransaction.TransactionDate).AddDays(30);
                    FillWithQuarterlyReportingPeriodDates(liabilityTransaction);
                    return true;
                case "Monthly":
                    liabilityTransaction.ExplanationDueDate = "Monthly payments are due 15 days following the end of the month.";
                    liabilityTransaction.DueDate = DTGetDayOfNextMonth(liabilityTransaction.TransactionDate, 15);
                    FillWithMonthlyReportingPeriodDates(liabilityTransaction);
                    return true;
                case "Weekly":
                    liabilityTransaction.ExplanationDueDate = "Weekly payers must remit on of before Wednesday of the following week after a payroll.";
                    // The due date is the following Wednesday, and the reporting period is the
                    // Sunday-to-Saturday week around the transaction.
                    liabilityTransaction.DueDate = DTGetNextDayOfWeek(liabilityTransaction.TransactionDate, DayOfWeek.Wednesday, false);
                    liabilityTransaction.ReportingPeriodStartDate = DTGetPreviousDayOfWeek(liabilityTransaction.TransactionDate, DayOfWeek.Sunday, true);
                    liabilityTransaction.ReportingPeriodEndDate = DTGetNextDayOfWeek(liabilityTransaction.TransactionDate, DayOfWeek.Saturday, true);
                    // When that week crosses a quarter boundary, the period is cut to the part in
                    // the transaction's month. Take a week from Sunday March 29 to Saturday April
                    // 4: a transaction on March 31 ends the period on March 31, and one on April 2
                    // starts it on April 1. A week that crosses months within one quarter is left
                    // spanning both months.
                    if (DTGetQuarter(liabilityTransaction.ReportingPeriodStartDate) != DTGetQuarter(liabilityTransaction.ReportingPeriodEndDate))
                    {
                        if (liabilityTransaction.TransactionDate.Month == liabilityTransaction.ReportingPeriodStartDate.Month)
                        {
                            liabilityTransaction.ReportingPeriodEndDate = DTGetLastDayOfMonth(liabilityTransaction.ReportingPeriodStartDate);
                        }
                        else if (liabilityTransaction.TransactionDate.Month == liabilityTransaction.ReportingPeriodEndDate.Month)
                        {
                            liabilityTransaction.ReportingPeriodStartDate = DTGetFirstDayOfMonth(liabilityTransaction.ReportingPeriodEndDate);
                        }
                    }
                    // Unlike the Quarterly and Monthly cases, this case returns false.
                    return false;
                default:
                    throw (new Exception("I was unable to determine the due date for this payment."));

            }
        }
    }
}
