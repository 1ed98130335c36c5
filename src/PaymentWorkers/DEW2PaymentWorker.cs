/*
 * Sets Delaware withholding schedules in two steps: DetermineFrequencyForLiability classifies the
 * company as Monthly, Quarterly or Eighth-Monthly and explains why, then CalculateActualDueDate
 * reads that Frequency string to set the due date, reporting period and due-date explanation. The
 * two methods share those exact strings, so a label renamed in only one place sends the switch to
 * its exception.
 */
using System;
using Syvetix.EFP.Common;

namespace Syvetix.EFP.DeadlineCalculator.PaymentWorkers
{
    public class DEW2PaymentWorker : PaymentWorker
    {
        public override bool SupportsTJ(TypeJur tj)
        {
            return (tj == new TypeJur("Withholding", "US-DE"));
        }
        
        public override void DetermineFrequencyForLiability(TaxWithheldTransaction liability)
        {
            GetMyLiabilityAcrossFederalLookBackPeriod(liability.TransactionDate, liability.TJ);

            liability.ExplanationFrequency = "Withholding payment methods are determined using a 'lookback period'. "+
                "This lookback period is from July 1 to June 30 in the year immediately preceding the calendar year of your liability."+
                "<br><br>";

            DateTime dtFirstAccrualDate = this.payrollViewer.GetFirstDateCompanyAccruedLiability(liability.TJ);
            // July 1 two years before the transaction's year is where the lookback period begins;
            // e.g. a transaction on 10 March 2015 gives 1 July 2013, the start of the July 2013 to
            // June 2014 lookback.
            DateTime dtFirstApplicableLookupDate = new DateTime(liability.TransactionDate.AddYears(-2).Year, 7, 1);

            // A company whose first accrual falls after that date has no full lookback period
            // behind it, so it is placed on Monthly before any amount is looked up.
            if( dtFirstAccrualDate > dtFirstApplicableLookupDate)
            {
                liability.ExplanationFrequency += "Since your company has not been remitting taxes "+
                    "through the last lookback period, you will be considered Monthly until next year.";
                liability.Frequency = "Monthly";
                return;
            }

            decimal liabilityDuringLookbackPeriod = GetMyLiabilityAcrossFederalLookBackPeriod(liability.TransactionDate, liability.TJ);
            liability.ExplanationFrequency += "Your company withheld " + liabilityDuringLookbackPeriod.ToString("c") + " during this period.  ";

            // Thresholds are tested from the top down, so each later test only sees smaller
            // amounts: 20,000.00 fails here and is Monthly, and 3,600.00 fails both tests and is
            // Quarterly.
            if (liabilityDuringLookbackPeriod >= 20000.01M)
            {
                liability.ExplanationFrequency += "Companies that withhold $20,000.01 and greater during the lookback period "+
                    "must remit '8th Monthly'";
                liability.Frequency = "Eighth-Monthly";
                return;
            }

            if (liabilityDuringLookbackPeriod >= 3600.01M )
            {
                liability.ExplanationFrequency += "Companies that withhold $3,600.01 to $20,000 during the lookback period "+
                    "must remit Monthly.";
                liability.Frequency = "Monthly";
                return;
            }

            liability.ExplanationFrequency += "Companies that withhold $3,600 or less during the lookback period must remit Quarterly.";
            liability.Frequency = "Quarterly";
            return;
        }

        protected override bool CalculateActualDueDate(TaxWithheldTransaction liabilityTransaction)
        {
            switch (liabilityTransaction.Frequency)
            {
                case "Monthly":
                    liabilityTransaction.ExplanationDueDate = "Monthly Payers must remit their taxes on or before the 15th of the month " +
                        "following the calendar month the taxes were withheld.";
                    // AddMonths stays inside the next month even from a late day, e.g. 31 January
                    // becomes 28 or 29 February, and the 15th of that month is the deadline.
                    liabilityTransaction.DueDate = DTGetDayOfMonth(liabilityTransaction.TransactionDate.AddMonths(1),  15);

                    FillWithMonthlyReportingPeriodDates(liabilityTransaction);
                    return true;

                case "Quarterly":
                    liabilityTransaction.ExplanationDueDate = "Quarterly Payers must remit their taxes on or before the last day of the " +
                        "month following the end of the calendar quarter that the taxes were withheld.";
                    liabilityTransaction.DueDate = DTGetLastDayOfMonthAfterQuarter(liabilityTransaction.TransactionDate);
                    FillWithQuarterlyReportingPeriodDates(liabilityTransaction);
                    return true;

                case "Eighth-Monthly":
                    // Each start day is one past an end day on the next line, so the eight periods
                    // tile the month; a transaction on the 9th falls in the 8th to 11th period.
                    liabilityTransaction.ReportingPeriodStartDate = DTGetPreviousDayInDays(liabilityTransaction.TransactionDate, new int[] { 1, 4, 8, 12, 16, 20, 23, 26 }, true);
                    // The last end day comes from the transaction's own month, e.g. 28 for
                    // February 2015, so the final period closes on that month's last day.
                    liabilityTransaction.ReportingPeriodEndDate = DTGetNextDayInDays(liabilityTransaction.TransactionDate, new int[] { 3, 7, 11, 15, 19, 22, 25, DateTime.DaysInMonth(liabilityTransaction.TransactionDate.Year, liabilityTransaction.TransactionDate.Month) }, true);
                    // Counted from the period end, so it must be set after the end date; the
                    // explanation below embeds both dates and has to follow this line.
                    liabilityTransaction.DueDate = DTAddBankingDays(liabilityTransaction.ReportingPeriodEndDate, 3, liabilityTransaction.TJ);
                    liabilityTransaction.ExplanationDueDate = "'8th-Monthly' Payers must remit their taxes within 3 business days of the payment period that follows the date the taxes were witheld.  "+
                        "There are 8 payment periods: the 3rd, 7th, 11th, 15th, 19th, 22nd, 25th, and the last day of the month.  "+
                        "The payment period for this transaction ended on "+liabilityTransaction.ReportingPeriodEndDate.ToShortDateString()+".  "+
                        "Three banking days after that date is "+liabilityTransaction.DueDate.ToShortDateString()+".";
                    return true;
            }
            // Reached for a Frequency string that none of the cases match.
            throw new Exception("Could not calculate due date");
        }
    }
}
