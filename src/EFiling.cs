/*
 * Holds one electronic filing record as public fields with no methods; a new instance starts with
 * null strings and nullables, false flags and an AtlasEFilingID of zero.
 */
using System;
using System.Data.Linq.Mapping;
using System.Data.Linq;

namespace Syvetix.EFP.DeadlineCalculator
{
    public class EFiling
    {
        public int AtlasEFilingID;
        public string Jurisdiction;
        public string Type;
        public string FormName;
        public string FriendlyName;
        public string Agency;
        public bool Active;
        public string InstructionURL;
        public string DefaultFrequency;
        public String OnlyNeededIfPaymentFrequencyIs;
        public string DefaultSubmissionMethodID;
        public string ZeroWagesRequirement;
        /// <summary>
        /// The holiday, Saturday and Sunday adjustments are free text, as are the matching fields
        /// of EPaymentFrequency.
        /// </summary>
        public String DueHolidayAdjustment;
        public String DueSaturdayAdjustment;
        public String DueSundayAdjustment;
        public int? OldSpecID;
        public string Form;
        public bool? EFileDueSameDayAsPaperFile;
        public string MustFileElectronicallyIf;
        /// <summary>
        /// Null when no state due date has been assigned.
        /// </summary>
        public DateTime? StateDueDate;
        public bool? EmployeeDetailIncluded;
        public string SpecURL;
        public bool TheirServiceIsDown;
        /// <summary>
        /// Nullable ID of a payment record; EPayment has the mirror field AssociatedEFilingID, and
        /// no code here keeps the two in step.
        /// </summary>
        public int? AssociatedEPaymentID;
        public int? HoursToWaitUntilAcknowledge;
        public bool OnlyMarriedOnThirdMonth;
        public string OnlyMarriedWhenPaymentFrequencyIs;
        public bool RefuseLateFiles;
        public string SubmissionURL;
        public int? TestSnapshotID;
        public bool ZeroWageFilingRequired;
        public bool HasAcknowledger;
        public string Notes;
        public bool ADPOnly;
        public string DMFFriendlyName;
    }
}
