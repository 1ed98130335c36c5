/*
 * Base class for the filing workers, which inherit the DateGetter helpers. On first use, a
 * reflection scan builds a static list with one instance of every FilingWorker subclass in the
 * assembly, and the list is used only to ask SupportsTJ. GetFilingWorker returns a fresh instance
 * of the first match, carrying the caller's payroll viewer. GetAdjustedFilingWorkerCalculations
 * runs the subclass's calculation, moves the due date off holidays and weekends by the atlas
 * record's rules and, when asked, sets it to 11:00 Eastern time on an earlier banking day, stored
 * in UTC.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Syvetix.EFP.DeadlineCalculator.Data.Atlas;

namespace Syvetix.EFP.DeadlineCalculator.FilingWorkers
{
    public abstract class FilingWorker : DateGetter
    {
        /// <summary>
        /// Prototype instances from the reflection scan. The first one whose SupportsTJ accepts a
        /// TypeJur wins, so two workers that accept the same TypeJur are resolved by list order.
        /// </summary>
        private static List<FilingWorker> allFilingWorkers;
        protected Syvetix.EFP.DeadlineCalculator.PayrollViewer.IPayrollViewer payrollViewer;

        public abstract bool SupportsTJ(TypeJur tj);

        protected abstract FilingWorkerCalculations GetFilingWorkerCalculations(TypeJur tj, string frequencyOfPaymentAssociatedWithThisFiling, DateTime lastReportedThroughPeriodEnding, DateTime lastCheckDate);
        
        /// <summary>
        /// Each call hands out a new instance of the worker that supports tj, so every caller keeps
        /// its own payrollViewer. The lazy load has no locking.
        /// </summary>
        public static FilingWorker GetFilingWorker(TypeJur tj, Syvetix.EFP.DeadlineCalculator.PayrollViewer.IPayrollViewer payrollViewer)
        {
            if (allFilingWorkers == null) {
                FilingWorker.ReflectLoadAllFilingWorkers();
            }
            foreach (FilingWorker fw in allFilingWorkers) {
                if (fw.SupportsTJ(tj)) {
                    // Activator.CreateInstance needs a public parameterless constructor, as does
                    // the Assembly.CreateInstance call in the scan, so every subclass must have
                    // one.
                    FilingWorker callersWorker = (FilingWorker)Activator.CreateInstance(fw.GetType());
                    callersWorker.payrollViewer = payrollViewer;
                    return callersWorker;
                }
            }
            return null;
        }

        private static void ReflectLoadAllFilingWorkers()
        {
            allFilingWorkers = new List<FilingWorker>();
            foreach (Type t in Assembly.GetExecutingAssembly().GetTypes()) {
                // IsSubclassOf also matches indirect subclasses, and GetTypes includes internal
                // classes such as CanadaFilingWorker.
                if (t.IsSubclassOf(typeof(DeadlineCalculator.FilingWorkers.FilingWorker))) {
                    FilingWorker fw = (FilingWorker)t.Assembly.CreateInstance(t.FullName);
                    allFilingWorkers.Add(fw);
                }
            }
        }

        public override string ToString()
        {
            return GetType().ToString();
        }

        public FilingWorkerCalculations GetAdjustedFilingWorkerCalculations(TypeJur tj, string frequencyOfPaymentAssociatedWithThisFiling,
            DateTime lastReportedThroughPeriodEnding, DateTime lastCheckDate, bool adjustForWeekends, bool adjustForHolidays, bool adjustForSyvetixSubmissionTime) {
            FilingWorkerCalculations fwCalcs = GetFilingWorkerCalculations(tj, frequencyOfPaymentAssociatedWithThisFiling, lastReportedThroughPeriodEnding, lastCheckDate);
            EFiling atlasInfo = Main.GetSpecificAtlasFilingInformationFor(tj, frequencyOfPaymentAssociatedWithThisFiling);
            // A null calculation from the subclass is passed back unchanged, before any
            // adjustment.
            if (fwCalcs == null) {
                return fwCalcs;
            }
            bool hasbeenSat = false;
            bool hasbeenSun = false;
            // Each pass makes at most one move and then restarts. Holidays are checked first and
            // have no limit, so a run of holidays is walked in full. A Saturday or Sunday rule
            // fires at most once per call through its flag, which keeps a Saturday rule of Next
            // and a Sunday rule of Previous from bouncing between the two days. With both rules
            // Next, a Saturday goes to Sunday, then Monday, then Tuesday if Monday is a holiday
            // with rule Next. An adjustment value other than Next or Previous leaves the date
            // where it is.
            while (true) {
                if (adjustForHolidays) {
                    if (Main.GetHolidaysFor(tj).Contains(fwCalcs.FilingDueDateUTC)) {
                        if (atlasInfo.DueHolidayAdjustment == "Next") {
                            fwCalcs.FilingDueDateUTC = fwCalcs.FilingDueDateUTC.AddDays(1);
                            continue;
                        } else if (atlasInfo.DueHolidayAdjustment == "Previous") {
                            fwCalcs.FilingDueDateUTC = fwCalcs.FilingDueDateUTC.AddDays(-1);
                            continue;
                        }
                    }
                }
                if (adjustForWeekends) {
                    if (fwCalcs.FilingDueDateUTC.DayOfWeek == DayOfWeek.Saturday && !hasbeenSat) {
                        if (atlasInfo.DueSaturdayAdjustment == "Next") {
                            fwCalcs.FilingDueDateUTC = fwCalcs.FilingDueDateUTC.AddDays(1);
                            hasbeenSat = true;
                            continue;
                        } else if (atlasInfo.DueSaturdayAdjustment == "Previous") {
                            fwCalcs.FilingDueDateUTC = fwCalcs.FilingDueDateUTC.AddDays(-1);
                            hasbeenSat = true;
                            continue;
                        }
                    }
                }
                if (adjustForWeekends) {
                    if (fwCalcs.FilingDueDateUTC.DayOfWeek == DayOfWeek.Sunday && !hasbeenSun) {
                        if (atlasInfo.DueSundayAdjustment == "Next") {
                            fwCalcs.FilingDueDateUTC = fwCalcs.FilingDueDateUTC.AddDays(1);
                            hasbeenSun = true;
                            continue;
                        } else if (atlasInfo.DueSundayAdjustment == "Previous") {
                            fwCalcs.FilingDueDateUTC = fwCalcs.FilingDueDateUTC.AddDays(-1);
                            hasbeenSun = true;
                            continue;
                        }
                    }
                }
                break;
            }
            if (adjustForSyvetixSubmissionTime) {
                // Always moves at least one day earlier and skips weekends and holidays, so a
                // Monday due date becomes the Friday before.
                fwCalcs.FilingDueDateUTC = DTGetPreviousBankingDay(fwCalcs.FilingDueDateUTC, tj);
                List<TypeJur> oregonTexasTaxes = new List<TypeJur> {
                    new TypeJur("Unemployment", "US-OR"),
                    new TypeJur("Unemployment", "US-TX")
                };
                //annual filings and texas/oregon unemployment move back one more banking day.
                if (tj.Type.Contains("Annual") || oregonTexasTaxes.Contains(tj)) {

                    fwCalcs.FilingDueDateUTC = DTGetPreviousBankingDay(fwCalcs.FilingDueDateUTC, tj);
                }
                // The day at 11:00 is read as Eastern time, with daylight saving handled by the
                // time zone rules, and converted to UTC. This gives 16:00 UTC in winter and 15:00
                // UTC in summer.
                DateTime filingDueDate = fwCalcs.FilingDueDateUTC.Date.AddHours(11);
                fwCalcs.FilingDueDateUTC = TimeZoneInfo.ConvertTimeToUtc(filingDueDate, TimeZoneInfo.FindSystemTimeZoneById("Eastern Standard Time"));
            }
            return fwCalcs;
        }
    }
}
