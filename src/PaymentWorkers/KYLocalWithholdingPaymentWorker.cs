/*
 * Decides the payment schedule for Kentucky local withholding. Any Withholding jurisdiction whose
 * ID starts with "US-KY-" and has payment information from Main is accepted. Every liability is
 * made quarterly and is due the last day of the month after its quarter, with quarterly reporting
 * period dates filled in.
 */
using System;

namespace Syvetix.EFP.DeadlineCalculator.PaymentWorkers
{
	public class KYLocalWithholdingPaymentWorker : PaymentWorker
	{
		#region PaymentWorker Implementations
		public override bool SupportsTJ(TypeJur tj)
		{
			if (tj.Type != "Withholding")
				return false;
			if (!tj.Jurisdiction.StartsWith("US-KY-"))
				return false;
			// This lookup runs only after both string checks pass, so jurisdictions outside
			// Kentucky never reach Main.
			if (Main.GetAtlasPaymentInformationFor(tj) == null)
				return false;
			return true;
		}
		public override void DetermineFrequencyForLiability(TaxWithheldTransaction liability)
		{
			liability.Frequency = "Quarterly";
			liability.ExplanationFrequency = "KY local jurisdictions always pay quarterly.";
		}
		protected override bool CalculateActualDueDate(TaxWithheldTransaction liability)
		{
			liability.DueDate = DTGetLastDayOfMonthAfterQuarter(liability.TransactionDate);
			liability.ExplanationDueDate = "KY local jurisdiction quarterly withholding payments are always due the last day of the month following the quarter.";
			FillWithQuarterlyReportingPeriodDates(liability);
			return true;
		}
		#endregion
	}
}
