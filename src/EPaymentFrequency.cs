/*
 * Holds a payment frequency entry with voucher details, flags for allowed payment channels and
 * due-date adjustment text, as public fields only.
 */
using System;
using System.Data.Linq.Mapping;
using System.Data.Linq;

namespace Syvetix.EFP.DeadlineCalculator
{
    public class EPaymentFrequency
    {
        public int PaymentFrequencyID;
        public string Jurisdiction;
        public string Type;
        public string Frequency;
        /// <summary>
        /// Nullable, unlike the three Allowed flags, so null can stand for unset rather than false.
        /// </summary>
        public bool? CheckNeedsVoucher;
        public string VoucherName;
        public string VoucherURL;
        public string VoucherInstructions;
        public bool CheckAllowed;
        public bool EPayAllowed;
        public bool ACHAllowed;
        public string DueHolidayAdjustment;
        public string DueSaturdayAdjustment;
        public string DueSundayAdjustment;
    }
}
