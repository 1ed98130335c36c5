/*
 * Computes the next withholding return for the Marysville City jurisdiction in Ohio, for quarterly
 * or monthly payment frequencies. The method picks the quarter or month holding the last filed
 * period end and moves one period ahead when payrollViewer finds no positive withholding liability
 * after that date. It then sets the due date, frequency and name. Any other frequency returns
 * null.
 */
using System;

namespace Syvetix.EFP.DeadlineCalculator.FilingWorkers
{
    class OHMarysvilleWithholdingFilingWorker : FilingWorker
    {
        public override bool SupportsTJ(TypeJur tj)
        {
            // The match depends on how TypeJur's == operator compares the given value with the
            // newly built type and jurisdiction pair.
            return tj == new TypeJur("Withholding", "US-OH-MarysvilleCity");
        }

        protected override FilingWorkerCalculations GetFilingWorkerCalculations(TypeJur tj, string frequencyOfPaymentAssociatedWithThisFiling, DateTime periodEndDateOfMostRecentFiling, DateTime lastCheckDate)
        {
            // A missing last filing date is replaced with January 1 of the current year.
            if (periodEndDateOfMostRecentFiling == DateTime.MinValue)
            {
                periodEndDateOfMostRecentFiling = new DateTime(DateTime.Now.Year, 1, 1);
            }
            // Without filing information for this frequency there is nothing to calculate, so null
            // is returned.
            EFiling atlasFiling = Main.GetSpecificAtlasFilingInformationFor(tj, frequencyOfPaymentAssociatedWithThisFiling);

            if (atlasFiling == null)
                return null;

            FilingWorkerCalculations ret = new FilingWorkerCalculations();
            ret.TJ = new TypeJur(tj.Type, tj.Jurisdiction);

            switch (frequencyOfPaymentAssociatedWithThisFiling)
            {
                case "Quarterly":
                    // Begins with the quarter that contains the last filed period end.
                    ret.ReportingPeriodStart = DTGetFirstDayOfQuarter(periodEndDateOfMostRecentFiling);

                    //This next check is here because the quarter start date we got above may or may not be in a reporting period.
                    //If this quarter has no activity at all, we need to check the next quarter.
                    if (payrollViewer.GetPaymentLiability(new TypeJur("Withholding", tj.Jurisdiction),
                                                                    periodEndDateOfMostRecentFiling.AddDays(1),
                                                                    DTGetLastDayOfQuarter(ret.ReportingPeriodStart)) <= 0)
                    {
                        // The skip is a single quarter and the new quarter's activity is not
                        // tested.
                        ret.ReportingPeriodStart = DTGetFirstDayOfNextQuarter(ret.ReportingPeriodStart);
                    }

                    ret.ReportingPeriodEnd = DTGetLastDayOfQuarter(ret.ReportingPeriodStart);
                    // The quarterly due date is taken from DTGetLastDayOfNextMonth at the quarter
                    // end.
                    ret.FilingDueDateUTC = DTGetLastDayOfNextMonth(ret.ReportingPeriodEnd);
                    ret.FilingFrequency = "Quarterly";
                    ret.ReportingPeriodName = DTGetQuarterNameWithSuffixAndYear(ret.ReportingPeriodEnd);
                    break;
                case "Monthly":
                    ret.ReportingPeriodStart = DTGetFirstDayOfMonth(periodEndDateOfMostRecentFiling);

                    // Only liability after the last filed end counts, so a month whose activity
                    // was already filed looks empty and is skipped.
                    if (payrollViewer.GetPaymentLiability(new TypeJur("Withholding", tj.Jurisdiction),
                                                                    periodEndDateOfMostRecentFiling.AddDays(1),
                                                                    DTGetLastDayOfMonth(ret.ReportingPeriodStart)) <= 0)
                    {
                        ret.ReportingPeriodStart = DTGetFirstDayOfNextMonth(ret.ReportingPeriodStart);
                    }

                    ret.ReportingPeriodEnd = DTGetLastDayOfMonth(ret.ReportingPeriodStart);
                    // Monthly returns fall due on day 15 of the following month.
                    ret.FilingDueDateUTC = DTGetDayOfNextMonth(ret.ReportingPeriodEnd, 15);
                    ret.FilingFrequency = "Monthly";
                    ret.ReportingPeriodName = "Monthly";
                    break;
                default:
                    return null; //We can't figure out the reporting period.
            }

            return ret;
        }
    }
}
