/*
 * Works out the next Virginia withholding filing, either for a quarter or for a month. It fills in
 * the period bounds, due date, frequency label and name. SupportsTJ accepts only "US-VA" with type
 * "Withholding". The calculation returns null when Main has no filing information for the pair and
 * frequency. For each period type, the period holding the last filed end is kept only if
 * payrollViewer reports positive liability after that end within it; otherwise the next period is
 * taken.
 */
using System;

namespace Syvetix.EFP.DeadlineCalculator.FilingWorkers
{
    class VAWithholdingFilingWorker : FilingWorker
    {
        public override bool SupportsTJ(TypeJur tj)
        {
            if ((tj.Jurisdiction == "US-VA")
                && (tj.Type == "Withholding"))
                return true;

            return false;
        }

        protected override FilingWorkerCalculations GetFilingWorkerCalculations(TypeJur tj, string frequencyOfPaymentAssociatedWithThisFiling, DateTime periodEndDateOfMostRecentFiling, DateTime lastCheckDate)
        {
            // A MinValue end date stands for no earlier filing and anchors the search on January 1
            // of the current local year.
            if (periodEndDateOfMostRecentFiling == DateTime.MinValue)
                periodEndDateOfMostRecentFiling = new DateTime(DateTime.Now.Year, 1, 1);

            EFiling filingInfo = Main.GetSpecificAtlasFilingInformationFor(tj, frequencyOfPaymentAssociatedWithThisFiling);
            if (filingInfo == null)
                return null;

            FilingWorkerCalculations workerCalcs = new FilingWorkerCalculations();
            workerCalcs.TJ = new TypeJur(tj.Type, tj.Jurisdiction);

            switch (frequencyOfPaymentAssociatedWithThisFiling)
            {
                case "Quarterly":
                // Semi-Weekly payers share the quarterly path and receive the "Quarterly" label.
                case "Semi-Weekly":
                    workerCalcs.ReportingPeriodStart = DTGetFirstDayOfQuarter(periodEndDateOfMostRecentFiling);
                    if (payrollViewer.GetPaymentLiability(new TypeJur("Withholding", tj.Jurisdiction), periodEndDateOfMostRecentFiling.AddDays(1), DTGetLastDayOfQuarter(workerCalcs.ReportingPeriodStart)) <= 0)
                    {
                        workerCalcs.ReportingPeriodStart = DTGetFirstDayOfNextQuarter(workerCalcs.ReportingPeriodStart);
                    }

                    workerCalcs.ReportingPeriodEnd = DTGetLastDayOfQuarter(workerCalcs.ReportingPeriodStart);
                    // The due date is the last day of the month after the quarter, so a quarter
                    // ending 2023-09-30 is due 2023-10-31.
                    workerCalcs.FilingDueDateUTC = DTGetLastDayOfNextMonth(workerCalcs.ReportingPeriodEnd);
                    workerCalcs.FilingFrequency = "Quarterly";
                    workerCalcs.ReportingPeriodName = DTGetQuarterNameWithSuffixAndYear(workerCalcs.ReportingPeriodEnd);
                    break;
                case "Monthly":
                    workerCalcs.ReportingPeriodStart = DTGetFirstDayOfMonth(periodEndDateOfMostRecentFiling);
                    // Example: a last end of 2023-04-10 gives a start of 2023-04-01 and a
                    // liability query from 2023-04-11 to 2023-04-30. A non-positive result moves
                    // the start to 2023-05-01.
                    if (payrollViewer.GetPaymentLiability(new TypeJur("Withholding", tj.Jurisdiction), periodEndDateOfMostRecentFiling.AddDays(1), DTGetLastDayOfMonth(workerCalcs.ReportingPeriodStart)) <= 0)
                    {
                        workerCalcs.ReportingPeriodStart = DTGetFirstDayOfNextMonth(workerCalcs.ReportingPeriodStart);
                    }

                    workerCalcs.ReportingPeriodEnd = DTGetLastDayOfMonth(workerCalcs.ReportingPeriodStart);
                    //25th of the month following the end of the reporting period
                    workerCalcs.FilingDueDateUTC = DTGetDayOfNextMonth(workerCalcs.ReportingPeriodEnd, 25);
                    workerCalcs.FilingFrequency = "Monthly";
                    workerCalcs.ReportingPeriodName = "Monthly";
                    break;
                default:
                    break;
            }

            return workerCalcs;
        }

    }
}
