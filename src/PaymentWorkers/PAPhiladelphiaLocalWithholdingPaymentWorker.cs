/*
 * Sets the payment schedule for Philadelphia withholding once Main has payment information for it.
 * The frequency comes from the average monthly liability as of the transaction date: $350 or less
 * is quarterly, and above $350 but under $16000 is monthly. Higher amounts are semi-monthly or
 * weekly, depending on the semiMonthlyPayroll flag. CalculateActualDueDate then applies a
 * different due-date rule to each of the four frequencies.
 */
using System;
using Syvetix.EFP.DeadlineCalculator.PayrollViewer;

namespace Syvetix.EFP.DeadlineCalculator.PaymentWorkers
{
	public class PAPhiladelphiaLocalWithholdingPaymentWorker : PaymentWorker
	{
		#region PaymentWorker Implementations
		public IPayrollViewer PayrollViewer { set { payrollViewer = value; } }
		public override bool SupportsTJ(TypeJur tj)
		{
			if (tj.Type != "Withholding")
				return false;
			// The jurisdiction must match exactly; other PA locals go to the general PA worker.
			if (tj.Jurisdiction != "US-PA-Philadelphia")
				return false;
			if (Main.GetAtlasPaymentInformationFor(tj) == null)
				return false;
			return true;
		}
		public override void DetermineFrequencyForLiability(TaxWithheldTransaction liability)
		{
			DateTime endOfPreviousYear = new DateTime(liability.TransactionDate.Year - 1, 6, 30);
			string surroundingTextAverageMonthlyLiabilityOverLast12Months;
			// The average is taken relative to the transaction date, not the June 30 date built
			// above.
			decimal averageMonthlyLiabilityOverLast12Months = GetAverageMnthlyLiabilityOver12Months(liability.TransactionDate,
				liability.TJ, out surroundingTextAverageMonthlyLiabilityOverLast12Months);
			bool semiMonthlyPayroll = false;

			// The bands are: up to $350.00 is quarterly; $350.01 up to $15999.99 is monthly;
			// $16000 and above goes to the later branches, because the monthly test is a strict
			// less-than.
			if (averageMonthlyLiabilityOverLast12Months <= 350m)
			{
				liability.Frequency = "Quarterly";
				liability.ExplanationFrequency = "Philadelphia local payments should be made quarterly if the monthly local" +
					" tax liability does not exceed $350.  The average monthly tax liability is " + averageMonthlyLiabilityOverLast12Months.ToString("c") + ".";
			}
			else if (averageMonthlyLiabilityOverLast12Months < 16000m)
			{
				liability.Frequency = "Monthly";
				liability.ExplanationFrequency = "Philadelphia local payments should be made monthly if the monthly local" +
					" tax liability does not exceed $16000 but is greater than $350.  The average monthly tax liability is " + averageMonthlyLiabilityOverLast12Months.ToString("c") + ".";
			}
			else if (semiMonthlyPayroll)
			{
				liability.Frequency = "Semi-Monthly";
				liability.ExplanationFrequency = "Philadelphia local payments should be made semi-monthly if the monthly" +
					" local tax liability exceeds $16000 and you run payroll bi-weekly.  The average monthly tax liability is " + averageMonthlyLiabilityOverLast12Months.ToString("c") + ".";
			}
			else
			{
				liability.Frequency = "Weekly";
				liability.ExplanationFrequency = "Philadelphia local payments should be made weekly if the monthly local" +
					" tax liability exceeds $16000 and you do not run payroll bi-weekly.  The average monthly tax liability is " + averageMonthlyLiabilityOverLast12Months.ToString("c") + ".";
			}
		}
		protected override bool CalculateActualDueDate(TaxWithheldTransaction liability)
		{
			switch (liability.Frequency)
			{
				case "Quarterly":
					// A July transaction is due October 31.
					liability.DueDate = DTGetLastDayOfMonthAfterQuarter(liability.TransactionDate);
					liability.ExplanationDueDate = "Quarterly Philadelphia payments are always due the last day of the month following the quarter.";
					FillWithQuarterlyReportingPeriodDates(liability);
					return true;
				case "Monthly":
					// An April 3 transaction is due May 15.
					liability.DueDate = DTGetDayOfNextMonth(liability.TransactionDate, 15);
					liability.ExplanationDueDate = "Monthly Philadelphia payments are always due on the 15th of the following month.";
					FillWithMonthlyReportingPeriodDates(liability);
					return true;
				case "Semi-Monthly":
					// Three banking days are counted forward from the transaction date using the
					// calendar for this TJ, so holidays in that jurisdiction can push the date
					// later.
					liability.DueDate = DTAddBankingDays(liability.TransactionDate, 3, liability.TJ);
					liability.ExplanationDueDate = "Semi-Monthly Philadelphia payments are always due 3 business days after the end of the semi-monthly period.";
					FillWithSemiMonthlyReportingPeriodDates(liability);
					return true;
				case "Weekly":
					// The reporting week runs from a Sunday to a Saturday around the transaction
					// date, so a Tuesday transaction is bounded by the Sunday before and the
					// Saturday after.
					liability.ReportingPeriodStartDate = DTGetPreviousDayOfWeek(liability.TransactionDate, DayOfWeek.Sunday, true);
					liability.ReportingPeriodEndDate = DTGetNextDayOfWeek(liability.TransactionDate, DayOfWeek.Saturday, true);
					// The due date is the Wednesday after that Saturday; for example, a week
					// ending Saturday the 13th is due Wednesday the 17th.
					liability.DueDate = DTGetNextDayOfWeek(liability.ReportingPeriodEndDate, DayOfWeek.Wednesday, false);
					liability.ExplanationDueDate = "Weekly Philadelphia payments are always due 3 business days after the end of the weekly period.";
					return true;
			}
			// Unrecognized frequencies return false.
			return false;
		}
		#endregion
	}
}
