/*
 * Computes the next Missouri withholding filing deadline by payment frequency. SupportsTJ claims
 * US-MO for the plain, monthly and quarterly withholding types. GetFilingWorkerCalculations first
 * confirms that atlas has a record for the type and frequency. It then picks the year, quarter or
 * month that follows the last filed period, moving ahead one period when payroll shows no
 * withholding liability in what remains of the current one. Quarter-monthly payers are filed
 * monthly, and a month that closes a quarter takes the quarterly due date and name; unsupported
 * frequencies and a missing atlas record return null.
 */
using System;
using Syvetix.EFP.Common;
using Syvetix.EFP.Common.Atlas;

namespace Syvetix.EFP.DeadlineCalculator.FilingWorkers
{
    class MOWithholdingFilingWorker : FilingWorker
    {

        /// <summary>
        /// Determines if this type of filing is for Missouri based
        /// government aggregated withholding wages.
        /// </summary>
        public override bool SupportsTJ(TypeJur tj)
        {
            // Exact, case-sensitive matches on both values; annual withholding is not claimed
            // here.
            if (tj.Jurisdiction == "US-MO")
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
            // Without a prior filing, the period end falls back to January 1 of the current year,
            // so the first period considered is the one containing that day.
            if (periodEndDateOfMostRecentFiling == DateTime.MinValue)
                periodEndDateOfMostRecentFiling = new DateTime(DateTime.Now.Year, 1, 1);

            // Only whether atlas returns a record matters here; none of its fields feed the dates
            // below.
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
                        // The liability query always uses the plain withholding type for this
                        // jurisdiction. It covers the day after the last period end through
                        // December 31 of that year, and a total of zero or less moves the filing
                        // to the following year.
                        if (payrollViewer.GetPaymentLiability(new TypeJur(Types.Withholding.Name, tj.Jurisdiction), periodEndDateOfMostRecentFiling.AddDays(1), result.ReportingPeriodStart.DTGetLastDayOfYear()) <= 0)
                            result.ReportingPeriodStart = result.ReportingPeriodStart.DTGetFirstDayOfNextYear();

                        result.ReportingPeriodEnd = result.ReportingPeriodStart.DTGetLastDayOfYear();

                        // Due January 31 of the year after the period.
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
                        result.ReportingPeriodStart = periodEndDateOfMostRecentFiling.DTGetFirstDayOfQuarter();
                        // Same skip per quarter: the window ends on the last day of the quarter
                        // containing the last period end.
                        if (payrollViewer.GetPaymentLiability(new TypeJur(Types.Withholding.Name, tj.Jurisdiction), periodEndDateOfMostRecentFiling.AddDays(1), result.ReportingPeriodStart.DTGetLastDayOfQuarter()) <= 0)
                            result.ReportingPeriodStart = result.ReportingPeriodStart.DTGetFirstDayOfNextQuarter();

                        result.ReportingPeriodEnd = result.ReportingPeriodStart.DTGetLastDayOfQuarter();
                        // Example: a quarter ending September 30 is due October 31.
                        result.FilingDueDateUTC = result.ReportingPeriodEnd.DTGetLastDayOfNextMonth();

                        result.FilingFrequency = PaymentFrequencies.Quarterly.Name;
                        result.ReportingPeriodName = result.ReportingPeriodEnd.DTGetQuarterNameWithSuffixAndYear();
                        #endregion
                        break;
                    }

                /*******************************
                 Monthly / Quarter-Monthly
                 *******************************/
                case PaymentFrequencies.QuarterMonthly.Name:
                // Quarter-monthly filers share the monthly branch, and the result reports Monthly
                // as its frequency rather than quarter-monthly.
                case PaymentFrequencies.Monthly.Name:
                    {
                        #region Monthly
                        result.ReportingPeriodStart = periodEndDateOfMostRecentFiling.DTGetFirstDayOfMonth();
                        if (payrollViewer.GetPaymentLiability(new TypeJur(Types.Withholding.Name, tj.Jurisdiction), periodEndDateOfMostRecentFiling.AddDays(1), result.ReportingPeriodStart.DTGetLastDayOfMonth()) <= 0)
                            result.ReportingPeriodStart = result.ReportingPeriodStart.DTGetFirstDayOfNextMonth();

                        result.ReportingPeriodEnd = result.ReportingPeriodStart.DTGetLastDayOfMonth();
                        // Ordinary months are due on the 15th of the next month, so an April
                        // period is due May 15.
                        result.FilingDueDateUTC = result.ReportingPeriodEnd.DTGetDayOfNextMonth(15);

                        result.FilingFrequency = PaymentFrequencies.Monthly.Name;
                        result.ReportingPeriodName = PaymentFrequencies.Monthly.Name;

                        //Quarterly
                        if (result.ReportingPeriodEnd.Month % 3 == 0)
                        {
                            // Months 3, 6, 9 and 12 close a quarter. Their due date moves to the
                            // last day of the next month and their name becomes the quarter's, so
                            // a March period is due April 30 instead of April 15.
                            result.FilingDueDateUTC = result.ReportingPeriodEnd.DTGetLastDayOfNextMonth().Date;
                            result.ReportingPeriodName =  result.ReportingPeriodEnd.DTGetQuarterNameWithSuffixAndYear();
                        }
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
