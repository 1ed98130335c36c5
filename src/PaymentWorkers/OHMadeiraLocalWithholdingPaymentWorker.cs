/*
 * Sets the payment schedule for withholding in the exact jurisdiction "US-OH-MadeiraCity". Every
 * liability is made monthly, and its due date is the last day of the next month. The Quarterly
 * branch in CalculateActualDueDate runs only if Frequency holds "Quarterly" when it is called, and
 * it then uses the last day of the month after the quarter.
 */
using Syvetix.EFP.DeadlineCalculator.PayrollViewer;

namespace Syvetix.EFP.DeadlineCalculator.PaymentWorkers
{
	public class OHMadeiraLocalWithholdingPaymentWorker : PaymentWorker
	{
		#region PaymentWorker Implementations
		public IPayrollViewer PayrollViewer { set { payrollViewer = value; } }
		public override bool SupportsTJ(TypeJur tj)
		{
			return tj == new TypeJur("Withholding", "US-OH-MadeiraCity");
		}
		public override void DetermineFrequencyForLiability(TaxWithheldTransaction liability)
		{
			// No liability history is consulted; the frequency is fixed.
			liability.Frequency = "Monthly";
			liability.ExplanationFrequency = "The default frequency for Madeira withholding payments is monthly.";
		}
		protected override bool CalculateActualDueDate(TaxWithheldTransaction liability)
		{
			switch (liability.Frequency)
			{
				case "Quarterly":
					liability.DueDate = DTGetLastDayOfMonthAfterQuarter(liability.TransactionDate);
					liability.ExplanationDueDate = "Madeira quarterly withholding payments are always due the last day of the month following the quarter.";
					FillWithQuarterlyReportingPeriodDates(liability);
					return true;
				case "Monthly":
					// A March transaction is due April 30.
					liability.DueDate = DTGetLastDayOfNextMonth(liability.TransactionDate);
					liability.ExplanationDueDate = "Madeira monthly payments are always due the last day of the next month.";
					FillWithMonthlyReportingPeriodDates(liability);
					return true;
			}
			// Frequencies other than Quarterly and Monthly return false.
			return false;
		}
		#endregion
	}
}
