/*
 * Sets Ohio withholding schedules: DetermineFrequencyForLiability picks Quarterly, Monthly or
 * Partial-Weekly from the amount withheld in the federal lookback period, and
 * CalculateActualDueDate turns that Frequency into a due date, reporting period and explanation. A
 * balance over 100,000 overrides the schedule with a next-banking-day deadline. Partial-Weekly
 * dates are borrowed from the shared federal routine by briefly relabelling the transaction as
 * Semi-Weekly.
 */
using System;

namespace Syvetix.EFP.DeadlineCalculator.PaymentWorkers
{
    public class OHW2PaymentWorker : PaymentWorker
    {
        public override bool SupportsTJ(TypeJur tj)
        {
            return (tj == new TypeJur("Withholding", "US-OH"));
        }
        
        public override void DetermineFrequencyForLiability(TaxWithheldTransaction liability)
        {
            // The lookback amount is fetched once and reused in the explanation and in every
            // threshold test.
            decimal lookbackPeriodPayment = GetMyLiabilityAcrossFederalLookBackPeriod(liability.TransactionDate, liability.TJ);

            liability.ExplanationFrequency = "During the 12-month period ending June 30th of the preceding calendar year, " +
                "you withheld " + lookbackPeriodPayment.ToString("c") + " of OH taxes.";

            // Upper bounds are exclusive: 2,000.00 is Monthly and 84,000.00 is Partial-Weekly.
            if (lookbackPeriodPayment < 2000)
            {
                // Each branch appends its rule to the opening sentence with the lookback amount.
                liability.ExplanationFrequency += "  If during the lookback period, less than $2,000 was withheld, you are a Quarterly payer.";
                liability.Frequency = "Quarterly";
            }
            else if (lookbackPeriodPayment < 84000)
            {
                liability.ExplanationFrequency += "  If during the lookback period, the withholding was greater than $2,000 but less than $84,000, you are a Monthly payer.";
                liability.Frequency = "Monthly";
            }
            else
            {
                liability.ExplanationFrequency += "An employer whose actual or required payments (excluding school district income tax) during "+
                    "the lookback period exceeded $84,000 is a Partial Weekly payer.";
                liability.Frequency = "Partial-Weekly";
            }
        }

        protected override bool CalculateActualDueDate(TaxWithheldTransaction liabilityTransaction)
        {
            // Runs before the switch, so it applies to every frequency and returns before any
            // reporting period dates are set; exactly 100,000.00 takes the regular schedule.
            if (liabilityTransaction.Balance > 100000)
            {
                // Next day
                liabilityTransaction.DueDate = DTAddBankingDays(liabilityTransaction.TransactionDate, 1, liabilityTransaction.TJ);
                liabilityTransaction.ExplanationDueDate = "Even though your normal payment schedule is '"+liabilityTransaction.Frequency+
                    "', you have accumulated an OH withholding tax balance of "+liabilityTransaction.Balance.ToString("c")+".  Since that amount over $100,000 you must remit the balance next-day.";
                return true;
            }

            switch (liabilityTransaction.Frequency)
            {
                case "Quarterly":
                    liabilityTransaction.ExplanationDueDate = 
                    "Quarterly payments are due by the last day of the month following the end of the calendar quarter.";

                    // E.g. a transaction on 5 May, in the second quarter, is due 31 July.
                    liabilityTransaction.DueDate = DTGetLastDayOfMonthAfterQuarter(liabilityTransaction.TransactionDate);
                    FillWithQuarterlyReportingPeriodDates(liabilityTransaction);
                    return true;

                case "Monthly":
                    liabilityTransaction.ExplanationDueDate = 
                    "Monthly Payments are due 15 days following the end of the month.";


                    // The 15th of the next month, e.g. 31 January gives 15 February.
                    liabilityTransaction.DueDate = DTGetDayOfNextMonth(liabilityTransaction.TransactionDate, 15);
                    FillWithMonthlyReportingPeriodDates(liabilityTransaction);
                    return true;

                // Semi-Weekly is not produced by DetermineFrequencyForLiability here but is
                // accepted, and for it the save and restore below leave the value unchanged.
                case "Semi-Weekly":
                case "Partial-Weekly":

                    // If you had to remit semi-weekly and your monthly payments exceeds $84,000 through the course of the month you
                    // may need to start remitting partial-weekly for the remainder of the year. In all other respects partial weekly
                    // remitters conduct business the same as weekly remitters. Partial weekly remitters are allowed a grace day.

                    string saveFreq = liabilityTransaction.Frequency;

                    // for the purposes of calculating the due date, pretend it is semi-weekly.
                    liabilityTransaction.Frequency = "Semi-Weekly";
                    FillWithFedDueDate(liabilityTransaction, true);
                    // Restores the original label so a Partial-Weekly transaction keeps reporting
                    // Partial-Weekly after its dates are filled.
                    liabilityTransaction.Frequency = saveFreq;
                    return true;
            }
            // Reached for any Frequency string not handled above.
            throw new Exception("I was unable to determine the due date for this payment.");
        }
    }
}
