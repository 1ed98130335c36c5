/*
 * Holds one dated holiday entry; a new instance has HolidayDate set to DateTime.MinValue.
 */
using System;
using System.Data.Linq.Mapping;

namespace Syvetix.EFP.DeadlineCalculator
{
    public class EPaymentHoliday
    {
        public int PaymentHolidayID;
        public DateTime HolidayDate;
        public String HolidayName;
        public String JustForJurisdiction;
    }
}
