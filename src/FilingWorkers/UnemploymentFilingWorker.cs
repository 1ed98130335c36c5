/*
 * Computes the next unemployment filing deadline from the atlas record's default frequency; the
 * frequency passed in is used only to look that record up. SupportsTJ accepts four unemployment
 * types, in any case and for any jurisdiction. GetFilingWorkerCalculations defaults a missing last
 * period end to the most recently completed quarter and throws if atlas has no record. For the
 * state unemployment types it then picks the next quarter or year, skipping one when payroll shows
 * no earnings in the rest of the current one. The due date follows a standard rule unless the
 * atlas state due date falls after the 1st of a month, in which case its day, or its month and
 * day, replace it.
 */
using System;
using System.Linq;
using Syvetix.EFP.Common;
using Syvetix.EFP.Common.Atlas;

namespace Syvetix.EFP.DeadlineCalculator.FilingWorkers
{
    class UnemploymentFilingWorker : FilingWorker
    {
        /// <summary>
        /// Type names are matched case-insensitively against this list in SupportsTJ; jurisdiction
        /// is not checked at all.
        /// </summary>
        string[] typesSupported = { Types.Unemployment.Name, Types.FederalUnemployment.Name, Types.UnemploymentWithholding.Name, Types.AnnualUnemploymentWithholding.Name };

        public override bool SupportsTJ(TypeJur tj)
        {
            foreach (string supportedType in typesSupported)
            {
                if (supportedType.ToUpper() == tj.Type.ToUpper())
                    return true;
            }
            return false;
        }

        /// <summary>
        /// The worker will examine the passed in information to provide back
        /// a filing worker calculations object that has the appropriate deadline information.
        /// </summary>
        protected override FilingWorkerCalculations GetFilingWorkerCalculations(TypeJur tj, string frequencyOfPaymentAssociatedWithThisFiling, DateTime periodEndDateOfMostRecentFiling, DateTime lastCheckDate)
        {
            //Default the date to run on quarterly boundary
            if (periodEndDateOfMostRecentFiling == DateTime.MinValue)
            {
                // Falls back to the end of the quarter before the current one. In May the last
                // period end becomes March 31 of this year, and from January to March it becomes
                // December 31 of last year.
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
                    // The default label only shares the October to December case, since DateTime
                    // months always lie between 1 and 12.
                    default:
                        periodEndDateOfMostRecentFiling = new DateTime(DateTime.Now.Year, 9, 30);
                        break;
                }
            }
            
            FilingWorkerCalculations result = new FilingWorkerCalculations();
            EFiling atlasInfo = Main.GetSpecificAtlasFilingInformationFor(tj, frequencyOfPaymentAssociatedWithThisFiling);
            // Unlike the withholding workers, a missing atlas record here raises an exception
            // instead of returning null.
            if (atlasInfo == null)
                throw new Exception("The deadline calculator was asked to calculate upcoming deadlines for " + tj.ToString() + " with a payment frequency of '" + frequencyOfPaymentAssociatedWithThisFiling + "' (null is an okay value for payment frequency).  Unfortunately, when I went to atlas to get information about this E-Filing, atlas didn't have any idea what I was talking about.  Without any information at all from atlas, I can't perform any deadline calcualtions.");

            //Default the state due date to 1/1 if a value is not provided
            if (!atlasInfo.StateDueDate.HasValue)
                atlasInfo.StateDueDate = new DateTime(periodEndDateOfMostRecentFiling.Year, 1, 1);

            //The rule is only followed if the date is set on the atlas filing AND it is set to a value other than 1/1
            bool hasCustomDueDate = atlasInfo.StateDueDate.Value.Day > 1;

            //Just look for earnings.
            if (
                tj.Type == Types.Unemployment.Name
                || tj.Type == Types.UnemploymentWithholding.Name || tj.Type == Types.AnnualUnemploymentWithholding.Name
                )
            {
                // The branch follows atlas's default frequency, not
                // frequencyOfPaymentAssociatedWithThisFiling. hasCustomDueDate, set above, is true
                // only for a day of 2 or more. A state due date on the 1st of any month, or the
                // January 1 default written into atlasInfo when none was set, therefore keeps the
                // regular rule.
                if (atlasInfo.DefaultFrequency == PaymentFrequencies.Quarterly.Name)
                {
                    result.ReportingPeriodStart = periodEndDateOfMostRecentFiling.DTGetFirstDayOfQuarter();
                    // Earnings are checked by jurisdiction alone, from the day after the last
                    // period end to the end of that quarter. With no earnings found, the next
                    // quarter is filed.
                    if (!payrollViewer.HasEarningsBetween(tj.Jurisdiction,
                        periodEndDateOfMostRecentFiling.AddDays(1), result.ReportingPeriodStart.DTGetLastDayOfQuarter())
                        )
                        result.ReportingPeriodStart = result.ReportingPeriodStart.DTGetFirstDayOfNextQuarter();

                    result.ReportingPeriodEnd = result.ReportingPeriodStart.DTGetLastDayOfQuarter();

                    //Regular
                    result.FilingDueDateUTC = result.ReportingPeriodEnd.DTGetLastDayOfNextMonth();
                    // Only the day is taken from the atlas date, applied to the regular due month
                    // and capped at its length. A stored day of 31 against an April due month
                    // gives April 30.
                    if (hasCustomDueDate)
                    {
                        //When we have a custom due date, manage the date so we're not rolling into the next month
                        if(atlasInfo.StateDueDate.Value.Day <= DateTime.DaysInMonth(result.FilingDueDateUTC.Year, result.FilingDueDateUTC.Month))
                            result.FilingDueDateUTC = result.FilingDueDateUTC.DTSetDay(atlasInfo.StateDueDate.Value.Day);
                        else
                            result.FilingDueDateUTC = result.FilingDueDateUTC.DTSetDay(DateTime.DaysInMonth(result.FilingDueDateUTC.Year, result.FilingDueDateUTC.Month));
                    }

                    result.ReportingPeriodName = result.ReportingPeriodEnd.DTGetQuarterNameWithSuffixAndYear();
                    result.FilingFrequency = PaymentFrequencies.Quarterly.Name;
                }
                else if (atlasInfo.DefaultFrequency == PaymentFrequencies.Annual.Name)
                {
                    result.ReportingPeriodStart = periodEndDateOfMostRecentFiling.DTGetFirstDayOfYear();
                    // Same earnings skip per year. With no earnings from the day after the last
                    // period end to December 31, the following year is filed, and its regular due
                    // date is January 31 of the year after it.
                    if (!payrollViewer.HasEarningsBetween(tj.Jurisdiction,
                        periodEndDateOfMostRecentFiling.AddDays(1), result.ReportingPeriodStart.DTGetLastDayOfYear())
                        )
                        result.ReportingPeriodStart = result.ReportingPeriodStart.DTGetFirstDayOfNextYear();

                    result.ReportingPeriodEnd = result.ReportingPeriodStart.DTGetLastDayOfYear();

                    //Regular
                    result.FilingDueDateUTC = new DateTime(result.ReportingPeriodEnd.Year + 1, 1, 31);

                    //Check Box for Custom Due Date                
                    if (hasCustomDueDate)
                    {
                        // The custom annual date uses the atlas month and day in the year after
                        // the period, capped at that month's length.
                        result.FilingDueDateUTC = new DateTime(result.ReportingPeriodEnd.Year + 1, atlasInfo.StateDueDate.Value.Month, Math.Min(atlasInfo.StateDueDate.Value.Day, DateTime.DaysInMonth(result.ReportingPeriodEnd.Year + 1, atlasInfo.StateDueDate.Value.Month)));
                    }

                    // Annual periods are named by their year alone.
                    result.ReportingPeriodName = result.ReportingPeriodEnd.Year.ToString();
                    result.FilingFrequency = PaymentFrequencies.Annual.Name;
                }
                else
                    return null;
            }
            else
                return null;



            // Overwrites the frequency set inside the branch with atlas's default string, so the
            // result carries atlas's exact text. Any type other than the three state ones,
            // including the federal type that SupportsTJ accepts, has already returned null before
            // this point.
            result.FilingFrequency = atlasInfo.DefaultFrequency;
            // TJ is assigned only after all date work, from the passed type and jurisdiction.
            result.TJ = new TypeJur(tj.Type, tj.Jurisdiction);
            return result;
        }
    }
}
