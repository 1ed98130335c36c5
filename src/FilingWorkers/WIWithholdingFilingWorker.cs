/*
 * Works out the next Wisconsin withholding filing for annual, quarterly, monthly or semi-monthly
 * payers. It fills in the reporting period, due date, frequency and name. SupportsTJ accepts only
 * "US-WI" with type "Withholding". The calculation returns null when Main has no filing
 * information for the pair and frequency, or when the frequency is none of the four. Every case
 * takes the period that holds the last filed end and keeps it only when payrollViewer shows
 * positive liability after that end within it; otherwise it advances one period. The due date is
 * then derived from the period end.
 */
using System;

namespace Syvetix.EFP.DeadlineCalculator.FilingWorkers
{
    class WIWithholdingFilingWorker : FilingWorker
    {
        public override bool SupportsTJ(TypeJur tj)
        {
            if ((tj.Jurisdiction == "US-WI")
                && (tj.Type == "Withholding"))
                return true;

            return false;
        }

        protected override FilingWorkerCalculations GetFilingWorkerCalculations(TypeJur tj, string frequencyOfPaymentAssociatedWithThisFiling, DateTime periodEndDateOfMostRecentFiling, DateTime lastCheckDate)
        {
            // With no earlier filing, the period search is anchored on January 1 of the current
            // local year, and liability is counted from January 2.
            if (periodEndDateOfMostRecentFiling == DateTime.MinValue)
                periodEndDateOfMostRecentFiling = new DateTime(DateTime.Now.Year, 1, 1);

            EFiling filingInfo = Main.GetSpecificAtlasFilingInformationFor(tj, frequencyOfPaymentAssociatedWithThisFiling);
            if (filingInfo == null)
                return null;

            FilingWorkerCalculations workerCalcs = new FilingWorkerCalculations();
            workerCalcs.TJ = new TypeJur(tj.Type, tj.Jurisdiction);

            switch (frequencyOfPaymentAssociatedWithThisFiling)
            {
                case "Annual":
                    workerCalcs.ReportingPeriodStart = DTGetFirstDayOfYear(periodEndDateOfMostRecentFiling);
                    // Example: a last end of 2023-06-30 queries 2023-07-01 to 2023-12-31. Positive
                    // liability keeps 2023; otherwise the start becomes 2024-01-01.
                    if (payrollViewer.GetPaymentLiability(new TypeJur("Withholding", tj.Jurisdiction), periodEndDateOfMostRecentFiling.AddDays(1), DTGetLastDayOfYear(workerCalcs.ReportingPeriodStart)) <= 0)
                    {
                        workerCalcs.ReportingPeriodStart = DTGetFirstDayOfNextYear(workerCalcs.ReportingPeriodStart);
                    }

                    workerCalcs.ReportingPeriodEnd = DTGetLastDayOfYear(workerCalcs.ReportingPeriodStart);
                    //January 31st

                    workerCalcs.FilingDueDateUTC = new DateTime((workerCalcs.ReportingPeriodEnd.Year + 1), 1, 31);

                    workerCalcs.FilingFrequency = "Annual";
                    workerCalcs.ReportingPeriodName = workerCalcs.ReportingPeriodEnd.Year.ToString();

                    break;

                case "Quarterly":
                    workerCalcs.ReportingPeriodStart = DTGetFirstDayOfQuarter(periodEndDateOfMostRecentFiling);
                    if (payrollViewer.GetPaymentLiability(new TypeJur("Withholding", tj.Jurisdiction), periodEndDateOfMostRecentFiling.AddDays(1), DTGetLastDayOfQuarter(workerCalcs.ReportingPeriodStart)) <= 0)
                    {
                        workerCalcs.ReportingPeriodStart = DTGetFirstDayOfNextQuarter(workerCalcs.ReportingPeriodStart);
                    }

                    workerCalcs.ReportingPeriodEnd = DTGetLastDayOfQuarter(workerCalcs.ReportingPeriodStart);

                    // Quarterly returns are due on the last day of the month after the quarter, so
                    // a quarter ending 2023-06-30 is due 2023-07-31.
                    workerCalcs.FilingDueDateUTC = DTGetLastDayOfNextMonth(workerCalcs.ReportingPeriodEnd);

                    workerCalcs.FilingFrequency = "Quarterly";
                    workerCalcs.ReportingPeriodName = DTGetQuarterNameWithSuffixAndYear(workerCalcs.ReportingPeriodEnd);

                    break;

                case "Monthly":
                    workerCalcs.ReportingPeriodStart = DTGetFirstDayOfMonth(periodEndDateOfMostRecentFiling);
                    if (payrollViewer.GetPaymentLiability(new TypeJur("Withholding", tj.Jurisdiction), periodEndDateOfMostRecentFiling.AddDays(1), DTGetLastDayOfMonth(workerCalcs.ReportingPeriodStart)) <= 0)
                    {
                        workerCalcs.ReportingPeriodStart = DTGetFirstDayOfNextMonth(workerCalcs.ReportingPeriodStart);
                    }

                    workerCalcs.ReportingPeriodEnd = DTGetLastDayOfMonth(workerCalcs.ReportingPeriodStart);
                    // Monthly returns are also due on the last day of the following month, so
                    // February 2023 is due 2023-03-31.
                    workerCalcs.FilingDueDateUTC = DTGetLastDayOfNextMonth(workerCalcs.ReportingPeriodEnd);

                    workerCalcs.FilingFrequency = "Monthly";
                    workerCalcs.ReportingPeriodName = "Monthly";

                    break;

                case "Semi-Monthly":
                    // Semi-monthly periods use the same keep-or-advance test, built on the
                    // semi-monthly helpers instead of calendar months.
                    workerCalcs.ReportingPeriodStart = DTGetFirstDayOfSemiMonthlyPeriod(periodEndDateOfMostRecentFiling);
                    if (payrollViewer.GetPaymentLiability(new TypeJur("Withholding", tj.Jurisdiction), periodEndDateOfMostRecentFiling.AddDays(1), DTGetLastDayOfSemiMonthlyPeriod(workerCalcs.ReportingPeriodStart)) <= 0)
                    {
                        workerCalcs.ReportingPeriodStart = DTGetFirstDayOfNextSemiMonthlyPeriod(workerCalcs.ReportingPeriodStart);
                    }

                    workerCalcs.ReportingPeriodEnd = DTGetLastDayOfSemiMonthlyPeriod(workerCalcs.ReportingPeriodStart);
                    // The due date is the last day of the semi-monthly period that follows the
                    // reported one, not a fixed day of the month.
                    workerCalcs.FilingDueDateUTC = DTGetLastDayOfNextSemiMonthlyPeriod(workerCalcs.ReportingPeriodEnd);

                    workerCalcs.FilingFrequency = "Semi-Monthly";
                    workerCalcs.ReportingPeriodName = "Semi-Monthly";

                    break;

                default:
                    // Any other frequency string gives null.
                    return null;
            }

            return workerCalcs;
        }

    }
}
