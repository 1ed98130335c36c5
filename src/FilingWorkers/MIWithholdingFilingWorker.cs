/*
 * Works out the next Michigan withholding filing from the payment frequency and the end of the
 * last filed period. It fills in the reporting period, due date, frequency and name. SupportsTJ
 * accepts only "US-MI" with type "Withholding". The calculation returns null when Main has no
 * filing information for the type, jurisdiction and frequency. Annual, quarterly and monthly
 * periods are each found the same way: take the period holding the last filed end, then skip to
 * the next period if payrollViewer shows no positive liability after that end within it.
 */
using System;

namespace Syvetix.EFP.DeadlineCalculator.FilingWorkers
{
    class MIWithholdingFilingWorker : FilingWorker
    {
        public override bool SupportsTJ(TypeJur tj)
        {
            if ((tj.Jurisdiction == "US-MI")
                && (tj.Type == "Withholding"))
                return true;

            return false;
        }

        protected override FilingWorkerCalculations GetFilingWorkerCalculations(TypeJur tj, string frequencyOfPaymentAssociatedWithThisFiling, DateTime periodEndDateOfMostRecentFiling, DateTime lastCheckDate)
        {

            // With no earlier filing (MinValue), the period search is anchored on January 1 of the
            // current local year.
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
                    // The year that holds the last filed end is reported only if liability exists
                    // after that end within the year. Otherwise the next calendar year is used.
                    if (payrollViewer.GetPaymentLiability(new TypeJur("Withholding", tj.Jurisdiction), periodEndDateOfMostRecentFiling.AddDays(1), DTGetLastDayOfYear(workerCalcs.ReportingPeriodStart)) <= 0)
                    {
                        workerCalcs.ReportingPeriodStart = DTGetFirstDayOfNextYear(workerCalcs.ReportingPeriodStart);
                    }

                    workerCalcs.ReportingPeriodEnd = DTGetLastDayOfYear(workerCalcs.ReportingPeriodStart);

                    // The annual due date is a fixed February 28 of the following year, so the
                    // 2023 period is due 2024-02-28.
                    workerCalcs.FilingDueDateUTC = new DateTime((workerCalcs.ReportingPeriodEnd.Year + 1), 2, 28); ;

                    workerCalcs.FilingFrequency = "Annual";
                    workerCalcs.ReportingPeriodName = workerCalcs.ReportingPeriodEnd.Year.ToString();

                    break;

                case "Quarterly":
                    workerCalcs.ReportingPeriodStart = DTGetFirstDayOfQuarter(periodEndDateOfMostRecentFiling);
                    // Example: a last end of 2023-02-15 sets the start to 2023-01-01 and queries
                    // liability from 2023-02-16 to 2023-03-31. Positive liability keeps the first
                    // quarter; otherwise the start moves to 2023-04-01.
                    if (payrollViewer.GetPaymentLiability(new TypeJur("Withholding", tj.Jurisdiction), periodEndDateOfMostRecentFiling.AddDays(1), DTGetLastDayOfQuarter(workerCalcs.ReportingPeriodStart)) <= 0)
                    {
                        workerCalcs.ReportingPeriodStart = DTGetFirstDayOfNextQuarter(workerCalcs.ReportingPeriodStart);
                    }

                    workerCalcs.ReportingPeriodEnd = DTGetLastDayOfQuarter(workerCalcs.ReportingPeriodStart);
                    //Due on the 20th of the following month.

                    workerCalcs.FilingDueDateUTC = DTGetDayOfNextMonth(workerCalcs.ReportingPeriodEnd, 20);

                    workerCalcs.FilingFrequency = "Quarterly";
                    workerCalcs.ReportingPeriodName = DTGetQuarterNameWithSuffixAndYear(workerCalcs.ReportingPeriodEnd);

                    break;
                case "Monthly":
                    // Monthly uses the same test over a calendar month, and its returns are due on
                    // the 20th of the next month, so May 2023 is due 2023-06-20.
                    workerCalcs.ReportingPeriodStart = DTGetFirstDayOfMonth(periodEndDateOfMostRecentFiling);
                    if (payrollViewer.GetPaymentLiability(new TypeJur("Withholding", tj.Jurisdiction), periodEndDateOfMostRecentFiling.AddDays(1), DTGetLastDayOfMonth(workerCalcs.ReportingPeriodStart)) <= 0)
                    {
                        workerCalcs.ReportingPeriodStart = DTGetFirstDayOfNextMonth(workerCalcs.ReportingPeriodStart);
                    }

                    workerCalcs.ReportingPeriodEnd = DTGetLastDayOfMonth(workerCalcs.ReportingPeriodStart);
                    workerCalcs.FilingDueDateUTC = DTGetDayOfNextMonth(workerCalcs.ReportingPeriodEnd, 20);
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
