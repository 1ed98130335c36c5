/*
 * Computes the next withholding return for the St. Bernard City jurisdiction in Ohio from the last
 * filed period end and the payment frequency. A quarter or month is chosen, starting with the one
 * containing that end date and moving one period later when payrollViewer shows no positive
 * liability after it. The due date, frequency label and name follow from the chosen period.
 * Frequencies other than Quarterly and Monthly give null.
 */
using System;

namespace Syvetix.EFP.DeadlineCalculator.FilingWorkers
{
    class OHStBernardWithholdingFilingWorker : FilingWorker
    {
        public override bool SupportsTJ(TypeJur tj)
        {
            // True only when tj equals the Withholding type for US-OH-St.BernardCity under
            // TypeJur's == operator.
            return (tj == new TypeJur("Withholding", "US-OH-St.BernardCity"));
        }

        protected override FilingWorkerCalculations GetFilingWorkerCalculations(TypeJur tj, string frequencyOfPaymentAssociatedWithThisFiling, DateTime periodEndDateOfMostRecentFiling, DateTime lastCheckDate)
        {
            // No recorded filing means January 1 of the current year is treated as the last period
            // end.
            if (periodEndDateOfMostRecentFiling == DateTime.MinValue)
                periodEndDateOfMostRecentFiling = new DateTime(DateTime.Now.Year, 1, 1);

            // A null lookup ends the calculation with null.
            EFiling atlasFiling = Main.GetSpecificAtlasFilingInformationFor(tj, frequencyOfPaymentAssociatedWithThisFiling);

            if (atlasFiling == null)
                return null;

            FilingWorkerCalculations ret = new FilingWorkerCalculations();
            ret.TJ = new TypeJur(tj.Type, tj.Jurisdiction);

            switch (frequencyOfPaymentAssociatedWithThisFiling)
            {
                case "Quarterly":
                    // Starts from the quarter holding the last filed end date.
                    ret.ReportingPeriodStart = DTGetFirstDayOfQuarter(periodEndDateOfMostRecentFiling);

                    //This next check is here because the quarter start date we got above may or may not be in a reporting period.
                    //If this quarter has no activity at all, we need to check the next quarter.
                    if (payrollViewer.GetPaymentLiability(new TypeJur("Withholding", tj.Jurisdiction),
                                                                    periodEndDateOfMostRecentFiling.AddDays(1),
                                                                    DTGetLastDayOfQuarter(ret.ReportingPeriodStart)) <= 0)
                    {
                        // Advances exactly one quarter, without a further liability check.
                        ret.ReportingPeriodStart = DTGetFirstDayOfNextQuarter(ret.ReportingPeriodStart);
                    }

                    ret.ReportingPeriodEnd = DTGetLastDayOfQuarter(ret.ReportingPeriodStart);
                    // Quarterly due date: the result of DTGetLastDayOfNextMonth for the quarter
                    // end.
                    ret.FilingDueDateUTC = DTGetLastDayOfNextMonth(ret.ReportingPeriodEnd);
                    ret.FilingFrequency = "Quarterly";
                    ret.ReportingPeriodName = DTGetQuarterNameWithSuffixAndYear(ret.ReportingPeriodEnd);
                    break;
                case "Monthly":
                    ret.ReportingPeriodStart = DTGetFirstDayOfMonth(periodEndDateOfMostRecentFiling);

                    // Sums liability from the day after the last filed end to the month end; zero
                    // or less moves to the next month.
                    if (payrollViewer.GetPaymentLiability(new TypeJur("Withholding", tj.Jurisdiction),
                                                                    periodEndDateOfMostRecentFiling.AddDays(1),
                                                                    DTGetLastDayOfMonth(ret.ReportingPeriodStart)) <= 0)
                    {
                        ret.ReportingPeriodStart = DTGetFirstDayOfNextMonth(ret.ReportingPeriodStart);
                    }

                    ret.ReportingPeriodEnd = DTGetLastDayOfMonth(ret.ReportingPeriodStart);
                    // Monthly returns are due on the 15th of the next month.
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
