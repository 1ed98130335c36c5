/*
 * Works out the next West Virginia withholding filing for annual or monthly payers. It fills in
 * the reporting period, due date, frequency label and name. SupportsTJ accepts only "US-WV" with
 * type "Withholding". The calculation returns null when Main has no filing information or when the
 * frequency is not handled. The period holding the last filed end is kept only if payrollViewer
 * reports positive liability after that end within it; otherwise the next period is taken.
 */
using System;

namespace Syvetix.EFP.DeadlineCalculator.FilingWorkers
{
    class WVWithholdingFilingWorker : FilingWorker
    {

        public override bool SupportsTJ(TypeJur tj)
        {
            if ((tj.Jurisdiction == "US-WV")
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
                    // The annual due date is January 15 after the period year, so the 2023 period
                    // is due 2024-01-15.
                    workerCalcs.FilingDueDateUTC = new DateTime((workerCalcs.ReportingPeriodEnd.Year + 1), 1, 15); ;
                    workerCalcs.FilingFrequency = "Annual";
                    workerCalcs.ReportingPeriodName = workerCalcs.ReportingPeriodEnd.Year.ToString();

                    break;

                case "Monthly":
                    // Monthly payers are given a quarterly period: the quarter holding the last
                    // filed end is kept only if liability remains after that end, and otherwise
                    // the next quarter is used.
                    workerCalcs.ReportingPeriodStart = DTGetFirstDayOfQuarter(periodEndDateOfMostRecentFiling);
                    if (payrollViewer.GetPaymentLiability(new TypeJur("Withholding", tj.Jurisdiction), periodEndDateOfMostRecentFiling.AddDays(1), DTGetLastDayOfQuarter(workerCalcs.ReportingPeriodStart)) <= 0)
                    {
                        workerCalcs.ReportingPeriodStart = DTGetFirstDayOfNextQuarter(workerCalcs.ReportingPeriodStart);
                    }

                    workerCalcs.ReportingPeriodEnd = DTGetLastDayOfQuarter(workerCalcs.ReportingPeriodStart);
                    // The due date is the last day of the month after the quarter, so a quarter
                    // ending 2023-03-31 is due 2023-04-30.
                    workerCalcs.FilingDueDateUTC = DTGetLastDayOfNextMonth(workerCalcs.ReportingPeriodEnd);

                    workerCalcs.FilingFrequency = "Quarterly";
                    workerCalcs.ReportingPeriodName = "Quarterly";
                    break;

                default:
                    // Only Annual and Monthly are matched, so Quarterly or any other frequency
                    // string returns null.
                    return null;
            }

            return workerCalcs;
        }

    }
}
