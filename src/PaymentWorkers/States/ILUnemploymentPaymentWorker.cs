/*
 * Sets the payment schedule for Illinois unemployment (the exact TJ Unemployment/US-IL). The
 * frequency is always quarterly. Only the explanation changes, based on whether Main lists more
 * than one allowed frequency for the TJ. CalculateActualDueDate handles Monthly and Quarterly and
 * treats any other frequency as quarterly, so it always returns true.
 */
using System;

namespace Syvetix.EFP.DeadlineCalculator.PaymentWorkers.States
{
	class ILUnemploymentPaymentWorker : PaymentWorker
	{
		#region PaymentWorker Implementations
		public override bool SupportsTJ(TypeJur tj)
		{
			return tj == new TypeJur("Unemployment", "US-IL");
		}
		public override void DetermineFrequencyForLiability(TaxWithheldTransaction liability)
		{
			liability.Frequency = "Quarterly";
			// When more than one frequency is allowed, the text notes that the state may assign a
			// different one. The jurisdiction's display name comes from Main in both branches.
			if (Main.GetAllowedPaymentFrequenciesFor(liability.TJ.Type, liability.TJ.Jurisdiction).Count > 1)
				liability.ExplanationFrequency = Main.GetJurisdictionRowForJurisdictionID(liability.TJ.Jurisdiction).Name +
					" unemployment payments are due Quarterly unless the state specifically informs you otherwise.";
			else
				liability.ExplanationFrequency = Main.GetJurisdictionRowForJurisdictionID(liability.TJ.Jurisdiction).Name +
					" unemployment payments are due Quarterly.";
		}
		protected override bool CalculateActualDueDate(TaxWithheldTransaction liability)
		{
			switch (liability.Frequency)
			{
				case "Monthly":
					liability.ExplanationDueDate = "Monthly payments must be made by the last day of the following month.";
					// A June transaction is due July 31.
					liability.DueDate = DTGetLastDayOfNextMonth(liability.TransactionDate);
					FillWithMonthlyReportingPeriodDates(liability);
					return true;
				case "Quarterly":
					liability.ExplanationDueDate = "Quarterly payments must be made by the last day of the month following the end of the quarter.";
					// A Q2 transaction (April to June) is due July 31.
					liability.DueDate = DTGetLastDayOfMonthAfterQuarter(liability.TransactionDate);
					FillWithQuarterlyReportingPeriodDates(liability);
					return true;
			}

			// This fallback repeats the quarterly rule for any frequency not matched above,
			// instead of returning false.
			liability.ExplanationDueDate = "Quarterly payments must be made by the last day of the month following the end of the quarter.";
			liability.DueDate = DTGetLastDayOfMonthAfterQuarter(liability.TransactionDate);
			FillWithQuarterlyReportingPeriodDates(liability);
			return true;
		}
		#endregion
	}
}
