using System.Collections.Generic;

namespace Syvetix.EFP.DeadlineCalculator
{
    /// <summary>
    /// This represents deadline tracker infos.  Which are basically deadlineTrackerLinks for filings and payments.
    /// </summary>
    public interface IDeadlineTrackerInfo
    {
        /// <summary>
        /// Filing tracking infos for the calculator.
        /// </summary>
        List<FilingTrackingInfo> FilingTrackingInfos { get; }

        /// <summary>
        /// Payment tracking infos for the calculator.
        /// </summary>
        List<PaymentTrackingInfo> PaymentTrackingInfos { get; }


        /// <summary>
        /// Persists the current contents of both FilingTrackingInfos and PaymentTrackingInfos in
        /// one call, so changes made to those lists take effect only once this runs.
        /// </summary>
        void SaveAll();
    }
}
