/*
 * Works out the next Alabama withholding return for a given payment frequency, starting from the
 * period that holds the last filed period end. GetFilingWorkerCalculations takes that month or
 * quarter and moves one period ahead when payrollViewer reports no positive withholding liability
 * between the following day and the period end. It then fills in the end date, due date, frequency
 * label and period name. A monthly period that closes a calendar quarter is turned into a
 * quarterly return.
 */
using System;

namespace Syvetix.EFP.DeadlineCalculator.FilingWorkers
{
    class ALWithholdingFilingWorker : FilingWorker
    {
        /// <summary>
        /// True only for jurisdiction US-AL paired with one of the three listed withholding type
        /// names; the string comparisons are case-sensitive.
        /// </summary>
        public override bool SupportsTJ(TypeJur tj)
        {
            if (tj.Jurisdiction == "US-AL" &&
                (tj.Type == "Withholding" ||
                 tj.Type == "Monthly Withholding" ||
                 tj.Type == "Quarterly Withholding"))
            {
                return true;
            }

            return false;
        }

        protected override FilingWorkerCalculations GetFilingWorkerCalculations(TypeJur tj, string frequencyOfPaymentAssociatedWithThisFiling, DateTime periodEndDateOfMostRecentFiling, DateTime lastCheckDate)
        {
            // With no earlier filing on record, January 1 of the current year is used as the last
            // period end, so the liability window checked below begins on January 2.
            if (periodEndDateOfMostRecentFiling == DateTime.MinValue)
            {
                periodEndDateOfMostRecentFiling = new DateTime(DateTime.Now.Year, 1, 1);
            }

            // A null lookup means no calculation is produced for this frequency.
            EFiling atlasFiling = Main.GetSpecificAtlasFilingInformationFor(tj, frequencyOfPaymentAssociatedWithThisFiling);

            if (atlasFiling == null)
                return null;

            FilingWorkerCalculations ret = new FilingWorkerCalculations();
            ret.TJ = new TypeJur(tj.Type, tj.Jurisdiction);

            switch (frequencyOfPaymentAssociatedWithThisFiling)
            {
                case "Quarterly":
                    ret.ReportingPeriodStart = DTGetFirstDayOfQuarter(periodEndDateOfMostRecentFiling);

                    // Liability is queried under the plain Withholding type even when tj carries
                    // the Monthly or Quarterly variant name.
                    if (payrollViewer.GetPaymentLiability(new TypeJur("Withholding", tj.Jurisdiction),
                                                                    periodEndDateOfMostRecentFiling.AddDays(1),
                                                                    DTGetLastDayOfQuarter(ret.ReportingPeriodStart)) <= 0)
                    {
                        // Only one step ahead is taken; the next quarter is not checked again.
                        ret.ReportingPeriodStart = DTGetFirstDayOfNextQuarter(ret.ReportingPeriodStart);
                    }

                    ret.ReportingPeriodEnd = DTGetLastDayOfQuarter(ret.ReportingPeriodStart);
                    ret.FilingDueDateUTC = DTGetLastDayOfNextMonth(ret.ReportingPeriodEnd);
                    ret.FilingFrequency = "Quarterly";
                    ret.ReportingPeriodName = DTGetQuarterNameWithSuffixAndYear(ret.ReportingPeriodEnd);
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
                    ret.FilingDueDateUTC = DTGetDayOfNextMonth(ret.ReportingPeriodEnd, 15);
                    ret.FilingFrequency = "Monthly";
                    ret.ReportingPeriodName = "Monthly";

                    //Extra handling for a monthly reporting period that falls into a quarterly reporting requirement...
                    if (ret.ReportingPeriodEnd.Month % 3 == 0)
                    {
                        // Month % 3 is zero only for March, June, September and December. A period
                        // ending June 30, for example, is widened back to the quarter start and
                        // gets the quarterly due date and a quarter name instead of Monthly.
                        ret.ReportingPeriodStart = DTGetFirstDayOfQuarter(ret.ReportingPeriodEnd);
                        ret.FilingDueDateUTC = DTGetLastDayOfNextMonth(ret.ReportingPeriodEnd);
                        ret.FilingFrequency = "Quarterly";
                        ret.ReportingPeriodName = DTGetQuarterNameWithSuffixAndYear(ret.ReportingPeriodEnd);
                    }

                    break;
                default:
                    return null; //We can't figure out the reporting period.
            }

            return ret;
        }
    }
}
