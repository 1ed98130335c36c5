/*
 * Finds the filing worker for a TypeJur, paired with a DMF payroll viewer, and returns its
 * due-date calculation adjusted for holidays and weekends. The submission-time shift is applied
 * only when adjustForGSDueDate is true, and DateTime.MinValue is passed in place of a last check
 * date. It throws when no worker supports the TypeJur, when the result's period start or end falls
 * before the year 1900 (as an unset DateTime.MinValue does), or when the result has no period
 * name.
 */
using System;
using Syvetix.EFP.DeadlineCalculator.FilingWorkers;

namespace Syvetix.EFP.DeadlineCalculator
{
    public static class DmfEfpDeadlineUtils
    {
        public static FilingWorkerCalculations CalculateDueDate(TypeJur tj, DateTime lastReportedThroughPeriodEnding, string paymentFrequency, bool adjustForGSDueDate) {
            FilingWorker fw = FilingWorker.GetFilingWorker(tj, new PayrollViewer.DMFPayrollViewer());
            if (fw == null) {
                throw new Exception("I couldn't find a filing worker to help me with a type of file that atlas needed: " + tj.Type + " " + tj.Jurisdiction + "... The filingworkers need something added.");
            }
            FilingWorkerCalculations fwCalcs = fw.GetAdjustedFilingWorkerCalculations(tj, paymentFrequency,
            lastReportedThroughPeriodEnding, DateTime.MinValue, true, true, adjustForGSDueDate);

            if (fwCalcs.ReportingPeriodStart < new DateTime(1900, 1, 1)) {
                throw new Exception("A filing calculation worker was suposed to get me information about the " + tj + " report, but it couldn't figure out the next reporting period start date.");
            }
            if (fwCalcs.ReportingPeriodEnd < new DateTime(1900, 1, 1)) {
                throw new Exception("A filing calculation worker was suposed to get me information about the " + tj + " report, but it couldn't figure out the next reporting period end date.");
            }
            if (fwCalcs.ReportingPeriodName == null) {
                throw new Exception("A filing calculation worker was suposed to get me information about the " + tj + " report, but it couldn't figure out the next reporting period name.");
            }
            return fwCalcs;
        }
    }
}
