/*
 * Maps each Illinois withholding payment frequency onto the return that must be filed for it. The
 * two annual-style frequencies give a calendar-year return due January 31 of the next year. The
 * semi-weekly and monthly frequencies give a quarterly return. Both paths start from the period
 * holding the last filed end date and move one period ahead when payrollViewer finds no positive
 * liability after that date.
 */
using System;

namespace Syvetix.EFP.DeadlineCalculator.FilingWorkers
{
    class ILWithholdingFilingWorker : FilingWorker
    {
        public override bool SupportsTJ(TypeJur tj)
        {
            // True only for US-IL with the exact type Withholding.
            if (tj.Jurisdiction == "US-IL" &&
                (tj.Type == "Withholding"))
            {
                return true;
            }

            return false;
        }

        protected override FilingWorkerCalculations GetFilingWorkerCalculations(TypeJur tj, string frequencyOfPaymentAssociatedWithThisFiling, DateTime periodEndDateOfMostRecentFiling, DateTime lastCheckDate)
        {
            // Lacking a prior filing, January 1 of this year is used as the last filed period end.
            if (periodEndDateOfMostRecentFiling == DateTime.MinValue)
            {
                periodEndDateOfMostRecentFiling = new DateTime(DateTime.Now.Year, 1, 1);
            }

            // A null lookup stops the calculation with a null result.
            EFiling atlasFiling = Main.GetSpecificAtlasFilingInformationFor(tj, frequencyOfPaymentAssociatedWithThisFiling);

            if (atlasFiling == null)
                return null;

            FilingWorkerCalculations ret = new FilingWorkerCalculations();
            ret.TJ = new TypeJur(tj.Type, tj.Jurisdiction);

            switch (frequencyOfPaymentAssociatedWithThisFiling)
            {
                // Both labels share one path, and the result always reports Annual as its filing
                // frequency.
                case "Annual":
                case "Monthly / Annual Return":
                    ret.ReportingPeriodStart = DTGetFirstDayOfYear(periodEndDateOfMostRecentFiling);

                    // The liability window runs from the day after the last filed end to the last
                    // day of that year.
                    if (payrollViewer.GetPaymentLiability(new TypeJur("Withholding", tj.Jurisdiction),
                                                                    periodEndDateOfMostRecentFiling.AddDays(1),
                                                                    DTGetLastDayOfYear(ret.ReportingPeriodStart)) <= 0)
                    {
                        // One year forward only; the following year is not tested for liability.
                        ret.ReportingPeriodStart = DTGetFirstDayOfNextYear(ret.ReportingPeriodStart);
                    }

                    ret.ReportingPeriodEnd = DTGetLastDayOfYear(ret.ReportingPeriodStart);
                    ret.FilingDueDateUTC = new DateTime(ret.ReportingPeriodEnd.Year + 1, 1, 31);
                    ret.FilingFrequency = "Annual";
                    ret.ReportingPeriodName = ret.ReportingPeriodEnd.Year.ToString();
                    break;
                case "Semi-Weekly":
                case "Monthly":
                case "Monthly / Quarterly Return":
                    // The payment schedule only decides which return applies: all three of these
                    // labels produce a Quarterly result built around the quarter holding the last
                    // filed end date.
                    ret.ReportingPeriodStart = DTGetFirstDayOfQuarter(periodEndDateOfMostRecentFiling);

                    // Zero or negative withholding liability after the last filed end moves the
                    // result one quarter later.
                    if (payrollViewer.GetPaymentLiability(new TypeJur("Withholding", tj.Jurisdiction),
                                                                    periodEndDateOfMostRecentFiling.AddDays(1),
                                                                    DTGetLastDayOfQuarter(ret.ReportingPeriodStart)) <= 0)                    {
                        ret.ReportingPeriodStart = DTGetFirstDayOfNextQuarter(ret.ReportingPeriodStart);
                    }

                    ret.ReportingPeriodEnd = DTGetLastDayOfQuarter(ret.ReportingPeriodStart);
                    // The quarterly due date comes from DTGetLastDayOfNextMonth applied to the
                    // quarter end.
                    ret.FilingDueDateUTC = DTGetLastDayOfNextMonth(ret.ReportingPeriodEnd);
                    ret.FilingFrequency = "Quarterly";
                    ret.ReportingPeriodName = DTGetQuarterNameWithSuffixAndYear(ret.ReportingPeriodEnd);
                    break;
                default:
                    return null; //We can't figure out the reporting period.
            }

            return ret;
        }
    }
}
