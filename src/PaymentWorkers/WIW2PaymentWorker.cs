/*
 * Sets the payment schedule for Wisconsin withholding (the exact TJ Withholding/US-WI). The
 * frequency comes from the total liability for the previous calendar year, split into four bands:
 * annual, quarterly, monthly and semi-monthly. CalculateActualDueDate fills the matching reporting
 * period dates for each frequency and returns true.
 */
using System;
using System.Linq;

namespace Syvetix.EFP.DeadlineCalculator.PaymentWorkers
{
	public class WIW2PaymentWorker : PaymentWorker
	{
		#region Actual Payment Worker
		public override bool SupportsTJ(TypeJur tj)
		{
			return tj == new TypeJur("Withholding", "US-WI");
		}
		public override void DetermineFrequencyForLiability(TaxWithheldTransaction liability)
		{
			// Uses the full calendar year before the transaction's year, not a rolling 12-month
			// window.
			decimal liabilityInLastCalYear = GetLastCalendarYearLiability(liability.TransactionDate, liability.TJ);
			// The bands use strict less-than at each bound: $299.99 is annual, $300 is quarterly,
			// $2400 is monthly, and $20000 is semi-monthly.
			if (liabilityInLastCalYear < 300m)
			{
				liability.Frequency = "Annual";
				liability.ExplanationFrequency = "Employers whose liability was less than $300 during the previous calendar year are Annual payers.  Your liability was " + liabilityInLastCalYear.ToString("c") + ".";
			}
			else if (liabilityInLastCalYear < 2400)
			{
				liability.Frequency = "Quarterly";
				liability.ExplanationFrequency = "Employers whose liability was between $300 and $2,400 during the previous calendar year are Quarterly payers.  Your liability was " + liabilityInLastCalYear.ToString("c") + ".";
			}
			else if (liabilityInLastCalYear < 20000)
			{
				liability.Frequency = "Monthly";
				liability.ExplanationFrequency = "Employers whose liability was between $2,400 and $20,000 during the previous calendar year are Monthly payers.  Your liability was " + liabilityInLastCalYear.ToString("c") + ".";
			}
			else
			{
				liability.Frequency = "Semi-Monthly";
				liability.ExplanationFrequency = "Employers whose liability was $20,000 or more during the previous calendar year are Semi-Monthly payers.  Your liability was " + liabilityInLastCalYear.ToString("c") + ".";
			}

		}
		protected override bool CalculateActualDueDate(TaxWithheldTransaction liabilityTransaction)
		{
			switch (liabilityTransaction.Frequency)
			{
				case "Semi-Monthly":
					// Day 16 or later falls in the second half of the month and is due on the 15th
					// of the next month, so March 20 is due April 15. Days 1 to 15 are due on the
					// last day of the same month, so March 5 is due March 31.
					if (liabilityTransaction.TransactionDate.Day >= 16)
					{
						liabilityTransaction.ExplanationDueDate = "You must file a report and remit the amount withheld from" +
							" the 16th day through the last day of the month on or before the 15th day of the following month.";
						liabilityTransaction.DueDate = DTGetDayOfNextMonth(liabilityTransaction.TransactionDate, 15);
					}
					else
					{
						liabilityTransaction.ExplanationDueDate = "If your payment frequency is semimonthly, you must file a report" +
							" and remit the amount withheld from the 1st to the 15th day of the month on or before the last day of the same month.";
						liabilityTransaction.DueDate = DTGetLastDayOfMonth(liabilityTransaction.TransactionDate);
					}
					FillWithSemiMonthlyReportingPeriodDates(liabilityTransaction);
					break;
				case "Annual":
					liabilityTransaction.ExplanationDueDate = "If your payment frequency is Annual, you must remit the amount " +
						"withheld by the following January 31st.";
					// Annual payers are due January 31 of the year after the transaction; for
					// example, a 2024 transaction is due 2025-01-31.
					liabilityTransaction.DueDate = new DateTime(liabilityTransaction.TransactionDate.Year + 1, 1, 31);
					FillWithAnnualReportingPeriodDates(liabilityTransaction);
					break;
				case "Quarterly":
					liabilityTransaction.ExplanationDueDate = "If your payment frequency is quarterly, you must remit the" +
						" amount withheld on or before the last day of the month following the withholding period.";
					// A Q3 transaction is due October 31.
					liabilityTransaction.DueDate = DTGetLastDayOfMonthAfterQuarter(liabilityTransaction.TransactionDate);
					FillWithQuarterlyReportingPeriodDates(liabilityTransaction);
					break;
				case "Monthly":
					liabilityTransaction.ExplanationDueDate = "If your payment frequency is monthly, you must remit the amount" +
						" withheld on or before the last day of the month following the withholding period.";
					// An August transaction is due September 30.
					liabilityTransaction.DueDate = DTGetLastDayOfNextMonth(liabilityTransaction.TransactionDate);
					FillWithMonthlyReportingPeriodDates(liabilityTransaction);
					break;
			}
			// Returns true whichever case ran, including when no case matched and no due-date
			// fields were set here.
			return true;
		}
		#endregion
	}
}
