/*
 * Computes the next reporting period and filing due date for the Canadian T4, T4A and T5 types,
 * and FilingWorker's reflection scan picks this class up. The calculation reads the atlas record
 * for the type and frequency. It uses the record's default frequency to choose a monthly,
 * quarterly or annual period after the reference date, and the record's state due date to override
 * the default due day, or the due month and day.
 */
using System;

namespace Syvetix.EFP.DeadlineCalculator.FilingWorkers
{
    internal class CanadaFilingWorker : FilingWorker
    {
        string[] typesSupported = { "T4", "T4A", "T5" };

        public override bool SupportsTJ(TypeJur tj)
        {
            // The jurisdiction must be exactly "CA", while the type is matched ignoring case.
            if (tj.Jurisdiction != "CA") {
                return false;
            }
            foreach (string type in typesSupported) {
                if (type.ToUpper() == tj.Type.ToUpper()) {
                    return true;
                }
            }
            return false;
        }

        protected override FilingWorkerCalculations GetFilingWorkerCalculations(TypeJur tj,
            string frequencyOfPaymentAssociatedWithThisFiling, DateTime periodEndDateOfMostRecentFiling, DateTime lastCheckDate)
        {
            // With no earlier filing, the reference is January 1 of the current year, so the
            // monthly branch starts in February, the quarterly branch in April and the annual
            // branch the next January.
            if (periodEndDateOfMostRecentFiling == DateTime.MinValue) {
                DateTime now = DateTime.Now;
                periodEndDateOfMostRecentFiling = new DateTime(now.Year, 1, 1);
            }

            EFiling atlasInfo = Syvetix.EFP.DeadlineCalculator.Main.GetSpecificAtlasFilingInformationFor(tj, frequencyOfPaymentAssociatedWithThisFiling);
            if (atlasInfo == null) {
                return null;
            }
            FilingWorkerCalculations fwc = new FilingWorkerCalculations();
            // A missing state due date is written into the atlas record as January 1, whose day 1
            // and day-of-year 1 both mean that the default due date is kept.
            if (atlasInfo.StateDueDate.HasValue == false) {
                atlasInfo.StateDueDate = new DateTime(periodEndDateOfMostRecentFiling.Year, 1, 1);
            }
            bool workWithDate = atlasInfo.StateDueDate.Value.Day > 1;
            if (atlasInfo.DefaultFrequency.ToUpper() == "MONTHLY") {
                // Like the quarterly and annual branches, the period begins after the reference
                // date, so a reference date of March 31 gives April.
                fwc.ReportingPeriodStart = DTGetFirstDayOfNextMonth(periodEndDateOfMostRecentFiling);
                fwc.ReportingPeriodEnd = DTGetLastDayOfMonth(fwc.ReportingPeriodStart);
                // The default due date is the last day of the month after the period, such as May
                // 31 for April. A state due day of 15 then gives May 15, and a day of 31 against a
                // June due month is clamped to June 30.
                fwc.FilingDueDateUTC = DTGetLastDayOfNextMonth(fwc.ReportingPeriodEnd);
                if (workWithDate) {
                    if (atlasInfo.StateDueDate.Value.Day <= System.DateTime.DaysInMonth(fwc.FilingDueDateUTC.Year, fwc.FilingDueDateUTC.Month)) {
                        fwc.FilingDueDateUTC = DTSetDay(fwc.FilingDueDateUTC, atlasInfo.StateDueDate.Value.Day);
                    } else {
                        fwc.FilingDueDateUTC = DTSetDay(fwc.FilingDueDateUTC, System.DateTime.DaysInMonth(fwc.FilingDueDateUTC.Year, fwc.FilingDueDateUTC.Month));
                    }
                }
                fwc.FilingFrequency = "Monthly";
                fwc.ReportingPeriodName = "Monthly";

            } else if (atlasInfo.DefaultFrequency.ToUpper() == "QUARTERLY") {
                fwc.ReportingPeriodStart = DTGetFirstDayOfNextQuarter(periodEndDateOfMostRecentFiling);
                fwc.ReportingPeriodEnd = DTGetLastDayOfQuarter(fwc.ReportingPeriodStart);
                // For a quarter ending June 30 the default is July 31, with the same day override
                // and clamp as the monthly branch. The name is built from the period end, such as
                // 2nd Quarter followed by the year.
                fwc.FilingDueDateUTC = DTGetLastDayOfNextMonth(fwc.ReportingPeriodEnd);
                if (workWithDate) {
                    if (atlasInfo.StateDueDate.Value.Day <= System.DateTime.DaysInMonth(fwc.FilingDueDateUTC.Year, fwc.FilingDueDateUTC.Month)) {
                        fwc.FilingDueDateUTC = DTSetDay(fwc.FilingDueDateUTC, atlasInfo.StateDueDate.Value.Day);
                    } else {
                        fwc.FilingDueDateUTC = DTSetDay(fwc.FilingDueDateUTC, System.DateTime.DaysInMonth(fwc.FilingDueDateUTC.Year, fwc.FilingDueDateUTC.Month));
                    }
                }
                fwc.FilingFrequency = "Quarterly";
                fwc.ReportingPeriodName = DTGetQuarterNameWithSuffixAndYear(fwc.ReportingPeriodEnd);
            } else if (atlasInfo.DefaultFrequency.ToUpper() == "ANNUAL") {
                fwc.ReportingPeriodStart = DTGetFirstDayOfNextYear(periodEndDateOfMostRecentFiling);
                fwc.ReportingPeriodEnd = DTGetLastDayOfYear(fwc.ReportingPeriodStart);
                // The default is March 31 of the year after the period. A state due date other
                // than January 1 replaces both month and day, and a February 29 in a non-leap due
                // year is clamped to February 28.
                fwc.FilingDueDateUTC = new DateTime(fwc.ReportingPeriodEnd.Year + 1, 3, 31);
                if (atlasInfo.StateDueDate.Value.DayOfYear != 1) {
                    if (atlasInfo.StateDueDate.Value.Day <= DateTime.DaysInMonth(fwc.FilingDueDateUTC.Year, atlasInfo.StateDueDate.Value.Month)) {
                        fwc.FilingDueDateUTC = new DateTime(fwc.FilingDueDateUTC.Year, atlasInfo.StateDueDate.Value.Month, atlasInfo.StateDueDate.Value.Day);
                    } else {
                        fwc.FilingDueDateUTC = new DateTime(fwc.FilingDueDateUTC.Year, atlasInfo.StateDueDate.Value.Month, DateTime.DaysInMonth(fwc.FilingDueDateUTC.Year, atlasInfo.StateDueDate.Value.Month));
                    }
                }
                fwc.FilingFrequency = "Annual";
                fwc.ReportingPeriodName = fwc.ReportingPeriodEnd.Year.ToString();
            } else {
                // A default frequency other than monthly, quarterly or annual yields null, as a
                // missing atlas record does.
                return null;
            }
            // The type and jurisdiction come from the atlas record rather than from tj.
            fwc.TJ = new TypeJur(atlasInfo.Type, atlasInfo.Jurisdiction);
            return fwc;
        }


    }
}
