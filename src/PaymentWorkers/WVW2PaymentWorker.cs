/*
 * Sets the payment schedule for West Virginia withholding (the exact TJ Withholding/US-WV). It
 * reads both the average quarterly and the average monthly liability relative to the transaction
 * date, and it projects a yearly total from the monthly average. Small, nonzero withholders pay
 * annually and everyone else pays monthly. Unmatched frequencies throw in CalculateActualDueDate.
 */
using System;

namespace Syvetix.EFP.DeadlineCalculator.PaymentWorkers
{
	public class WVW2PaymentWorker : PaymentWorker
	{
		#region Actual Payment Worker
		public override bool SupportsTJ(TypeJur tj)
		{
			return tj == new TypeJur("Withholding", "US-WV");
		}
		public override void DetermineFrequencyForLiability(TaxWithheldTransaction liability)
		{
			string qrtExpl;
			string monExpl;
			decimal averageQtrWithheld = GetAverageQtrLiabilityOver12Months(liability.TransactionDate, liability.TJ, out qrtExpl);
			decimal averageMnthWithheld = GetAverageMnthlyLiabilityOver12Months(liability.TransactionDate, liability.TJ, out monExpl);
			// The yearly figure is a projection: an average of $40 a month gives $480.
			decimal yearlyWithholding = averageMnthWithheld * 12;
			// Annual requires all three conditions. A quarterly average of $120 with a $480
			// projection qualifies. A zero projection fails the last test, so no history means
			// monthly.
			if (averageQtrWithheld < 150m && yearlyWithholding < 600m && yearlyWithholding > 0m)
			{
				liability.ExplanationFrequency = "You have been withholding an average of " + averageQtrWithheld.ToString("c") +
					" of WV tax per quarter and, based on your monthly withholding will probably withhold " + yearlyWithholding.ToString("c") +
					" during a typical year.  Employers that withhold less than $150 per quarter and who may reasonably be expected to" +
					" withhold less than $600 per year may remit Annually.";
				liability.Frequency = "Annual";
			}
			else
			{
				// The monthly explanation opens with the quarterly helper's sentence, not the
				// monthly one.
				liability.ExplanationFrequency = qrtExpl + "  You do not qualify for any exceptions and are required to remit withholding tax to West Virginia on a monthly basis.";
				liability.Frequency = "Monthly";
			}
		}
		protected override bool CalculateActualDueDate(TaxWithheldTransaction liabilityTransaction)
		{
			switch (liabilityTransaction.Frequency)
			{
				case "Monthly":
					liabilityTransaction.ExplanationDueDate = "Monthly Payers must remit payments on or before the 15th of the following month.";
					// A February transaction is due March 15.
					liabilityTransaction.DueDate = DTGetDayOfNextMonth(liabilityTransaction.TransactionDate, 15);
					FillWithMonthlyReportingPeriodDates(liabilityTransaction);
					return true;
				case "Annual":
					liabilityTransaction.ExplanationDueDate = "Annual payers must remit payments by January 31st of the following calendar year.";
					// Annual payers are due January 31 of the year after the transaction.
					liabilityTransaction.DueDate = new DateTime(liabilityTransaction.TransactionDate.Year + 1, 1, 31);
					FillWithAnnualReportingPeriodDates(liabilityTransaction);
					return true;
			}
			// Frequencies other than Monthly and Annual throw, so a Frequency set outside
			// DetermineFrequencyForLiability must be one of these two.
			throw new Exception("I was unable to determine the due date for this payment.");
		}
		#endregion
	}
}
