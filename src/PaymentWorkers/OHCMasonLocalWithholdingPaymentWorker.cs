/*
 * Sets the payment schedule for withholding in the exact jurisdiction "US-OH-MasonCity". The
 * frequency comes from the combined local and US-OH state liability measured at June 30 of the
 * prior year: up to $2000 is quarterly, and anything more is monthly. CalculateActualDueDate then
 * reads that Frequency, fills the reporting period dates, and sets the due date to the 15th of the
 * following month.
 */
using System;
using Syvetix.EFP.DeadlineCalculator.PayrollViewer;

namespace Syvetix.EFP.DeadlineCalculator.PaymentWorkers
{
	public class OHCMasonLocalWithholdingPaymentWorker : PaymentWorker
	{
		#region PaymentWorker Implementations
		/// <summary>
		/// Write-only; it stores the viewer in the inherited payrollViewer field, which the base
		/// liability helpers presumably read.
		/// </summary>
		public IPayrollViewer PayrollViewer { set { payrollViewer = value; } }
		public override bool SupportsTJ(TypeJur tj)
		{
			return tj == new TypeJur("Withholding", "US-OH-MasonCity");
		}
		public override void DetermineFrequencyForLiability(TaxWithheldTransaction liability)
		{
			// The anchor is June 30 of the year before the transaction; for example, a transaction
			// on 2024-03-10 gives 2023-06-30.
			DateTime endOfPreviousYear = new DateTime(liability.TransactionDate.Year - 1, 6, 30);
			decimal localLiability = GetLast12MonthLiability(endOfPreviousYear, liability.TJ);
			decimal stateLiability = GetLast12MonthLiability(endOfPreviousYear, new TypeJur("Withholding", "US-OH"));
			decimal combinedLiability = localLiability + stateLiability;
			// The comparison is inclusive, so a combined total of exactly $2000.00 still counts as
			// quarterly.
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
					liability.ExplanationDueDate = "Quarterly withholding payments are due the last day of the month following the quarter.";
					FillWithQuarterlyReportingPeriodDates(liability);
					// This reads ReportingPeriodEndDate, so it must follow the fill call that sets
					// the period; a quarter ending March 31 gets April 15.
					liability.DueDate = DTGetDayOfNextMonth(liability.ReportingPeriodEndDate, 15);
					return true;
				case "Monthly":
					liability.ExplanationDueDate = "Monthly payments are due the 15th day of the next month.";
					FillWithMonthlyReportingPeriodDates(liability);
					liability.DueDate = DTGetDayOfNextMonth(liability.TransactionDate, 15);
					return true;
			}
			// Any frequency other than Quarterly or Monthly returns false, and no due date is set.
			return false;
		}
		#endregion
	}
}
