/*
 * Calculates the next Illinois unemployment return for quarterly or monthly payment frequencies.
 * With no prior filing, it treats the most recent quarter end before the current month as the last
 * filed end. It reads a due-date hint from the filing information that can pin the quarterly due
 * day. Quarters are skipped when no earnings appear after the last filed end, and months when
 * unemployment liability is not positive. A missing filing-information lookup raises an exception
 * instead of returning null.
 */
using System;
using System.Linq;

namespace Syvetix.EFP.DeadlineCalculator.FilingWorkers.StateWorkers
{
    class ILUnemploymentFilingWorker : FilingWorker
    {
        /// <summary>
        /// True only for US-IL with the exact type Unemployment.
        /// </summary>
        public override bool SupportsTJ(TypeJur tj)
        {
            if (tj.Jurisdiction == "US-IL" && 
                (tj.Type == "Unemployment")
                )
            {
                return true;
            }

            return false;
        }

        protected override FilingWorkerCalculations GetFilingWorkerCalculations(TypeJur tj, string frequencyOfPaymentAssociatedWithThisFiling, DateTime periodEndDateOfMostRecentFiling, DateTime lastCheckDate)
        {
            if (periodEndDateOfMostRecentFiling == DateTime.MinValue)
            {
                // Each month maps to the end of the previous calendar quarter. In May the last
                // filed end becomes March 31 of this year, and in January to March it becomes
                // December 31 of the prior year.
                switch (DateTime.Now.Month)
                {
                    case 1:
                    case 2:
                    case 3:
                        periodEndDateOfMostRecentFiling = new DateTime(DateTime.Now.Year - 1, 12, 31);
                        break;
                    case 4:
                    case 5:
                    case 6:
                        periodEndDateOfMostRecentFiling = new DateTime(DateTime.Now.Year, 3, 31);
                        break;
                    case 7:
                    case 8:
                    case 9:
                        periodEndDateOfMostRecentFiling = new DateTime(DateTime.Now.Year, 6, 30);
                        break;
                    case 10:
                    case 11:
                    case 12:
                        periodEndDateOfMostRecentFiling = new DateTime(DateTime.Now.Year, 9, 30);
                        break;
                }
            }

            // ret is built before the lookup but only returned once a frequency case has filled
            // it.
            FilingWorkerCalculations ret = new FilingWorkerCalculations();
            EFiling atlasFiling = Main.GetSpecificAtlasFilingInformationFor(tj, frequencyOfPaymentAssociatedWithThisFiling);
            // Unlike a plain null return, a missing lookup stops the caller with an exception
            // whose message names the type, jurisdiction and frequency.
            if (atlasFiling == null)
                throw new Exception("The deadline calculator was asked to calculate upcoming deadlines for " + tj.ToString() + " with a payment frequency of '" + frequencyOfPaymentAssociatedWithThisFiling + "' (null is an okay value for payment frequency).  Unfortunately, when I went to atlas to get information about this E-Filing, atlas didn't have any idea what I was talking about.  Without any information at all from atlas, I can't perform any deadline calcualtions.");

            // A missing StateDueDate is filled with January 1, and because its day is 1 the
            // fixed-day rule below stays off.
            if (atlasFiling.StateDueDate == null)
                atlasFiling.StateDueDate = new DateTime(periodEndDateOfMostRecentFiling.Year, 1, 1);

            // Any day above 1 is read as a fixed deadline day. A StateDueDate on the 20th, for
            // example, passes 20 to DTSetDay for the quarterly due date.
            bool isDateNumericFixed = (atlasFiling.StateDueDate.Value.Day > 1); //If the day of the month is greater than 1, we're fixing that to be the day of the month of the deadline.

            switch (frequencyOfPaymentAssociatedWithThisFiling)
            {
                case "Quarterly":
                    ret.ReportingPeriodStart = DTGetFirstDayOfQuarter(periodEndDateOfMostRecentFiling);

                    // The quarterly path asks HasEarningsBetween for the jurisdiction instead of
                    // summing liability; a false answer moves one quarter later.
                    if (payrollViewer.HasEarningsBetween(tj.Jurisdiction, periodEndDateOfMostRecentFiling.AddDays(1), DTGetLastDayOfQuarter(ret.ReportingPeriodStart))
                        == false)
                    {
                        ret.ReportingPeriodStart = DTGetFirstDayOfNextQuarter(ret.ReportingPeriodStart);
                    }

                    ret.ReportingPeriodEnd = DTGetLastDayOfQuarter(ret.ReportingPeriodStart);
                    ret.FilingDueDateUTC = DTGetLastDayOfNextMonth(ret.ReportingPeriodEnd);
                    // The fixed day is applied only on the quarterly path, after the default due
                    // date has been computed.
                    if (isDateNumericFixed)
                        ret.FilingDueDateUTC = DTSetDay(ret.FilingDueDateUTC, atlasFiling.StateDueDate.Value.Day);
                    ret.ReportingPeriodName = DTGetQuarterNameWithSuffixAndYear(ret.ReportingPeriodEnd);
                    ret.FilingFrequency = "Quarterly";

                    break;
                case "Monthly":
                    ret.ReportingPeriodStart = DTGetFirstDayOfMonth(periodEndDateOfMostRecentFiling);

                    // The monthly path instead checks positive liability under the Unemployment
                    // type for the jurisdiction.
                    if (payrollViewer.GetPaymentLiability(new TypeJur("Unemployment", tj.Jurisdiction),
                                                                    periodEndDateOfMostRecentFiling.AddDays(1),
                                                                    DTGetLastDayOfMonth(ret.ReportingPeriodStart)) <= 0)
                    {
                        ret.ReportingPeriodStart = DTGetFirstDayOfNextMonth(ret.ReportingPeriodStart);
                    }

                    ret.ReportingPeriodEnd = DTGetLastDayOfMonth(ret.ReportingPeriodStart);

                    // For a month ending March, June, September or December, the start is widened
                    // to the quarter start while the frequency and name stay Monthly. A June
                    // period therefore spans from the quarter start to the end of June.
                    if (ret.ReportingPeriodEnd.Month % 3 == 0)
                        ret.ReportingPeriodStart = DTGetFirstDayOfQuarter(ret.ReportingPeriodEnd);

                    // Monthly due dates use DTGetLastDayOfNextMonth, not day 15, and ignore
                    // StateDueDate.
                    ret.FilingDueDateUTC = DTGetLastDayOfNextMonth(ret.ReportingPeriodEnd);

                    ret.FilingFrequency = "Monthly";
                    ret.ReportingPeriodName = "Monthly";
                    break;
                default:
                    return null; //We can't figure out the reporting period.
            }

            // TJ is set only after a frequency case has succeeded.
            ret.TJ = new TypeJur(tj.Type, tj.Jurisdiction);

            return ret;
        }
    }
}
