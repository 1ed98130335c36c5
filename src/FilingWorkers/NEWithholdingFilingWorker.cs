/*
 * Works out the next Nebraska withholding filing, either for a year or for a quarter. It fills in
 * the reporting period, due date, frequency label and name. SupportsTJ accepts only "US-NE" with
 * type "Withholding". The calculation returns null when Main has no filing information for the
 * pair and frequency, or when the frequency is not handled. The period holding the last filed end
 * is kept only when payrollViewer reports positive liability after that end within it; otherwise
 * the next period is taken.
 */
using System;

namespace Syvetix.EFP.DeadlineCalculator.FilingWorkers
{
    class NEWithholdingFilingWorker : FilingWorker
    {

        public override bool SupportsTJ(TypeJur tj)
        {
            if ((tj.Jurisdiction == "US-NE")
                && (tj.Type == "Withholding"))
                return true;

            return false;
        }

        protected override FilingWorkerCalculations GetFilingWorkerCalculations(TypeJur tj, string frequencyOfPaymentAssociatedWithThisFiling, DateTime periodEndDateOfMostRecentFiling, DateTime lastCheckDate)
        {
            // A MinValue end date means no earlier filing, so the search starts at January 1 of
            // the current local year.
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
                    if (payrollViewer.GetPaymentLiability(new TypeJur("Withholding", tj.Jurisdiction), periodEndDateOfMostRecentFiling.AddDays(1), DTGetLastDayOfYear(workerCalcs.ReportingPeriodStart)) <= 0)
                    {
                        workerCalcs.ReportingPeriodStart = DTGetFirstDayOfNextYear(workerCalcs.ReportingPeriodStart);
                    }

                    workerCalcs.ReportingPeriodEnd = DTGetLastDayOfYear(workerCalcs.ReportingPeriodStart);
                    // DaysInMonth gives 29 or 28, so the 2023 period is due 2024-02-29 and the
                    // 2024 period is due 2025-02-28.
                    workerCalcs.FilingDueDateUTC = new DateTime((workerCalcs.ReportingPeriodEnd.Year + 1), 2, DateTime.DaysInMonth(workerCalcs.ReportingPeriodEnd.Year + 1, 2)); //due on the last day of February
                    workerCalcs.FilingFrequency = "Annual";
                    workerCalcs.ReportingPeriodName = workerCalcs.ReportingPeriodEnd.Year.ToString();

                    break;

                case "Quarterly":
                // Monthly payers share the quarterly path, so the result always covers a whole
                // quarter and is labelled "Quarterly".
                case "Monthly":

                    workerCalcs.ReportingPeriodStart = DTGetFirstDayOfQuarter(periodEndDateOfMostRecentFiling);
                    if (payrollViewer.GetPaymentLiability(new TypeJur("Withholding", tj.Jurisdiction), periodEndDateOfMostRecentFiling.AddDays(1), DTGetLastDayOfQuarter(workerCalcs.ReportingPeriodStart)) <= 0)
                    {
                        workerCalcs.ReportingPeriodStart = DTGetFirstDayOfNextQuarter(workerCalcs.ReportingPeriodStart);
                    }

                    workerCalcs.ReportingPeriodEnd = DTGetLastDayOfQuarter(workerCalcs.ReportingPeriodStart);

                    // The due date is the last day of the month after the quarter, so a quarter
                    // ending 2023-06-30 is due 2023-07-31.
                    workerCalcs.FilingDueDateUTC = DTGetLastDayOfMonthAfterQuarter(workerCalcs.ReportingPeriodEnd);

                    workerCalcs.FilingFrequency = "Quarterly";

                    workerCalcs.ReportingPeriodName = DTGetQuarterNameWithSuffixAndYear(workerCalcs.ReportingPeriodEnd);

                    break;

                default:
                    return null;

            }

            return workerCalcs;
        }

    }
}
