/*
 * Calculates the next North Carolina withholding return, choosing a quarterly or monthly period
 * from the payment frequency. The method begins with the period that contains the last filed end
 * date and advances one period when payrollViewer reports no positive withholding liability after
 * that date. It then assigns the due date and labels. Monthly returns are due on the 15th of the
 * next month, except December, which is due January 31.
 */
using System;

namespace Syvetix.EFP.DeadlineCalculator.FilingWorkers
{
    class NCWithholdingFilingWorker : FilingWorker
    {
        public override bool SupportsTJ(TypeJur tj)
        {
            // Accepts only US-NC with type exactly Withholding.
            if (tj.Jurisdiction == "US-NC" &&
                (tj.Type == "Withholding"))
            {
                return true;
            }

            return false;
        }

        protected override FilingWorkerCalculations GetFilingWorkerCalculations(TypeJur tj, string frequencyOfPaymentAssociatedWithThisFiling, DateTime periodEndDateOfMostRecentFiling, DateTime lastCheckDate)
        {
            // If nothing has been filed yet, January 1 of the current year acts as the last period
            // end.
            if (periodEndDateOfMostRecentFiling == DateTime.MinValue)
            {
                periodEndDateOfMostRecentFiling = new DateTime(DateTime.Now.Year, 1, 1);
            }

            // Missing filing information for this type, jurisdiction and frequency yields null.
            EFiling atlasFiling = Main.GetSpecificAtlasFilingInformationFor(tj, frequencyOfPaymentAssociatedWithThisFiling);

            if (atlasFiling == null)
                return null;

            FilingWorkerCalculations ret = new FilingWorkerCalculations();
            ret.TJ = new TypeJur(tj.Type, tj.Jurisdiction);

            switch (frequencyOfPaymentAssociatedWithThisFiling)
            {
                // Semi-Weekly deposits are handled exactly like Quarterly and produce a quarterly
                // return.
                case "Semi-Weekly":
                case "Quarterly":
                    ret.ReportingPeriodStart = DTGetFirstDayOfQuarter(periodEndDateOfMostRecentFiling);

                    // Liability is summed from the day after the last filed end to the quarter
                    // end; zero or less skips ahead one quarter.
                    if (payrollViewer.GetPaymentLiability(new TypeJur("Withholding", tj.Jurisdiction),
                                                                    periodEndDateOfMostRecentFiling.AddDays(1),
                                                                    DTGetLastDayOfQuarter(ret.ReportingPeriodStart)) <= 0)
                    {
                        ret.ReportingPeriodStart = DTGetFirstDayOfNextQuarter(ret.ReportingPeriodStart);
                    }

                    ret.ReportingPeriodEnd = DTGetLastDayOfQuarter(ret.ReportingPeriodStart);
                    ret.FilingDueDateUTC = DTGetLastDayOfNextMonth(ret.ReportingPeriodEnd);
                    ret.FilingFrequency = "Quarterly";
                    ret.ReportingPeriodName = DTGetQuarterNameWithSuffixAndYear(ret.ReportingPeriodEnd);
                    break;
                case "Monthly":
                    ret.ReportingPeriodStart = DTGetFirstDayOfMonth(periodEndDateOfMostRecentFiling);

                    // The same liability test over a single month decides whether the month
                    // holding the last filed end is used or the one after it.
                    if (payrollViewer.GetPaymentLiability(new TypeJur("Withholding", tj.Jurisdiction),
                                                                    periodEndDateOfMostRecentFiling.AddDays(1),
                                                                    DTGetLastDayOfMonth(ret.ReportingPeriodStart)) <= 0)
                    {
                        ret.ReportingPeriodStart = DTGetFirstDayOfNextMonth(ret.ReportingPeriodStart);
                    }

                    ret.ReportingPeriodEnd = DTGetLastDayOfMonth(ret.ReportingPeriodStart);
                    // Sets the default due date first so that the December branch below can
                    // replace it; reversing the two steps would leave December at the 15th.
                    ret.FilingDueDateUTC = DTGetDayOfNextMonth(ret.ReportingPeriodEnd, 15);

                    // Only a period ending in month 12 is affected: a December period in year Y is
                    // due January 31 of Y+1 rather than mid-January.
                    if (ret.ReportingPeriodEnd.Month == 12)
                        ret.FilingDueDateUTC = new DateTime(ret.ReportingPeriodEnd.Year + 1, 1, 31); //This is the only exception. Electronic filings need to be submitted in January.

                    ret.FilingFrequency = "Monthly";
                    // The period name is the fixed word Monthly, not the month's own name.
                    ret.ReportingPeriodName = "Monthly";
                    break;
                default:
                    return null; //We can't figure out the reporting period.
            }

            return ret;
        }
    }
}
