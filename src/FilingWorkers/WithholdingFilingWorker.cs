/*
 * Computes the next withholding filing deadline for jurisdictions that rely on the general rules
 * and atlas due dates. SupportsTJ turns away the plain, monthly and quarterly withholding types
 * for a listed set of states and cities, among them US-IN, US-MO and US-RI, whose workers above
 * claim some of those types. Annual withholding is still accepted for every listed jurisdiction.
 * GetFilingWorkerCalculations requires an atlas record and chooses monthly, quarterly or annual
 * handling from the type, or from atlas's default frequency for plain withholding. It skips one
 * period when payroll shows no withholding liability left in the current one, and replaces the
 * standard due date with the atlas state due date when that date is set.
 */
using System;
using System.Linq;
using Syvetix.EFP.Common;
using Syvetix.EFP.Common.Atlas;

namespace Syvetix.EFP.DeadlineCalculator.FilingWorkers
{
    class WithholdingFilingWorker : FilingWorker
    {
        /// <summary>
        /// Matched case-insensitively in SupportsTJ, but only after the jurisdiction exclusion has
        /// been checked.
        /// </summary>
        string[] typesSupported = { Types.Withholding.Name, Types.AnnualWithholding.Name, Types.QuarterlyWithholding.Name, Types.MonthlyWithholding.Name };
        /// <summary>
        /// Entries are compared exactly, including case and punctuation, against tj.Jurisdiction.
        /// </summary>
        string[] jursWithoutDefaultDueDates = { 
            "US-AL", "US-AR", "US-DC", "US-IL", "US-IN", "US-MI", "US-MO", "US-MS", "US-NC", "US-NE", "US-RI", "US-SC", "US-WI", "US-VA", "US-WV", "US-VT",
            //Cart Cities
            "US-AL-BirminghamCity", "US-OH-BlueAshCity", "US-OH-CincinnatiCity", "US-OH-MarysvilleCity", "US-OH-St.BernardCity", "US-CO-Denver", "US-OH-ClydeCity", "US-OH-FranklinCity", "US-OH-GermantownCity", 
            "US-OH-MadeiraCity", "US-OH-MiamisburgCity"
            };

        public override bool SupportsTJ(TypeJur tj)
        {
            // Only the plain, monthly and quarterly withholding types face the jurisdiction
            // exclusion; annual withholding goes straight to the type match.
            if (tj.Type == Types.Withholding.Name || tj.Type == Types.MonthlyWithholding.Name || tj.Type == Types.QuarterlyWithholding.Name)
                if (jursWithoutDefaultDueDates.Contains(tj.Jurisdiction))
                    return false;

            foreach (string supportedType in typesSupported)
            {
                if (supportedType.ToUpper() == tj.Type.ToUpper())
                    return true;
            }
            return false;
        }

        protected override FilingWorkerCalculations GetFilingWorkerCalculations(TypeJur tj, string frequencyOfPaymentAssociatedWithThisFiling, DateTime periodEndDateOfMostRecentFiling, DateTime lastCheckDate)
        {
            // Without a prior filing, the period end defaults to January 1 of the current year.
            if (periodEndDateOfMostRecentFiling == DateTime.MinValue)
                periodEndDateOfMostRecentFiling = new DateTime(DateTime.Now.Year, 1, 1);

            EFiling atlasInfo = Main.GetSpecificAtlasFilingInformationFor(tj, frequencyOfPaymentAssociatedWithThisFiling);
            if (atlasInfo == null)
                return null;

            FilingWorkerCalculations result = new FilingWorkerCalculations();
            // A missing state due date is filled with January 1 of the last period end's year and
            // written onto atlasInfo, so every later read of StateDueDate.Value finds a value.
            if (!atlasInfo.StateDueDate.HasValue)
                atlasInfo.StateDueDate = new DateTime(periodEndDateOfMostRecentFiling.Year, 1, 1);

            //The rule is only followed if the date is set on the atlas filing AND it is set to a value other than 1/1
            bool hasCustomDueDate = atlasInfo.StateDueDate.Value.Day > 1;

            // && binds tighter than ||, so this means plain withholding with a monthly atlas
            // default, or the monthly withholding type whatever atlas says. All comparisons ignore
            // case. hasCustomDueDate, set above, needs a day of 2 or more, so a state due date on
            // the 1st of any month keeps the regular rule.
            if (tj.Type.ToUpper() == Types.Withholding.Name.ToUpper() && atlasInfo.DefaultFrequency.ToUpper() == PaymentFrequencies.Monthly.Name.ToUpper()
                || tj.Type.ToUpper() == Types.MonthlyWithholding.Name.ToUpper())
            {
                #region Monthly
                result.ReportingPeriodStart = periodEndDateOfMostRecentFiling.DTGetFirstDayOfMonth();
                
                // Liability is summed for the plain withholding type from the day after the last
                // period end to the end of that month. A total of zero or less moves the filing to
                // the next month.
                if (payrollViewer.GetPaymentLiability(new TypeJur(Types.Withholding.Name, tj.Jurisdiction), periodEndDateOfMostRecentFiling.AddDays(1), result.ReportingPeriodStart.DTGetLastDayOfMonth()) <= 0)
                    result.ReportingPeriodStart = result.ReportingPeriodStart.DTGetFirstDayOfNextMonth();

                result.ReportingPeriodEnd = result.ReportingPeriodStart.DTGetLastDayOfMonth();

                //Regular
                result.FilingDueDateUTC = result.ReportingPeriodEnd.DTGetLastDayOfNextMonth();
                // Only the atlas day is used, moved onto the regular due month and capped at its
                // length. A January period is regularly due on the last day of February, and a
                // stored day of 31 gives the 28th, or the 29th in a leap year.
                if (hasCustomDueDate)
                {
                    //When we have a custom due date, manage the date so we're not rolling into the next month
                    if (atlasInfo.StateDueDate.Value.Day <= DateTime.DaysInMonth(result.FilingDueDateUTC.Year, result.FilingDueDateUTC.Month))
                        result.FilingDueDateUTC = result.FilingDueDateUTC.DTSetDay(atlasInfo.StateDueDate.Value.Day);
                    else
                        result.FilingDueDateUTC = result.FilingDueDateUTC.DTSetDay(DateTime.DaysInMonth(result.FilingDueDateUTC.Year, result.FilingDueDateUTC.Month));
                }

                result.FilingFrequency = PaymentFrequencies.Monthly.Name;
                result.ReportingPeriodName = PaymentFrequencies.Monthly.Name;
                #endregion
            }
            else if (tj.Type.ToUpper() == Types.Withholding.Name.ToUpper() && atlasInfo.DefaultFrequency.ToUpper() == PaymentFrequencies.Quarterly.Name.ToUpper()
                || tj.Type.ToUpper() == Types.QuarterlyWithholding.Name.ToUpper())
            {
                #region Quarterly
                result.ReportingPeriodStart = periodEndDateOfMostRecentFiling.DTGetFirstDayOfQuarter();
                // Same liability skip over the rest of the quarter containing the last period end.
                if (payrollViewer.GetPaymentLiability(new TypeJur(Types.Withholding.Name, tj.Jurisdiction), periodEndDateOfMostRecentFiling.AddDays(1), result.ReportingPeriodStart.DTGetLastDayOfQuarter()) <= 0)
                    result.ReportingPeriodStart = result.ReportingPeriodStart.DTGetFirstDayOfNextQuarter();

                //South Carolina is important for the jump from October
                if (tj.Jurisdiction == "US-SC" && result.ReportingPeriodStart.Month == 10)
                    result.ReportingPeriodStart = result.ReportingPeriodStart.DTGetFirstDayOfNextQuarter();

                // The South Carolina step above runs before this line, so the end follows the
                // moved start. A US-SC start of October 1 becomes January 1 of the next year, and
                // that period ends March 31.
                result.ReportingPeriodEnd = result.ReportingPeriodStart.DTGetLastDayOfQuarter();

                //Regular
                result.FilingDueDateUTC = result.ReportingPeriodEnd.DTGetLastDayOfNextMonth();
                // Same day-only custom rule as the monthly branch. A quarter ending June 30 is
                // regularly due July 31, and a stored day of 15 makes it July 15.
                if (hasCustomDueDate)
                {
                    //When we have a custom due date, manage the date so we're not rolling into the next month
                    if (atlasInfo.StateDueDate.Value.Day <= DateTime.DaysInMonth(result.FilingDueDateUTC.Year, result.FilingDueDateUTC.Month))
                        result.FilingDueDateUTC = result.FilingDueDateUTC.DTSetDay(atlasInfo.StateDueDate.Value.Day);
                    else
                        result.FilingDueDateUTC = result.FilingDueDateUTC.DTSetDay(DateTime.DaysInMonth(result.FilingDueDateUTC.Year, result.FilingDueDateUTC.Month));

                }

                result.FilingFrequency = PaymentFrequencies.Quarterly.Name;
                result.ReportingPeriodName = result.ReportingPeriodEnd.DTGetQuarterNameWithSuffixAndYear();
                #endregion
            }
            else if (
                    tj.Type.ToUpper() == Types.Withholding.Name.ToUpper() && atlasInfo.DefaultFrequency.ToUpper() == PaymentFrequencies.Annual.Name.ToUpper()
                        || tj.Type.ToUpper() == Types.AnnualWithholding.Name.ToUpper()

                )
            {
                #region Annual
                result.ReportingPeriodStart = periodEndDateOfMostRecentFiling.DTGetFirstDayOfYear();
                // Same liability skip over the rest of the year containing the last period end.
                if (payrollViewer.GetPaymentLiability(new TypeJur(Types.Withholding.Name, tj.Jurisdiction), periodEndDateOfMostRecentFiling.AddDays(1), result.ReportingPeriodStart.DTGetLastDayOfYear()) <= 0)
                    result.ReportingPeriodStart = result.ReportingPeriodStart.DTGetFirstDayOfNextYear();

                result.ReportingPeriodEnd = result.ReportingPeriodStart.DTGetLastDayOfYear();

                //Regular
                result.FilingDueDateUTC = new DateTime(result.ReportingPeriodEnd.Year + 1, 3, 31); //Most of the state filings are due on March 31st.

                // This test is broader than hasCustomDueDate: any date other than January 1
                // counts, so a stored February 1 applies here even though its day is 1. Both the
                // month and the day come from atlas and are applied to the year after the period.
                if (atlasInfo.StateDueDate.Value.DayOfYear != 1) //The rule is only followed if the date is set on the atlas filing AND it is set to a value other than 1/1
                {
                    // The day is capped at that month's length in the due year, so a stored
                    // February 29 becomes February 28 when that year is not a leap year.
                    if (atlasInfo.StateDueDate.Value.Day <= DateTime.DaysInMonth(result.ReportingPeriodEnd.Year + 1, atlasInfo.StateDueDate.Value.Month))
                        result.FilingDueDateUTC = new DateTime(result.ReportingPeriodEnd.Year + 1, atlasInfo.StateDueDate.Value.Month, atlasInfo.StateDueDate.Value.Day);
                    else
                        result.FilingDueDateUTC = new DateTime(result.ReportingPeriodEnd.Year + 1, atlasInfo.StateDueDate.Value.Month, DateTime.DaysInMonth(result.ReportingPeriodEnd.Year + 1, atlasInfo.StateDueDate.Value.Month));
                }

                result.FilingFrequency = PaymentFrequencies.Annual.Name;
                result.ReportingPeriodName = result.ReportingPeriodEnd.Year.ToString();
                #endregion
            }
            else
                return null;

            
            
            // TJ comes from the atlas record's type and jurisdiction rather than from the tj
            // passed in, so the result carries whatever those fields of the atlas record hold.
            result.TJ = new TypeJur(atlasInfo.Type, atlasInfo.Jurisdiction);
            return result;
        }
    }
}
