/*
 * Sets the payment schedule for withholding in the exact jurisdiction "US-WV-HuntingtonCity". The
 * frequency test adds this city's liability to the US-WV state liability at June 30 of the prior
 * year: $2000 or less is quarterly, and more is monthly. The due date is always 30 calendar days
 * after the end of the quarter or month.
 */
using System;
using Syvetix.EFP.DeadlineCalculator.PayrollViewer;

namespace Syvetix.EFP.DeadlineCalculator.PaymentWorkers
{
	public class WVHuntingingtonLocalWithholdingPaymentWorker : PaymentWorker
	{
		#region PaymentWorker Implementations
		/// <summary>
		/// Write-only; it stores into the inherited payrollViewer field.
		/// </summary>
		public IPayrollViewer PayrollViewer { set { payrollViewer = value; } }
		public override bool SupportsTJ(TypeJur tj)
		{
			return tj == new TypeJur("Withholding", "US-WV-HuntingtonCity");
		}
		public override void DetermineFrequencyForLiability(TaxWithheldTransaction liability)
		{
			// A transaction in 2024 anchors both liability lookups at 2023-06-30.
			DateTime endOfPreviousYear = new DateTime(liability.TransactionDate.Year - 1, 6, 30);
			decimal localLiability = GetLast12MonthLiability(endOfPreviousYear, liability.TJ);
			// The state side is US-WV, not US-OH as in the Ohio workers.
			decimal stateLiability = GetLast12MonthLiability(endOfPreviousYear, new TypeJur("Withholding", "US-WV"));
			decimal combinedLiability = localLiability + stateLiability;
			// Inclusive threshold: exactly $2000 combined is quarterly.
			if (combinedLiability <= 2000m)
			{
				liability.Frequency = "Quarterly";
				liability.ExplanationFrequency = "WV local jurisdictions are quarterly if the sum of the local" +
					" tax liability and the state tax liability over the 12 month period ending on June 30th of the preceding" +
					" calendar year does not exceed $2000.  The combined tax liability for that period was " + combinedLiability.ToString("c") + ".";
			}
			else
			{
				liability.Frequency = "Monthly";
				liability.ExplanationFrequency = "WV local jurisdictions are monthly if the sum of the local" +
					" tax liability and the state tax liability over the 12 month period ending on June 30th of the preceding" +
					" calendar year does not exceed $2000.  The combined tax liability for that period was " + combinedLiability.ToString("c") + ".";
			}
		}
		protected override bool CalculateActualDueDate(TaxWithheldTransaction liability)
		{
			switch (liability.Frequency)
			{
				case "Quarterly":
					// Adds 30 calendar days to the quarter's last day, so Q1 ends March 31 and is
					// due April 30.
					liability.DueDate = DTGetLastDayOfQuarter(liability.TransactionDate).AddDays(30);
					liability.ExplanationDueDate = "Huntington City Payments are always due the 30 days after the end of the filing period.";
					FillWithQuarterlyReportingPeriodDates(liability);
					return true;
				case "Monthly":
					// Adds 30 calendar days to the month's last day, so January 31 is due March 1
					// in a leap year and March 2 otherwise.
					liability.DueDate = DTGetLastDayOfMonth(liability.TransactionDate).AddDays(30);
					liability.ExplanationDueDate = "Huntington City Payments are always due the 30 days after the end of the filing period.";
					FillWithMonthlyReportingPeriodDates(liability);
					return true;
			}
			// Other frequencies return false.
			return false;
		}
		#endregion
	}
}
