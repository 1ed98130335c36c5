/*
 * Sets the payment schedule for withholding in the exact jurisdiction "US-OH-FranklinCity". Unlike
 * the other Ohio workers, it looks only at this jurisdiction's own average monthly liability,
 * taken relative to the transaction date: up to $1200 is quarterly, and above that is monthly.
 * Both frequencies are due on the 15th of the month after the reporting period ends.
 */
using System;
using Syvetix.EFP.DeadlineCalculator.PayrollViewer;

namespace Syvetix.EFP.DeadlineCalculator.PaymentWorkers
{
	public class OHFranklinLocalWithholdingPaymentWorker : PaymentWorker
	{
		#region PaymentWorker Implementations
		public IPayrollViewer PayrollViewer { set { payrollViewer = value; } }
		public override bool SupportsTJ(TypeJur tj)
		{
			return tj == new TypeJur("Withholding", "US-OH-FranklinCity");
		}
		public override void DetermineFrequencyForLiability(TaxWithheldTransaction liability)
		{
			DateTime endOfPreviousYear = new DateTime(liability.TransactionDate.Year - 1, 6, 30);
			string surroundingTextAverageMonthlyLiabilityOverLast12Months;
			// The average is measured from the transaction date itself, not from the June 30 date
			// built on the line above.
			decimal averageMonthlyLiabilityOverLast12Months = GetAverageMnthlyLiabilityOver12Months(liability.TransactionDate,
				liability.TJ, out surroundingTextAverageMonthlyLiabilityOverLast12Months);
			// The comparison is inclusive, so an average of exactly $1200.00 is quarterly;
			// $1200.01 is monthly.
			if (averageMonthlyLiabilityOverLast12Months <= 1200m)
			{
				liability.Frequency = "Quarterly";
				liability.ExplanationFrequency = "Franklin withholding payments are due quarterly if the local tax liability " +
					"over the last 12 months does not exceed $1200.  The tax liability for that period was " +
					averageMonthlyLiabilityOverLast12Months.ToString("c") + ".";
			}
			else
			{
				liability.Frequency = "Monthly";
				liability.ExplanationFrequency = "Franklin withholding payments are due monthly if the local tax liability " +
					"over the last 12 months exceeds $1200.  The tax liability for that period was " +
					averageMonthlyLiabilityOverLast12Months.ToString("c") + ".";
			}
		}
		protected override bool CalculateActualDueDate(TaxWithheldTransaction liability)
		{
			switch (liability.Frequency)
			{
				case "Quarterly":
					liability.ExplanationDueDate = "Franklin quarterly payments are due the 15th day of the month following the period.";
					FillWithQuarterlyReportingPeriodDates(liability);
					// The period dates must be filled first because this reads
					// ReportingPeriodEndDate; a quarter ending June 30 gets July 15.
					liability.DueDate = DTGetDayOfNextMonth(liability.ReportingPeriodEndDate, 15);
					return true;
				case "Monthly":
					liability.ExplanationDueDate = "Franklin monthly payments are due the 15th day of the month following the period.";
					FillWithMonthlyReportingPeriodDates(liability);
					// The monthly period end is used here too; a period ending January 31 gets
					// February 15.
					liability.DueDate = DTGetDayOfNextMonth(liability.ReportingPeriodEndDate, 15);
					return true;
			}
			// Unrecognized frequencies return false without setting a due date.
			return false;
		}
		#endregion
	}
}
