/*
 * Sets the payment schedule for withholding in the exact jurisdiction "US-OH-St.BernardCity". The
 * frequency is quarterly when the local plus US-OH state liability at June 30 of the prior year is
 * $2000 or less, and monthly otherwise. Quarterly payers are due the last day of the month after
 * the quarter, and monthly payers on the 15th of the next month.
 */
using System;
using Syvetix.EFP.DeadlineCalculator.PayrollViewer;

namespace Syvetix.EFP.DeadlineCalculator.PaymentWorkers
{
	public class OHStBernardWithholdingPaymentWorker : PaymentWorker
	{
		#region PaymentWorker Implementations
		/// <summary>
		/// Write-only; it stores into the inherited payrollViewer field.
		/// </summary>
		public IPayrollViewer PayrollViewer { set { payrollViewer = value; } }
		public override bool SupportsTJ(TypeJur tj)
		{
			return tj == new TypeJur("Withholding", "US-OH-St.BernardCity");
		}
		public override void DetermineFrequencyForLiability(TaxWithheldTransaction liability)
		{
			// For example, a transaction in 2024 anchors both liability lookups at 2023-06-30.
			DateTime endOfPreviousYear = new DateTime(liability.TransactionDate.Year - 1, 6, 30);
			decimal localLiability = GetLast12MonthLiability(endOfPreviousYear, liability.TJ);
			decimal stateLiability = GetLast12MonthLiability(endOfPreviousYear, new TypeJur("Withholding", "US-OH"));
			decimal combinedLiability = localLiability + stateLiability;
			// The comparison is inclusive, so exactly $2000 is quarterly.
			if (combinedLiability <= 2000m)
			{
				liability.Frequency = "Quarterly";
				liability.ExplanationFrequency = "OH local jurisdictions are quarterly if the sum of the local" +
					" tax liability and the state tax liability over the 12 month period ending on June 30th of the preceding" +
					" calendar year does not exceed $2000.  The combined tax liability for that period was " + combinedLiability.ToString("c") + ".";
			}
			else
			{
				liability.Frequency = "Monthly";
				liability.ExplanationFrequency = "OH local jurisdictions are monthly if the sum of the local" +
					" tax liability and the state tax liability over the 12 month period ending on June 30th of the preceding" +
					" calendar year does not exceed $2000.  The combined tax liability for that period was " + combinedLiability.ToString("c") + ".";
			}
		}
		protected override bool CalculateActualDueDate(TaxWithheldTransaction liability)
		{
			switch (liability.Frequency)
			{
				case "Quarterly":
					// A November transaction falls in Q4, so the due date is January 31 of the
					// next year.
					liability.DueDate = DTGetLastDayOfMonthAfterQuarter(liability.TransactionDate);
					liability.ExplanationDueDate = "OH local jurisdiction quarterly withholding filings are always due the last day of the month following the quarter.";
					FillWithQuarterlyReportingPeriodDates(liability);
					return true;
				case "Monthly":
					// A December 10 transaction is due January 15 of the next year.
					liability.DueDate = DTGetDayOfNextMonth(liability.TransactionDate, 15);
					liability.ExplanationDueDate = "Filings are always due the 15th day of the next month.";
					FillWithMonthlyReportingPeriodDates(liability);
					return true;
			}
			// Unmatched frequencies return false.
			return false;
		}
		#endregion
	}
}
