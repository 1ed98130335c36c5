/*
 * Handles Pennsylvania local withholding for every "US-PA-" jurisdiction that has payment
 * information from Main, except Philadelphia. Every liability is quarterly and is due on the last
 * day of the month after its quarter.
 */
using System;
using Syvetix.EFP.DeadlineCalculator.PayrollViewer;

namespace Syvetix.EFP.DeadlineCalculator.PaymentWorkers
{
	public class PALocalWithholdingPaymentWorker : PaymentWorker
	{
		#region PaymentWorker Implementations
		public override bool SupportsTJ(TypeJur tj)
		{
			if (tj.Type != "Withholding")
				return false;
			if (!tj.Jurisdiction.StartsWith("US-PA-"))
				return false;
			// Philadelphia is excluded here and is claimed by its own worker, so the two never
			// overlap.
			if (tj.Jurisdiction == "US-PA-Philadelphia")
				return false;
			if (Main.GetAtlasPaymentInformationFor(tj) == null)
				return false;
			return true;
		}
		public override void DetermineFrequencyForLiability(TaxWithheldTransaction liability)
		{
			liability.Frequency = "Quarterly";
			liability.ExplanationFrequency = "PA local jurisdictions always report pay quarterly.";
		}
		/// <summary>
		/// A transaction on September 5 is due October 31.
		/// </summary>
		protected override bool CalculateActualDueDate(TaxWithheldTransaction liability)
		{
			liability.DueDate = DTGetLastDayOfMonthAfterQuarter(liability.TransactionDate);
			liability.ExplanationDueDate = "PA local jurisdiction quarterly withholding filings are always due the last day of the month following the quarter.";
			FillWithQuarterlyReportingPeriodDates(liability);
			return true;
		}
		#endregion
	}
}
