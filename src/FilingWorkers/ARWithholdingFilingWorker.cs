/*
 * Computes the next Arkansas withholding return for an annual or monthly payment frequency,
 * starting from the year or month that contains the last filed period end.
 * GetFilingWorkerCalculations moves one period ahead when payrollViewer shows no positive
 * withholding liability from the day after that end date through the period end. It then sets the
 * due date, frequency label and period name. Any other frequency yields null.
 */
using System;

namespace Syvetix.EFP.DeadlineCalculator.FilingWorkers
{
    class ARWithholdingFilingWorker : FilingWorker
    {
        /// <summary>
        /// Matches only jurisdiction US-AR with the exact type Withholding; other withholding
        /// variants and different casing return false.
        /// </summary>
        public override bool SupportsTJ(TypeJur tj)
        {
            if (tj.Jurisdiction == "US-AR" &&
                (tj.Type == "Withholding"))
            {
                return true;
            }

            return false;
        }

        protected override FilingWorkerCalculations GetFilingWorkerCalculations(TypeJur tj, string frequencyOfPaymentAssociatedWithThisFiling, DateTime periodEndDateOfMostRecentFiling, DateTime lastCheckDate)
        {
            // When no filing has been recorded yet, January 1 of the current year serves as the
            // last period end.
            if (periodEndDateOfMostRecentFiling == DateTime.MinValue)
            {
                periodEndDateOfMostRecentFiling = new DateTime(DateTime.Now.Year, 1, 1);
            }

            // Returns null when no filing information exists for this type, jurisdiction and
            // frequency.
            EFiling atlasFiling = Main.GetSpecificAtlasFilingInformationFor(tj, frequencyOfPaymentAssociatedWithThisFiling);

            if (atlasFiling == null)
                return null;

            FilingWorkerCalculations ret = new FilingWorkerCalculations();
            ret.TJ = new TypeJur(tj.Type, tj.Jurisdiction);

            switch (frequencyOfPaymentAssociatedWithThisFiling)
            {
                case "Annual":
                    ret.ReportingPeriodStart = DTGetFirstDayOfYear(periodEndDateOfMostRecentFiling);

                    // The window starts one day after the last filed end, so days already covered
                    // by that filing are left out of the liability total.
                    if (payrollViewer.GetPaymentLiability(new TypeJur("Withholding", tj.Jurisdiction),
                                                                    periodEndDateOfMostRecentFiling.AddDays(1),
                                                                    DTGetLastDayOfYear(ret.ReportingPeriodStart)) <= 0)
                    {
                        // A zero or negative total pushes the period forward by exactly one year,
                        // with no second check.
                        ret.ReportingPeriodStart = DTGetFirstDayOfNextYear(ret.ReportingPeriodStart);
                    }

                    ret.ReportingPeriodEnd = DTGetLastDayOfYear(ret.ReportingPeriodStart);
                    // The annual due date is fixed at January 31 of the following year: a period
                    // ending December 31 of year Y is due January 31 of Y+1.
                    ret.FilingDueDateUTC = new DateTime(ret.ReportingPeriodEnd.Year + 1, 1, 31);
                    ret.FilingFrequency = "Annual";
                    // The period name is just the year number of the period end.
                    ret.ReportingPeriodName = ret.ReportingPeriodEnd.Year.ToString();
                    break;
                case "Monthly":
                    ret.ReportingPeriodStart = DTGetFirstDayOfMonth(periodEndDateOfMostRecentFiling);

                    if (payrollViewer.GetPaymentLiability(new TypeJur("Withholding", tj.Jurisdiction),
                                                                    periodEndDateOfMostRecentFiling.AddDays(1),
                                                                    DTGetLastDayOfMonth(ret.ReportingPeriodStart)) <= 0)
                    {
                        ret.ReportingPeriodStart = DTGetFirstDayOfNextMonth(ret.ReportingPeriodStart);
                    }

                    ret.ReportingPeriodEnd = DTGetLastDayOfMonth(ret.ReportingPeriodStart);
                    // Monthly returns are due on day 15 of the month after the period end, and no
                    // quarter-end month changes that here.
                    ret.FilingDueDateUTC = DTGetDayOfNextMonth(ret.ReportingPeriodEnd, 15);
                    ret.FilingFrequency = "Monthly";
                    ret.ReportingPeriodName = "Monthly";

                    //AR doesn't have any weird stuff bumping up monthly reporting requirements into quarterly ones.

                    break;
                default:
                    return null; //We can't figure out the reporting period.
            }

            return ret;
        }
    }
}
