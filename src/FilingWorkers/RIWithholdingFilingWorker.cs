/*
 * Computes the next Rhode Island withholding filing deadline for annual, quarterly, monthly,
 * quarter-monthly and daily payment frequencies. SupportsTJ claims only the plain withholding type
 * for US-RI, and GetFilingWorkerCalculations requires an atlas record before building the period
 * after the last filed one. Annual, quarterly and monthly periods move ahead one step when payroll
 * shows no withholding liability left in the current one. Quarter-monthly periods use fixed day
 * boundaries and a banking-day due date that reads result.TJ, so TJ is set before the switch.
 * Daily filings run up to the last check date; unknown frequencies and a missing atlas record
 * return null.
 */
using System;
using Syvetix.EFP.Common;
using Syvetix.EFP.Common.Atlas;

namespace Syvetix.EFP.DeadlineCalculator.FilingWorkers
{
    class RIWithholdingFilingWorker : FilingWorker
    {
        public override bool SupportsTJ(TypeJur tj)
        {
            // Monthly and quarterly withholding types for US-RI are not claimed here; only an
            // exact match on both the jurisdiction and the plain type returns true.
            if (tj.Jurisdiction == "US-RI" && tj.Type == Types.Withholding.Name)
                return true;
            return false;
        }

        /// <summary>
        /// The worker will examine the passed in information to provide back
        /// a filing worker calculations object that has the appropriate deadline information.
        /// </summary>
        protected override FilingWorkerCalculations GetFilingWorkerCalculations(TypeJur tj, string frequencyOfPaymentAssociatedWithThisFiling, DateTime periodEndDateOfMostRecentFiling, DateTime lastCheckDate)
        {
            // Without a prior filing, the period end becomes January 1 of the current year.
            if (periodEndDateOfMostRecentFiling == DateTime.MinValue)
                periodEndDateOfMostRecentFiling = new DateTime(DateTime.Now.Year, 1, 1);

            EFiling atlasInfo = Main.GetSpecificAtlasFilingInformationFor(tj, frequencyOfPaymentAssociatedWithThisFiling);
            if (atlasInfo == null)
                return null;

            FilingWorkerCalculations result = new FilingWorkerCalculations();
            // Set before the switch because the quarter-monthly branch passes result.TJ to
            // DTAddBankingDays; moving this below the switch would hand that call an unset TJ.
            result.TJ = new TypeJur(tj.Type, tj.Jurisdiction);

            switch (frequencyOfPaymentAssociatedWithThisFiling)
            {
                /*******************************
                 Annual
                 *******************************/
                case PaymentFrequencies.Annual.Name:
                    {
                        #region Annual
                        result.ReportingPeriodStart = periodEndDateOfMostRecentFiling.DTGetFirstDayOfYear();
                        // Liability is summed under the plain withholding type from the day after
                        // the last period end to December 31 of that year. A total of zero or less
                        // moves the filing to the next year.
                        if (payrollViewer.GetPaymentLiability(new TypeJur(Types.Withholding.Name, tj.Jurisdiction), periodEndDateOfMostRecentFiling.AddDays(1), result.ReportingPeriodStart.DTGetLastDayOfYear()) <= 0)
                            result.ReportingPeriodStart = result.ReportingPeriodStart.DTGetFirstDayOfNextYear();

                        result.ReportingPeriodEnd = result.ReportingPeriodStart.DTGetLastDayOfYear();
                        // Due on the last day of February after the year. DaysInMonth makes that
                        // the 28th, or the 29th when the following year is a leap year.
                        result.FilingDueDateUTC = new DateTime(result.ReportingPeriodEnd.Year + 1, 2, DateTime.DaysInMonth(result.ReportingPeriodEnd.Year + 1, 2));

                        result.FilingFrequency = PaymentFrequencies.Annual.Name;
                        result.ReportingPeriodName = result.ReportingPeriodEnd.Year.ToString();
                        #endregion
                        break;
                    }

                /*******************************
                 Quarterly
                 *******************************/
                case PaymentFrequencies.Quarterly.Name:
                    {
                        #region Quarterly
                        result.ReportingPeriodStart = periodEndDateOfMostRecentFiling.DTGetFirstDayOfQuarter();
                        // Same skip per quarter, over the rest of the quarter containing the last
                        // period end.
                        if (payrollViewer.GetPaymentLiability(new TypeJur(Types.Withholding.Name, tj.Jurisdiction), periodEndDateOfMostRecentFiling.AddDays(1), result.ReportingPeriodStart.DTGetLastDayOfQuarter()) <= 0)
                            result.ReportingPeriodStart = result.ReportingPeriodStart.DTGetFirstDayOfNextQuarter();

                        result.ReportingPeriodEnd = result.ReportingPeriodStart.DTGetLastDayOfQuarter();

                        // Example: a quarter ending March 31 is due April 30.
                        result.FilingDueDateUTC = result.ReportingPeriodEnd.DTGetLastDayOfNextMonth();

                        result.FilingFrequency = PaymentFrequencies.Quarterly.Name;
                        result.ReportingPeriodName = result.ReportingPeriodEnd.DTGetQuarterNameWithSuffixAndYear();
                        #endregion
                        break;
                    }

                /*******************************
                 Monthly
                 *******************************/
                case PaymentFrequencies.Monthly.Name:
                    {
                        #region Monthly
                        result.ReportingPeriodStart = periodEndDateOfMostRecentFiling.DTGetFirstDayOfMonth();
                        // Same skip per month: no liability between the day after the last period
                        // end and the end of its month moves the filing to the next month.
                        if (payrollViewer.GetPaymentLiability(new TypeJur(Types.Withholding.Name, tj.Jurisdiction), periodEndDateOfMostRecentFiling.AddDays(1), result.ReportingPeriodStart.DTGetLastDayOfMonth()) <= 0)
                            result.ReportingPeriodStart = result.ReportingPeriodStart.DTGetFirstDayOfNextMonth();

                        result.ReportingPeriodEnd = result.ReportingPeriodStart.DTGetLastDayOfMonth();
                        // Ordinary months are due on the 20th of the following month.
                        result.FilingDueDateUTC = result.ReportingPeriodEnd.DTGetDayOfNextMonth(20);

                        result.FilingFrequency = PaymentFrequencies.Monthly.Name;
                        // The name stays Monthly for every month, quarter-end ones included. Just
                        // below, months 3, 6, 9 and 12 swap the 20th for the last day of the next
                        // month, so a June period is due July 31.
                        result.ReportingPeriodName = PaymentFrequencies.Monthly.Name;

                        //Quarterly
                        if (result.ReportingPeriodEnd.Month % 3 == 0)
                            result.FilingDueDateUTC = result.ReportingPeriodEnd.DTGetLastDayOfNextMonth().Date;

                        #endregion
                        break;
                    }

                /*******************************
                 Quarter-Monthly
                 *******************************/
                case PaymentFrequencies.QuarterMonthly.Name:
                    {
                        #region Quarter Monthly
                        // Quarter-monthly periods use fixed day bounds. Starts fall on days 1, 8,
                        // 16 or 23, and ends on days 7, 15, 22 or the last day of the month, each
                        // looked up with DTGetNextDayInDays from the last period end.
                        result.ReportingPeriodStart = periodEndDateOfMostRecentFiling.DTGetNextDayInDays(new int[] { 1, 8, 16, 23 }, false);
                        // The month length in the end list comes from the start computed on the
                        // line above, so the start must be set first.
                        result.ReportingPeriodEnd = periodEndDateOfMostRecentFiling.DTGetNextDayInDays(new int[] { 7, 15, 22, DateTime.DaysInMonth(result.ReportingPeriodStart.Year, result.ReportingPeriodStart.Month) }, false);

                        // A period with no liability is passed over for the one after it.
                        if (payrollViewer.GetPaymentLiability(new TypeJur(Types.Withholding.Name, tj.Jurisdiction), periodEndDateOfMostRecentFiling.AddDays(1), result.ReportingPeriodEnd) <= 0)
                            result.ReportingPeriodStart = result.ReportingPeriodEnd.DTGetNextDayInDays(new int[] { 1, 8, 16, 23 }, false);

                        // The end is recomputed from the final start whether or not the skip moved
                        // it, and the month length again comes from the start's month.
                        result.ReportingPeriodEnd = result.ReportingPeriodStart.DTGetNextDayInDays(new int[] { 7, 15, 22, DateTime.DaysInMonth(result.ReportingPeriodStart.Year, result.ReportingPeriodStart.Month) }, false);
                        // Due three banking days after the period end, counted by DTAddBankingDays
                        // for this type and jurisdiction.
                        result.FilingDueDateUTC = result.ReportingPeriodEnd.DTAddBankingDays(3, result.TJ);

                        result.FilingFrequency = PaymentFrequencies.QuarterMonthly.Name;
                        result.ReportingPeriodName = PaymentFrequencies.QuarterMonthly.Name;

                        #endregion
                        break;
                    }

                /*******************************
                 Daily
                 *******************************/
                case "Daily":
                    {
                        #region Daily
                        // Daily filings have no liability skip. The period starts the day after
                        // the last period end and ends on the last check date with its time part
                        // removed.
                        result.ReportingPeriodStart = periodEndDateOfMostRecentFiling.AddDays(1);
                        result.ReportingPeriodEnd = new DateTime(lastCheckDate.Year, lastCheckDate.Month, lastCheckDate.Day);
                        // The due date is the day after the last check date. Unlike the period
                        // end, it is built from lastCheckDate as given, so any time part carries
                        // through.
                        result.FilingDueDateUTC = lastCheckDate.AddDays(1);

                        // Daily is matched and stored as a literal string rather than a
                        // PaymentFrequencies name.
                        result.FilingFrequency = "Daily";
                        result.ReportingPeriodName = "Daily";
                        #endregion
                        break;
                    }

                default:
                    // Any other frequency yields null.
                    return null;
            }

            return result;
        }
    }
}
