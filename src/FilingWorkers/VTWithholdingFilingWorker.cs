/*
 * Calculates the next Vermont withholding return for quarterly, semi-weekly or monthly payment
 * frequencies. The quarter or month that holds the last filed period end is chosen, and it is
 * moved one period later when payrollViewer reports no positive withholding liability after that
 * date. Due dates fall on the 25th of the month after the period, with January periods due
 * February 23.
 */
using System;

namespace Syvetix.EFP.DeadlineCalculator.FilingWorkers
{
    class VTWithholdingFilingWorker : FilingWorker
    {
        public override bool SupportsTJ(TypeJur tj)
        {
            // Matches only US-VT with type exactly Withholding.
            if (tj.Jurisdiction == "US-VT" &&
                (tj.Type == "Withholding"))
            {
                return true;
            }

            return false;
        }

        protected override FilingWorkerCalculations GetFilingWorkerCalculations(TypeJur tj, string frequencyOfPaymentAssociatedWithThisFiling, DateTime periodEndDateOfMostRecentFiling, DateTime lastCheckDate)
        {
            // With no prior filing, January 1 of the current year is used as the last period end.
            if (periodEndDateOfMostRecentFiling == DateTime.MinValue)
            {
                periodEndDateOfMostRecentFiling = new DateTime(DateTime.Now.Year, 1, 1);
            }
            // A null lookup ends the calculation with null.
            EFiling atlasFiling = Main.GetSpecificAtlasFilingInformationFor(tj, frequencyOfPaymentAssociatedWithThisFiling);

            if (atlasFiling == null)
                return null;

            FilingWorkerCalculations ret = new FilingWorkerCalculations();
            ret.TJ = new TypeJur(tj.Type, tj.Jurisdiction);

            switch (frequencyOfPaymentAssociatedWithThisFiling)
            {
                case "Quarterly":
                // Semi-Weekly deposits share the quarterly return path.
                case "Semi-Weekly":
                    ret.ReportingPeriodStart = DTGetFirstDayOfQuarter(periodEndDateOfMostRecentFiling);

                    // Liability after the last filed end through the quarter end decides whether
                    // this quarter or the next one is reported.
                    if (payrollViewer.GetPaymentLiability(new TypeJur("Withholding", tj.Jurisdiction),
                                                                    periodEndDateOfMostRecentFiling.AddDays(1),
                                                                    DTGetLastDayOfQuarter(ret.ReportingPeriodStart)) <= 0)
                    {
                        ret.ReportingPeriodStart = DTGetFirstDayOfNextQuarter(ret.ReportingPeriodStart);
                    }

                    ret.ReportingPeriodEnd = DTGetLastDayOfQuarter(ret.ReportingPeriodStart);
                    // Quarterly returns are due on day 25 of the month after the quarter end.
                    ret.FilingDueDateUTC = DTGetDayOfNextMonth(ret.ReportingPeriodEnd, 25);
                    ret.FilingFrequency = "Quarterly";
                    ret.ReportingPeriodName = DTGetQuarterNameWithSuffixAndYear(ret.ReportingPeriodEnd);
                    break;
                case "Monthly":
                    ret.ReportingPeriodStart = DTGetFirstDayOfMonth(periodEndDateOfMostRecentFiling);

                    // Same one-step test for a single month: zero or negative liability moves the
                    // period to the following month.
                    if (payrollViewer.GetPaymentLiability(new TypeJur("Withholding", tj.Jurisdiction),
                                                                    periodEndDateOfMostRecentFiling.AddDays(1),
                                                                    DTGetLastDayOfMonth(ret.ReportingPeriodStart)) <= 0)
                    {
                        ret.ReportingPeriodStart = DTGetFirstDayOfNextMonth(ret.ReportingPeriodStart);
                    }

                    ret.ReportingPeriodEnd = DTGetLastDayOfMonth(ret.ReportingPeriodStart);
                    // Sets the usual 25th-of-next-month date, which the January rule below may
                    // override.
                    ret.FilingDueDateUTC = DTGetDayOfNextMonth(ret.ReportingPeriodEnd, 25);

                    // A period ending in January is due February 23 of the same year instead of
                    // February 25.
                    if (ret.ReportingPeriodEnd.Month == 1)
                        ret.FilingDueDateUTC = new DateTime(ret.ReportingPeriodEnd.Year, 2, 23);

                    ret.FilingFrequency = "Monthly";
                    ret.ReportingPeriodName = "Monthly";
                    break;
                default:
                    break;
            }

            return ret;
        }
    }
}
