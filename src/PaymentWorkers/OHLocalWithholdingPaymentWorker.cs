/*
 * Covers the general case for Ohio local withholding. It accepts any "US-OH-" withholding
 * jurisdiction that has payment information from Main, except the cities named in
 * nonStandardOHLocals. The frequency comes from the local plus US-OH state liability measured at
 * June 30 of the prior year. Quarterly and monthly payers are then due on the last day of the
 * month after the quarter or month.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Syvetix.EFP.DeadlineCalculator.PayrollViewer;

namespace Syvetix.EFP.DeadlineCalculator.PaymentWorkers
{
	public class OHLocalWithholdingPaymentWorker : PaymentWorker
	{
		/// <summary>
		/// These are excluded jurisdictions. Several of them, such as Mason, Franklin, Madeira,
		/// Marysville and St. Bernard, are matched exactly by their own workers, so leaving them
		/// out here stops two workers from claiming the same jurisdiction. Matching is exact and
		/// case-sensitive.
		/// </summary>
		List<string> nonStandardOHLocals = new List<string> { "US-OH-BlueAshCity", "US-OH-CincinnatiCity",
			"US-OH-MarysvilleCity", "US-OH-St.BernardCity", "US-OH-MasonCity", "US-OH-ColumbusCollection", "US-OH-ClydeCity",
			"US-OH-FranklinCity", "US-OH-GermantownCity", "US-OH-MadeiraCity", "US-OH-MiamisburgCity", "US-OH-MiddletownCity",
			"US-OH-MonroeCity", "US-OH-MoraineCity", "US-OH-SpringboroCity", "US-OH-XeniaCity" };


		#region PaymentWorker Implementations
		public IPayrollViewer PayrollViewer { set { payrollViewer = value; } }
		/// <summary>
		/// The cheap string checks run before the list lookup and the Main lookup, and the first
		/// failing check returns false.
		/// </summary>
		public override bool SupportsTJ(TypeJur tj)
		{
			if (tj.Type != "Withholding")
				return false;
			if (!tj.Jurisdiction.StartsWith("US-OH-"))
				return false;
			if (nonStandardOHLocals.Contains(tj.Jurisdiction))
				return false;
			if (Main.GetAtlasPaymentInformationFor(tj) == null)
				return false;
			return true;
		}
		public override void DetermineFrequencyForLiability(TaxWithheldTransaction liability)
		{
			// For a transaction in 2024, both liabilities are read for the 12 months tied to
			// 2023-06-30.
			DateTime endOfPreviousYear = new DateTime(liability.TransactionDate.Year - 1, 6, 30);
			decimal localLiability = GetLast12MonthLiability(endOfPreviousYear, liability.TJ);
			decimal stateLiability = GetLast12MonthLiability(endOfPreviousYear, new TypeJur("Withholding", "US-OH"));
			decimal combinedLiability = localLiability + stateLiability;
			// An inclusive threshold: $1500 local plus $500 state totals exactly $2000 and is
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
					// Uses the transaction date's quarter; a February transaction is due April 30.
					liability.DueDate = DTGetLastDayOfMonthAfterQuarter(liability.TransactionDate);
					liability.ExplanationDueDate = "OH local jurisdiction quarterly withholding filings are always due the last day of the month following the quarter.";
					FillWithQuarterlyReportingPeriodDates(liability);
					return true;
				case "Monthly":
					// A January transaction is due on the last day of February, which accounts for
					// leap years through the helper.
					liability.DueDate = DTGetLastDayOfNextMonth(liability.TransactionDate);
					liability.ExplanationDueDate = "OH local jurisdiction monthly withholding filings are always due the last day of the next month.";
					FillWithMonthlyReportingPeriodDates(liability);
					return true;
			}
			// Any other frequency returns false and leaves the due date unset.
			return false;
		}
		#endregion
	}
}
