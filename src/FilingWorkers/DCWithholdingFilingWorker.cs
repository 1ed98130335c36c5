/*
 * Works out the next District of Columbia withholding filing: the annual, quarterly or monthly
 * period it covers, its due date and its labels. SupportsTJ accepts only the exact jurisdiction
 * "US-DC" with type "Withholding". The calculation needs filing information from Main for that
 * pair and frequency, and returns null when there is none or when the frequency is not one of the
 * three cases. In each case it starts from the period that holds the last filed period end. It
 * keeps that period only if payrollViewer reports liability after that end, and otherwise moves to
 * the following period.
 */
using System;

namespace Syvetix.EFP.DeadlineCalculator.FilingWorkers
{
    class DCWithholdingFilingWorker : FilingWorker
    {

        /// <summary>
        /// C# string == is ordinal and case-sensitive, so a lower-case "us-dc" or "withholding" is
        /// not claimed.
        /// </summary>
        public override bool SupportsTJ(TypeJur tj)
        {
            if ((tj.Jurisdiction == "US-DC")
                && (tj.Type == "Withholding"))
                return true;

            return false;
        }

        protected override FilingWorkerCalculations GetFilingWorkerCalculations(TypeJur tj, string frequencyOfPaymentAssociatedWithThisFiling, DateTime periodEndDateOfMostRecentFiling, DateTime lastCheckDate)
        {
            // A MinValue end date stands for no earlier filing. The search then starts from
            // January 1 of the current local year, so liability is counted from January 2.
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
                    // Liability runs from the day after the last filed end to the end of that
                    // year, and a result of zero or less means nothing is left to report there.
                    // Example: a last end of 2023-06-30 queries 2023-07-01 to 2023-12-31, and only
                    // a non-positive result moves the start to 2024-01-01.
                    if (payrollViewer.GetPaymentLiability(new TypeJur("Withholding", tj.Jurisdiction), periodEndDateOfMostRecentFiling.AddDays(1), DTGetLastDayOfYear(workerCalcs.ReportingPeriodStart)) <= 0)
                    {
                        workerCalcs.ReportingPeriodStart = DTGetFirstDayOfNextYear(workerCalcs.ReportingPeriodStart);
                    }

                    workerCalcs.ReportingPeriodEnd = DTGetLastDayOfYear(workerCalcs.ReportingPeriodStart);
                    // The due date is January 20 after the period year, so a period ending
                    // 2023-12-31 is due 2024-01-20.
                    workerCalcs.FilingDueDateUTC = new DateTime((workerCalcs.ReportingPeriodEnd.Year + 1), 1, 20);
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

                    // Quarterly returns are due on the 20th of the month after the quarter, so a
                    // quarter ending 2023-03-31 is due 2023-04-20.
                    workerCalcs.FilingDueDateUTC = DTGetDayOfNextMonth(workerCalcs.ReportingPeriodEnd, 20);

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
                    workerCalcs.FilingDueDateUTC = DTGetDayOfNextMonth(workerCalcs.ReportingPeriodEnd, 20);
                    workerCalcs.FilingFrequency = "Monthly";

                    workerCalcs.ReportingPeriodName = "Monthly";
                    break;

                default:
                    return null;

            }

            return workerCalcs;
        }

    }
}
