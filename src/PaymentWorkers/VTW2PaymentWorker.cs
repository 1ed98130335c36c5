/*
 * Sets the payment schedule for Vermont withholding (the exact TJ Withholding/US-VT). The
 * frequency comes from the average quarterly liability over 12 months, taken relative to the
 * transaction date, and the helper's finding sentence opens the explanation. Semi-weekly payers
 * are handed to FillWithFedDueDate. Monthly and quarterly payers are due on the 25th, with a
 * January exception, and any other frequency throws.
 */
using System;

namespace Syvetix.EFP.DeadlineCalculator.PaymentWorkers
{
	public class VTW2PaymentWorker : PaymentWorker
	{

		#region Actual Pay Worker

		public override bool SupportsTJ(TypeJur tj)
		{
			return tj == new TypeJur("Withholding", "US-VT");
		}

		public override void DetermineFrequencyForLiability(TaxWithheldTransaction liability)
		{
			string findingSentence;
			decimal average = GetAverageQtrLiabilityOver12Months(liability.TransactionDate, liability.TJ, out findingSentence);

			// The bands are: $9000 and above is semi-weekly, $2500 up to $8999.99 is monthly, and
			// below $2500 is quarterly. Both comparisons are inclusive at the lower bound.
			if (average >= 9000)
			{
				liability.ExplanationFrequency = findingSentence +
					"  If you withhold $9,000 or more quarterly, you must remit on a Semi-Weekly basis.";
				liability.Frequency = "Semi-Weekly";
			}
			else if (average >= 2500)
			{
				liability.ExplanationFrequency = findingSentence +
					"  If you withhold more than $2,500 quarterly, you must remit on a Monthly basis.";
				liability.Frequency = "Monthly";
			}
			else
			{
				liability.ExplanationFrequency = findingSentence +
					"  If you withhold under $2,500 quarterly, you will remit Quarterly.";
				liability.Frequency = "Quarterly";
			}
		}

		protected override bool CalculateActualDueDate(TaxWithheldTransaction liabilityTransaction)
		{
			switch (liabilityTransaction.Frequency)
			{
				case "Semi-Weekly":
					// The due date and its explanation come entirely from the shared
					// federal-schedule helper; its boolean result is returned as is.
					return FillWithFedDueDate(liabilityTransaction, true);
				case "Monthly":
					liabilityTransaction.ExplanationDueDate = "Monthly payments are due the 25th of the following month, except in January. " +
						"Tax liability in January must be paid by February 23rd.";
					// January liabilities are due February 23 of the same year. Every other month
					// uses the 25th of the next month, so March 8 is due April 25, and December is
					// due January 25 of the next year.
					if (liabilityTransaction.TransactionDate.Month == 1)
						liabilityTransaction.DueDate = new DateTime(liabilityTransaction.TransactionDate.Year, 2, 23);
					else
						liabilityTransaction.DueDate = DTGetDayOfNextMonth(liabilityTransaction.TransactionDate, 25);
					FillWithMonthlyReportingPeriodDates(liabilityTransaction);
					return true;
				case "Quarterly":
					liabilityTransaction.ExplanationDueDate = "Quarterly payments are due the 25th of the month following the quarter end.";
					// This takes the first day of the next quarter and moves to the 25th of that
					// month. A Q3 transaction is due October 25, and a Q4 transaction is due
					// January 25 of the next year.
					liabilityTransaction.DueDate = DTGetDayOfMonth(DTGetFirstDayOfNextQuarter(liabilityTransaction.TransactionDate), 25);
					FillWithQuarterlyReportingPeriodDates(liabilityTransaction);
					return true;
			}
			// Any frequency outside the three handled here throws instead of returning false.
			throw new Exception("I was unable to determine the due date for this payment.");
		}

		#endregion
	}
}
