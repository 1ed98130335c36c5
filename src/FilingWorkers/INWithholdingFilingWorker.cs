/*
 * Computes the next Indiana withholding filing deadline for a given payment frequency. SupportsTJ
 * accepts US-IN with the plain, monthly or quarterly withholding types.
 * GetFilingWorkerCalculations requires an atlas record, then picks a year, quarter or month by
 * frequency, starting from the one that contains the last period end. It moves ahead one period
 * when payroll shows no withholding liability in what remains of that one, then sets the due date
 * and name from the chosen period's end. An unknown frequency or a missing atlas record gives null
 * rather than an error.
 */
using System;
using Syvetix.EFP.Common;
using Syvetix.EFP.Common.Atlas;

namespace Syvetix.EFP.DeadlineCalculator.FilingWorkers
{
    class INWithholdingFilingWorker : FilingWorker
    {
        /// <summary>
        /// Both comparisons are exact and case-sensitive, and annual withholding is not in the
        /// list, so it falls through to false.
        /// </summary>
        public override bool SupportsTJ(TypeJur tj)
        {
            if (tj.Jurisdiction == "US-IN")
                if (tj.Type == Types.Withholding.Name || tj.Type == Types.MonthlyWithholding.Name || tj.Type == Types.QuarterlyWithholding.Name)
                    return true;
            return false;
        }

        /// <summary>
        /// The worker will examine the passed in information to provide back
        /// a filing worker calculations object that has the appropriate deadline information.
        /// </summary>
        protected override FilingWorkerCalculations GetFilingWorkerCalculations(TypeJur tj, string frequencyOfPaymentAssociatedWithThisFiling, DateTime periodEndDateOfMostRecentFiling, DateTime lastCheckDate)
        {
            // With no prior filing, the period end becomes January 1 of the current year. Each
            // branch then starts from the year, quarter or month containing that day and checks
            // liability from January 2.
            if (periodEndDateOfMostRecentFiling == DateTime.MinValue)
                periodEndDateOfMostRecentFiling = new DateTime(DateTime.Now.Year, 1, 1);

            // The atlas record's fields are not read here; it only gates the calculation, so a
            // type and frequency that atlas does not know yields null.
            EFiling atlasInfo = Main.GetSpecificAtlasFilingInformationFor(tj, frequencyOfPaymentAssociatedWithThisFiling);
            if (atlasInfo == null)
                return null;

            FilingWorkerCalculations result = new FilingWorkerCalculations();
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
                        // Liability is always queried under the plain withholding type, whichever
                        // withholding type was passed. The window runs from the day after the last
                        // period end to December 31 of that year, and a total of zero or less
                        // moves the filing to the next year. When the last period end is December
                        // 31, the window starts after it ends and so covers no day of that year.
                        if (payrollViewer.GetPaymentLiability(new TypeJur(Types.Withholding.Name, tj.Jurisdiction), periodEndDateOfMostRecentFiling.AddDays(1), result.ReportingPeriodStart.DTGetLastDayOfYear()) <= 0)
                            result.ReportingPeriodStart = result.ReportingPeriodStart.DTGetFirstDayOfNextYear();

                        result.ReportingPeriodEnd = result.ReportingPeriodStart.DTGetLastDayOfYear();
                        // Example: a period ending December 31 of year Y is due January 31 of Y+1.
                        result.FilingDueDateUTC = new DateTime(result.ReportingPeriodEnd.Year + 1, 1, 31);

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

                        // Same skip rule per quarter. With a last period end of March 31, the
                        // start is January 1 and the window runs from April 1 to March 31,
                        // covering no day of that quarter.
                        result.ReportingPeriodStart = periodEndDateOfMostRecentFiling.DTGetFirstDayOfQuarter();
                        if (payrollViewer.GetPaymentLiability(new TypeJur(Types.Withholding.Name, tj.Jurisdiction), periodEndDateOfMostRecentFiling.AddDays(1), result.ReportingPeriodStart.DTGetLastDayOfQuarter()) <= 0)
                            result.ReportingPeriodStart = result.ReportingPeriodStart.DTGetFirstDayOfNextQuarter();

                        result.ReportingPeriodEnd = result.ReportingPeriodStart.DTGetLastDayOfQuarter();
                        // Due on the last day of the month after the quarter, so a quarter ending
                        // June 30 is due July 31.
                        result.FilingDueDateUTC = result.ReportingPeriodEnd.DTGetLastDayOfNextMonth();

                        result.FilingFrequency = PaymentFrequencies.Quarterly.Name;
                        result.ReportingPeriodName = result.ReportingPeriodEnd.DTGetQuarterNameWithSuffixAndYear();

                        #endregion
                        break;
                    }

                /*******************************
                 Monthly / "Early"
                 *******************************/
                case "Early":
                // The "Early" frequency string shares this branch and is reported as Monthly, so
                // FilingFrequency never carries "Early".
                case PaymentFrequencies.Monthly.Name:
                    {
                        #region Monthly
                        result.ReportingPeriodStart = periodEndDateOfMostRecentFiling.DTGetFirstDayOfMonth();
                        if (payrollViewer.GetPaymentLiability(new TypeJur(Types.Withholding.Name, tj.Jurisdiction), periodEndDateOfMostRecentFiling.AddDays(1), result.ReportingPeriodStart.DTGetLastDayOfMonth()) <= 0)
                            result.ReportingPeriodStart = result.ReportingPeriodStart.DTGetFirstDayOfNextMonth();

                        result.ReportingPeriodEnd = result.ReportingPeriodStart.DTGetLastDayOfMonth();
                        // Due 30 calendar days after the month ends rather than on a fixed day. A
                        // January period ending on the 31st is due March 2, or March 1 in a leap
                        // year; Date drops any time part.
                        result.FilingDueDateUTC = result.ReportingPeriodEnd.AddDays(30).Date;

                        result.FilingFrequency = PaymentFrequencies.Monthly.Name;
                        // Monthly periods are named by the frequency alone, with no month or year.
                        result.ReportingPeriodName = PaymentFrequencies.Monthly.Name;

                        #endregion
                        break;
                    }

                default:
                    // Any other frequency, quarter-monthly included, yields null.
                    return null;
            }

            return result;
        }
    }
}
