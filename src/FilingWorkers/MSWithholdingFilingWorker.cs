/*
 * Works out the next Mississippi withholding filing for monthly or quarterly payers. It sets the
 * reporting period, the due date and the labels. SupportsTJ accepts only "US-MS" with type
 * "Withholding". The calculation returns null when Main has no filing information or when the
 * frequency is neither monthly nor quarterly. The period that holds the last filed end is kept
 * only when payrollViewer shows positive liability after that end; otherwise the next period is
 * used.
 */
using System;

namespace Syvetix.EFP.DeadlineCalculator.FilingWorkers
{
    class MSWithholdingFilingWorker : FilingWorker
    {
        public override bool SupportsTJ(TypeJur tj)
        {
            if ((tj.Jurisdiction == "US-MS")
                && (tj.Type == "Withholding"))
                return true;

            return false;
        }

        protected override FilingWorkerCalculations GetFilingWorkerCalculations(TypeJur tj, string frequencyOfPaymentAssociatedWithThisFiling, DateTime periodEndDateOfMostRecentFiling, DateTime lastCheckDate)
        {
            // With no earlier filing, the search is anchored on January 1 of the current local
            // year.
            if (periodEndDateOfMostRecentFiling == DateTime.MinValue)
                periodEndDateOfMostRecentFiling = new DateTime(DateTime.Now.Year, 1, 1);

            EFiling filingInfo = Main.GetSpecificAtlasFilingInformationFor(tj, frequencyOfPaymentAssociatedWithThisFiling);
            if (filingInfo == null)
                return null;

            FilingWorkerCalculations workerCalcs = new FilingWorkerCalculations();
            workerCalcs.TJ = new TypeJur(tj.Type, tj.Jurisdiction);

            switch (frequencyOfPaymentAssociatedWithThisFiling)
            {
                // "Monthly-Accelerated" shares the monthly path, so both cover one calendar month
                // and are labelled "Monthly".
                case "Monthly-Accelerated":
                case "Monthly":
                    workerCalcs.ReportingPeriodStart = DTGetFirstDayOfMonth(periodEndDateOfMostRecentFiling);
                    if (payrollViewer.GetPaymentLiability(new TypeJur("Withholding", tj.Jurisdiction), periodEndDateOfMostRecentFiling.AddDays(1), DTGetLastDayOfMonth(workerCalcs.ReportingPeriodStart)) <= 0)
                    {
                        workerCalcs.ReportingPeriodStart = DTGetFirstDayOfNextMonth(workerCalcs.ReportingPeriodStart);
                    }

                    workerCalcs.ReportingPeriodEnd = DTGetLastDayOfMonth(workerCalcs.ReportingPeriodStart);
                    // The due date is the 15th of the month after the period, so a period ending
                    // 2023-05-31 is due 2023-06-15.
                    workerCalcs.FilingDueDateUTC = DTGetDayOfNextMonth(workerCalcs.ReportingPeriodEnd, 15);
                    workerCalcs.FilingFrequency = "Monthly";
                    workerCalcs.ReportingPeriodName = "Monthly";
                    break;

                case "Quarterly":
                    workerCalcs.ReportingPeriodStart = DTGetFirstDayOfQuarter(periodEndDateOfMostRecentFiling);
                    if (payrollViewer.GetPaymentLiability(new TypeJur("Withholding", tj.Jurisdiction), periodEndDateOfMostRecentFiling.AddDays(1), DTGetLastDayOfQuarter(workerCalcs.ReportingPeriodStart)) <= 0)
                    {
                        workerCalcs.ReportingPeriodStart = DTGetFirstDayOfNextQuarter(workerCalcs.ReportingPeriodStart);
                    }

                    workerCalcs.ReportingPeriodEnd = DTGetLastDayOfQuarter(workerCalcs.ReportingPeriodStart);
                    // Quarterly returns also fall due on the 15th, so a quarter ending 2023-09-30
                    // is due 2023-10-15.
                    workerCalcs.FilingDueDateUTC = DTGetDayOfNextMonth(workerCalcs.ReportingPeriodEnd, 15);
                    workerCalcs.FilingFrequency = "Quarterly";
                    workerCalcs.ReportingPeriodName = DTGetQuarterNameWithSuffixAndYear(workerCalcs.ReportingPeriodEnd);
                    break;


                // Annual or any other frequency string gives null.
                default:
                    return null;
            }

            return workerCalcs;
        }
    }
}
