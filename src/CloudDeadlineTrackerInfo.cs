/*
 * Keeps a per-company cache of filing and payment tracking records fetched from
 * EFPWebService.Client, and writes that cache back. Each list property loads on its first read. It
 * copies every service record field by field into the local FilingTrackingInfo or
 * PaymentTrackingInfo class and keeps that list for the object's lifetime. Callers edit the
 * returned lists in place. SaveAll then copies them back into the service types and sends each
 * list that was loaded. A list never read before SaveAll is not sent, so reads must come before
 * the save.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Syvetix.EFP.EFPCommon;
using Syvetix.EFP.EFPCommon.EFPWebServiceSpace;

namespace Syvetix.EFP.DeadlineCalculator
{
    /// <summary>
    /// Local field-for-field copy of the service type with the same name in EFPWebServiceSpace. The
    /// two names clash, which is why SaveAll spells out the service type in full. A field added
    /// here must also be added to the load mapping in FilingTrackingInfos and to the save mapping
    /// in SaveAll, or its value is dropped on one side.
    /// </summary>
    public class FilingTrackingInfo
    {
        public int FilingTrackingID;

        public string TrackingStatus;

        /// <summary>
        /// Copied unchanged on load and on save; nothing in this file sets or reads it.
        /// </summary>
        public bool IsDirty;

        public string Type;

        public string Jurisdiction;

        public Nullable<DateTime> ReportedPeriodsThrough;

        public string CalculatedFilingFrequency;

        public Nullable<DateTime> NextDueDateUTC;

        public string NextDueReportingPeriodName;

        public Nullable<DateTime> NextDueReportingPeriodStart;

        public Nullable<DateTime> NextDueReportingPeriodEnd;

        public Nullable<DateTime> NextDueRecordedDateUTC;

        public Nullable<DateTime> EmailReminderLastSentUTC;

        public Nullable<DateTime> EmailReminderLastSentWithDueDateUTCOf;

        public Nullable<DateTime> LastVerificationCheckUTC;

        public string LoginVerificationStatus;

        public string LastEnabledByEmail;

        public Nullable<DateTime> LastEnabledDate;

        public FilingTrackingInfo() { }

    }

    /// <summary>
    /// Payment-side counterpart of FilingTrackingInfo, mirroring the service's PaymentTrackingInfo.
    /// The same three-place rule applies when adding a field: this class, the PaymentTrackingInfos
    /// mapping and the SaveAll mapping.
    /// </summary>
    public class PaymentTrackingInfo
    {
        public int PaymentTrackingID;

        public string TrackingStatus;

        public bool IsDirty;

        public string Type;

        public string Jurisdiction;

        public Nullable<DateTime> LiabilityPaidThrough;

        public string CurrentPaymentFrequency;

        public Nullable<DateTime> NextDueDateUTC;

        public Nullable<decimal> NextDueAmount;

        public Nullable<DateTime> NextDueRecordedDateUTC;

        public Nullable<int> LiabilityLastPaidWithAccountinfoID;

        public Nullable<DateTime> EmailReminderLastSentUTC;

        public Nullable<DateTime> EmailReminderLastSentWithDueDateUTCOf;

        public string LoginVerificationStatus;

        public Nullable<DateTime> LastVerificationCheckUTC;

        public string LastEnabledByEmail;

        public Nullable<DateTime> LastEnabledDate;

        public PaymentTrackingInfo () {}
    }

    /// <summary>
    /// One instance serves one parentCompanyID and theirCompanyID pair and holds two lazily filled
    /// caches, one for filings and one for payments.
    /// </summary>
    public class CloudDeadlineTrackerInfo : IDeadlineTrackerInfo
    {
        public CloudDeadlineTrackerInfo(int parentCompanyID, string theirCompanyID) 
        {
            this.parentCompanyID = parentCompanyID;
            this.theirCompanyID = theirCompanyID;
        }

        /// <summary>
        /// Passed unchanged as the first two arguments of every load and save call, so all four
        /// service calls address the same records.
        /// </summary>
        int parentCompanyID;
        string theirCompanyID;

        /// <summary>
        /// Null means not yet loaded rather than empty; the getters and SaveAll both branch on that
        /// difference.
        /// </summary>
        private List<FilingTrackingInfo> _trackingInfos;
        private List<PaymentTrackingInfo> _paymentInfos;
        public List<FilingTrackingInfo> FilingTrackingInfos
        {
            get
            {
                if (_trackingInfos == null)
                {
                    // The two trailing nulls are passed as given. A null result is stored as an
                    // empty list rather than left null, so the call is not repeated on the next
                    // read, and a later SaveAll sends an empty array for it.
                    var infos = EFPWebService.Client.GetFilingTrackingInfosForCompany(parentCompanyID, theirCompanyID, null, null);
                    if (infos == null) { _trackingInfos = new List<FilingTrackingInfo>(); }
                    else
                    {
                        // Builds new local objects, so edits made through the returned list change
                        // only this cache until SaveAll pushes them back.
                        _trackingInfos = infos.Select(s => new FilingTrackingInfo()
                        {
                            FilingTrackingID = s.FilingTrackingID,
                            TrackingStatus = s.TrackingStatus,
                            IsDirty = s.IsDirty,
                            Type = s.Type,
                            Jurisdiction = s.Jurisdiction,
                            ReportedPeriodsThrough = s.ReportedPeriodsThrough,
                            CalculatedFilingFrequency = s.CalculatedFilingFrequency,
                            NextDueDateUTC = s.NextDueDateUTC,
                            NextDueReportingPeriodName = s.NextDueReportingPeriodName,
                            NextDueReportingPeriodStart = s.NextDueReportingPeriodStart,
                            NextDueReportingPeriodEnd = s.NextDueReportingPeriodEnd,
                            NextDueRecordedDateUTC = s.NextDueRecordedDateUTC,
                            EmailReminderLastSentUTC = s.EmailReminderLastSentUTC,
                            EmailReminderLastSentWithDueDateUTCOf = s.EmailReminderLastSentWithDueDateUTCOf,
                            LastVerificationCheckUTC = s.LastVerificationCheckUTC,
                            LoginVerificationStatus = s.LoginVerificationStatus,
                            LastEnabledByEmail = s.LastEnabledByEmail,
                            LastEnabledDate = s.LastEnabledDate
                        }).ToList();
                    }
                }
                // Every later read returns this same list instance. The cache is never refreshed,
                // so a new CloudDeadlineTrackerInfo is needed to see server-side changes.
                return _trackingInfos;
            }
        }

        public List<PaymentTrackingInfo> PaymentTrackingInfos
        {
            get
            {
                if (_paymentInfos == null)
                {
                    // Same load rules as the filing list: a null result becomes an empty list, and
                    // the call runs at most once per instance.
                    var infos = EFPWebService.Client.GetPaymentTrackingInfosForCompany(parentCompanyID, theirCompanyID, null, null);
                    if (infos == null) { _paymentInfos = new List<PaymentTrackingInfo>(); }
                    else
                    {
                        // Each service record becomes a fresh local object, copied field by field
                        // in the same order the save mapping uses.
                        _paymentInfos = infos.Select(s => new PaymentTrackingInfo()
                        {
                            PaymentTrackingID = s.PaymentTrackingID,
                            TrackingStatus = s.TrackingStatus,
                            IsDirty = s.IsDirty,
                            Type = s.Type,
                            Jurisdiction = s.Jurisdiction,
                            LiabilityPaidThrough = s.LiabilityPaidThrough,
                            CurrentPaymentFrequency = s.CurrentPaymentFrequency,
                            NextDueDateUTC = s.NextDueDateUTC,
                            NextDueAmount = s.NextDueAmount,
                            NextDueRecordedDateUTC = s.NextDueRecordedDateUTC,
                            LiabilityLastPaidWithAccountinfoID = s.LiabilityLastPaidWithAccountinfoID,
                            EmailReminderLastSentUTC = s.EmailReminderLastSentUTC,
                            EmailReminderLastSentWithDueDateUTCOf = s.EmailReminderLastSentWithDueDateUTCOf,
                            LoginVerificationStatus = s.LoginVerificationStatus,
                            LastVerificationCheckUTC = s.LastVerificationCheckUTC,
                            LastEnabledByEmail = s.LastEnabledByEmail,
                            LastEnabledDate = s.LastEnabledDate
                        }).ToList();
                    }
                }
                return _paymentInfos;
            }
        }

        /// <summary>
        /// Sends the filing list first, then the payment list, each as a fresh array of service
        /// objects. Only lists already read through their properties are sent. For example, if only
        /// FilingTrackingInfos was read, only SaveFilingTrackingInfosForCompany is called. Every
        /// record in a loaded list is sent, whatever its IsDirty value.
        /// </summary>
        public void SaveAll()
        {

            if (_trackingInfos != null)
            {

                var trackingInfoArr = _trackingInfos.Select(s => new Syvetix.EFP.EFPCommon.EFPWebServiceSpace.FilingTrackingInfo()
                            {
                                FilingTrackingID = s.FilingTrackingID,
                                TrackingStatus = s.TrackingStatus,
                                IsDirty = s.IsDirty,
                                Type = s.Type,
                                Jurisdiction = s.Jurisdiction,
                                ReportedPeriodsThrough = s.ReportedPeriodsThrough,
                                CalculatedFilingFrequency = s.CalculatedFilingFrequency,
                                NextDueDateUTC = s.NextDueDateUTC,
                                NextDueReportingPeriodName = s.NextDueReportingPeriodName,
                                NextDueReportingPeriodStart = s.NextDueReportingPeriodStart,
                                NextDueReportingPeriodEnd = s.NextDueReportingPeriodEnd,
                                NextDueRecordedDateUTC = s.NextDueRecordedDateUTC,
                                EmailReminderLastSentUTC = s.EmailReminderLastSentUTC,
                                EmailReminderLastSentWithDueDateUTCOf = s.EmailReminderLastSentWithDueDateUTCOf,
                                LastVerificationCheckUTC = s.LastVerificationCheckUTC,
                                LoginVerificationStatus = s.LoginVerificationStatus,
                                LastEnabledByEmail = s.LastEnabledByEmail,
                                LastEnabledDate = s.LastEnabledDate
                            }).ToArray();
                // The final argument is passed as true. An exception here ends the method before
                // the payment list is saved.
                EFPWebService.Client.SaveFilingTrackingInfosForCompany(parentCompanyID, theirCompanyID, trackingInfoArr, true);
            }

            if (_paymentInfos != null)
            {
                var paymentTrackingInfoArr = _paymentInfos.Select(s => new Syvetix.EFP.EFPCommon.EFPWebServiceSpace.PaymentTrackingInfo()
                            {
                                PaymentTrackingID = s.PaymentTrackingID,
                                TrackingStatus = s.TrackingStatus,
                                IsDirty = s.IsDirty,
                                Type = s.Type,
                                Jurisdiction = s.Jurisdiction,
                                LiabilityPaidThrough = s.LiabilityPaidThrough,
                                CurrentPaymentFrequency = s.CurrentPaymentFrequency,
                                NextDueDateUTC = s.NextDueDateUTC,
                                NextDueAmount = s.NextDueAmount,
                                NextDueRecordedDateUTC = s.NextDueRecordedDateUTC,
                                LiabilityLastPaidWithAccountinfoID = s.LiabilityLastPaidWithAccountinfoID,
                                EmailReminderLastSentUTC = s.EmailReminderLastSentUTC,
                                EmailReminderLastSentWithDueDateUTCOf = s.EmailReminderLastSentWithDueDateUTCOf,
                                LoginVerificationStatus = s.LoginVerificationStatus,
                                LastVerificationCheckUTC = s.LastVerificationCheckUTC,
                                LastEnabledByEmail = s.LastEnabledByEmail,
                                LastEnabledDate = s.LastEnabledDate
                            }).ToArray();
                // Sent with the same identifiers and the same final flag as the filing save.
                EFPWebService.Client.SavePaymentTrackingInfosForCompany(parentCompanyID, theirCompanyID, paymentTrackingInfoArr, true);
            }            
        }
    }
}
