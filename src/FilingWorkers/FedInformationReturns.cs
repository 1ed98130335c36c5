/*
 * Computes the yearly reporting period and filing due date for the US information returns listed
 * below. SupportsTJ needs the jurisdiction "US" and a type that matches a listed name exactly,
 * including case. The calculation throws when there is no atlas record. It takes the filing
 * frequency from that record, while the period and due date are fixed in code.
 */
using System;
using System.Linq;
using Syvetix.EFP.DeadlineCalculator.FilingWorkers;

namespace Syvetix.EFP.DeadlineCalculator.FilingWorkers
{
    public class FedInformationReturns : FilingWorker
    {
        string[] ten99AndTen98TypesSupported = new[] { "1098-C", "1098-E", "1098-T", "1099-DIV", "1099-INT", "1099-MISC", "1099-OID", "1099-PATR", "1099-B", "1099-K", "1099-R", "1099-S", "W-2G" };
        string[] otherTypesSupported = new[] { "1042-S", "8027" };
        public override bool SupportsTJ(TypeJur tj)
        {
            if (!tj.Jurisdiction.Equals("US")) {
                return false;
            }
            if (!ten99AndTen98TypesSupported.Contains(tj.Type) && !otherTypesSupported.Contains(tj.Type)) {
                return false;
            }

            return true;
        }

        protected override FilingWorkerCalculations GetFilingWorkerCalculations(TypeJur tj, string frequencyOfPaymentAssociatedWithThisFiling,
            DateTime lastReportedThroughPeriodEnding, DateTime lastCheckDate)
        {
            Syvetix.EFP.DeadlineCalculator.EFiling atlasInfo = Syvetix.EFP.DeadlineCalculator.Main.GetSpecificAtlasFilingInformationFor(tj, frequencyOfPaymentAssociatedWithThisFiling);
            if (atlasInfo == null) {
                throw new Exception("The deadline calculator was asked to calculate upcoming deadlines for " + tj.ToString()
                    + " with a payment frequency of '" + frequencyOfPaymentAssociatedWithThisFiling + "' (null is an okay value for payment frequency)."
                    + "  Unfortunately, when I went to atlas to get information about this E-Filing, atlas didn't have any idea what I was talking about. "
                    + " Without any information at all from atlas, I can't perform any deadline calcualtions.");
            }

            // With no earlier filing, the period is the current year.
            if (lastReportedThroughPeriodEnding == DateTime.MinValue)
                lastReportedThroughPeriodEnding = new DateTime(DateTime.Now.Year - 1, 12, 31);

            FilingWorkerCalculations fwc = new FilingWorkerCalculations();
            fwc.TJ = tj;
            fwc.FilingFrequency = atlasInfo.DefaultFrequency;
            // The period is the calendar year after the reference year, and the due date falls in
            // the following year. For a reference of December 31 of year Y, the period is Y+1 and
            // form 1042-S is due March 15 of Y+2, while 8027 and the 1098, 1099 and W-2G types are
            // due March 31.
            fwc.ReportingPeriodStart = new DateTime(lastReportedThroughPeriodEnding.Year + 1, 1, 1);
            fwc.ReportingPeriodEnd = new DateTime(lastReportedThroughPeriodEnding.Year + 1, 12, 31);
            fwc.ReportingPeriodName = lastReportedThroughPeriodEnding.AddYears(1).Year.ToString();
            if (tj.Type == "8027") {
                fwc.FilingDueDateUTC = new DateTime(lastReportedThroughPeriodEnding.Year+2, 3, 31);
            } else if (tj.Type == "1042-S") {
                fwc.FilingDueDateUTC = new DateTime(lastReportedThroughPeriodEnding.Year+2, 3, 15);
            } else if (ten99AndTen98TypesSupported.Contains(tj.Type)) {
                fwc.FilingDueDateUTC = new DateTime(lastReportedThroughPeriodEnding.Year+2, 3, 31);
            } else {
                // Reached only for a type that is in neither list, so the caller gets null.
                return null;
            } 

            return fwc;
        }
    }
}
