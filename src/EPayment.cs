/*
 * Holds one electronic payment record as public fields only, covering allowed payment methods,
 * fees and acknowledgement timing; unassigned strings stay null and plain numbers stay zero.
 */
using System;
using System.Data.Linq.Mapping;
using System.Data.Linq;

namespace Syvetix.EFP.DeadlineCalculator
{
    public class EPayment
    {
        public int AtlasEPaymentID;
        public string Jurisdiction;
        public string Type;
        public string FriendlyPaymentName;
        public string Agency;
        public bool Active;
        public string InstructionURL;
        public string InstructionPageNumber;
        public string DefaultSubmissionMethodID;
        public bool TheirServiceIsDown;
        public int? AssociatedEFilingID;
        public bool OnlyMarriedOnThirdMonth;
        public string OnlyMarriedWhenPaymentFrequencyIs;
        public Boolean OnlyMarriedForSequence;
        /// <summary>
        /// Nullable here, while HoursToForSequence below is a plain int that defaults to zero.
        /// </summary>
        public int? HoursToWaitUntilAcknowledgement;
        public int HoursToForSequence;
        public Boolean OnePaymentPerPeriod;
        public Boolean ManualCheckAllowed;
        public Boolean EFTAllowed;
        public Boolean CreditCardAllowed;
        public Boolean CVVRequired;
        /// <summary>
        /// The EFT and credit card fees are text, while ConvenienceFee is a decimal, so any
        /// arithmetic on the text fees has to parse them first.
        /// </summary>
        public string EFTConvenienceFee;
        public string CreditCardConvenienceFee;
        public decimal ConvenienceFee;
        public bool RefuseLatePayments;
        public int? TestSnapshotID;
        public bool HasAcknowledger;
        public string Notes;
    }
}
