/*
 * Works out the next South Carolina quarterly withholding filing. SupportsTJ accepts only "US-SC"
 * with type "Withholding". Unlike the other workers, this one chooses its path from the filing
 * information returned by Main and not from the frequency argument. The quarter holding the last
 * filed end is kept only when payrollViewer shows positive liability after that end; otherwise the
 * next quarter is used. The due date is then set to the end of the following month, except for the
 * fourth quarter.
 */
using System;

namespace Syvetix.EFP.DeadlineCalculator.FilingWorkers
{
    class SCWithholdingFilingWorker : FilingWorker
    {
        public override bool SupportsTJ(TypeJur tj)
        {
            if ((tj.Jurisdiction == "US-SC")
                && (tj.Type == "Withholding"))
                return true;

            return false;
        }

        protected override FilingWorkerCalculations GetFilingWorkerCalculations(TypeJur tj, string frequencyOfPaymentAssociatedWithThisFiling, DateTime periodEndDateOfMostRecentFiling, DateTime lastCheckDate)
        {
            // With no earlier filing (MinValue), the quarter search starts from January 1 of the
            // current local year.
            if (periodEndDateOfMostRecentFiling == DateTime.MinValue)
                periodEndDateOfMostRecentFiling = new DateTime(DateTime.Now.Year, 1, 1);

            EFiling filingInfo = Main.GetSpecificAtlasFilingInformationFor(tj, frequencyOfPaymentAssociatedWithThisFiling);
            if (filingInfo == null)
                return null;

            FilingWorkerCalculations workerCalcs = new FilingWorkerCalculations();
            workerCalcs.TJ = new TypeJur(tj.Type, tj.Jurisdiction);
            // A missing StateDueDate is filled with January 1 of the last filed end's year. The
            // value is written back onto the filingInfo object.
            if (!filingInfo.StateDueDate.HasValue)
            {
                filingInfo.StateDueDate = new DateTime(periodEndDateOfMostRecentFiling.Year, 1, 1);
            }
            int dayOfPeriodEnd = filingInfo.StateDueDate.Value.Day;

            //SC - Withholding - Quarterly
            //Quarterly return due date is the end of the following month. They mentioned that there is 
            //no extension of a quarter that falls on a Saturday or Sunday to next business day.
            if (((tj.Type.ToUpper() == "WITHHOLDING") && (filingInfo.DefaultFrequency.ToUpper() == "QUARTERLY"))
                || (tj.Type.ToUpper() == "QUARTERLY WITHHOLDING"))
            {
                // Any combination other than a quarterly default frequency or a "QUARTERLY
                // WITHHOLDING" type returns null.
                workerCalcs.ReportingPeriodStart = DTGetFirstDayOfQuarter(periodEndDateOfMostRecentFiling);
                if (payrollViewer.GetPaymentLiability(new TypeJur("Withholding", tj.Jurisdiction), periodEndDateOfMostRecentFiling.AddDays(1), DTGetLastDayOfQuarter(workerCalcs.ReportingPeriodStart)) <= 0)
                {
                    workerCalcs.ReportingPeriodStart = DTGetFirstDayOfNextQuarter(workerCalcs.ReportingPeriodStart);
                }

                workerCalcs.ReportingPeriodEnd = DTGetLastDayOfQuarter(workerCalcs.ReportingPeriodStart);
                workerCalcs.FilingDueDateUTC = DTGetLastDayOfNextMonth(workerCalcs.ReportingPeriodEnd);
                workerCalcs.ReportingPeriodName = DTGetQuarterNameWithSuffixAndYear(workerCalcs.ReportingPeriodEnd);
                workerCalcs.FilingFrequency = "Quarterly";

                //The fourth quarter is due the last day of February.
                if (workerCalcs.ReportingPeriodStart.Month == 10)
                {
                    // Example: Q4 2024 ends 2024-12-31 and is due 2025-02-28. This replaces the
                    // end-of-next-month date set above.
                    workerCalcs.FilingDueDateUTC = new DateTime((workerCalcs.ReportingPeriodEnd.Year + 1), 2, DateTime.DaysInMonth(workerCalcs.ReportingPeriodEnd.Year + 1, 2));
                }
            }
            else
                return null;

            return workerCalcs;
        }

    }
}
