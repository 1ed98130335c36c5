/*
 * Loads reference rows for electronic filings, electronic payments, payment frequencies, agencies,
 * jurisdictions and holidays from AtlasDataContext, and keeps each set in memory for fifteen
 * minutes. Each public property first calls its loader. The loader reloads only when its field is
 * null or its last load is more than fifteen minutes old, and the property then returns the field.
 * Every loader copies the database rows into new objects and materializes them with ToList, so
 * later reads never touch the database until the data expires. All loaders, and the per-source
 * lookup at the end, lock on the type object, so they run one at a time across every instance,
 * while each instance keeps its own context and cache fields.
 */
using Syvetix.EFP.DeadlineCalculator;
using Syvetix.EFP.DeadlineCalculator.Data;
using System;
using System.Collections.Generic;
using System.Linq;
using Syvetix.EFP.DeadlineCalculator.PayrollViewer;

namespace Syvetix.EFP
{
    /// <summary>
    /// The cache fields belong to each instance, so two instances load and expire on their own
    /// clocks even though they wait on the same lock.
    /// </summary>
    public class AtlasDataDirectDB : IAtlasData
    {
        /// <summary>
        /// One context serves every loader for the life of the instance; because each use sits
        /// inside the type lock, no two loaders query through it at the same moment.
        /// </summary>
        AtlasDataContext atlasContext = new AtlasDataContext();

        // EFiling
        List<EFiling> _atlasEFilingCache;
        /// <summary>
        /// MinValue stands for never loaded; the null check already forces the first load, and the
        /// gap from MinValue would force it as well.
        /// </summary>
        DateTime lastEFilingCacheTime = DateTime.MinValue;

        /// <summary>
        /// A reload assigns a new list rather than clearing the old one, so a list a caller already
        /// holds keeps its old contents after the cache refreshes.
        /// </summary>
        public List<EFiling> AtlasEFilingInformations
        {
            get
            {
                CacheAtlasEFilings();
                return _atlasEFilingCache;
            }
        }

        private void CacheAtlasEFilings()
        {
            lock (typeof(AtlasDataDirectDB))
            {
                // Expiry uses a strict greater-than: a list loaded at minute 0 is still served at
                // exactly 15:00 and reloaded at 15:01.
                if (_atlasEFilingCache == null || (DateTime.Now - lastEFilingCacheTime).TotalMinutes > 15)
                {
                    // If the query below throws, this empty list stays in the field while the
                    // timestamp keeps its old value, so the next read, still past expiry, runs the
                    // query again.
                    _atlasEFilingCache = new List<EFiling>();

                    // Only rows with Active true and ADPOnly false are kept; each listed column is
                    // copied into a new EFiling, and ToList runs the query here, inside the lock.
                    _atlasEFilingCache = atlasContext.EFilings.Where(row => row.Active == true && row.ADPOnly == false)
                    .Select(s => new EFiling
                {
                     Active = s.Active,
                         ADPOnly = s.ADPOnly,
                         Agency = s.Agency,
                         AssociatedEPaymentID = s.AssociatedEPaymentID,
                         AtlasEFilingID = s.AtlasEFilingID,
                         DefaultFrequency = s.DefaultFrequency,
                         DefaultSubmissionMethodID = s.DefaultSubmissionMethodID,
                         DMFFriendlyName = s.DMFFriendlyName,
                         DueHolidayAdjustment = s.DueHolidayAdjustment,
                         DueSaturdayAdjustment = s.DueSaturdayAdjustment,
                         DueSundayAdjustment = s.DueSundayAdjustment,
                         EFileDueSameDayAsPaperFile = s.EFileDueSameDayAsPaperFile,
                         EmployeeDetailIncluded = s.EmployeeDetailIncluded,
                         Form = s.Form,
                         FormName = s.FormName,
                         FriendlyName = s.FriendlyName,
                         HasAcknowledger = s.HasAcknowledger,
                         HoursToWaitUntilAcknowledge = s.HoursToWaitUntilAcknowledge,
                         InstructionURL = s.InstructionURL,
                         Jurisdiction = s.Jurisdiction,
                         MustFileElectronicallyIf = s.MustFileElectronicallyIf,
                         Notes = s.Notes,
                         OldSpecID = s.OldSpecID,
                         OnlyMarriedOnThirdMonth = s.OnlyMarriedOnThirdMonth,
                         OnlyMarriedWhenPaymentFrequencyIs = s.OnlyMarriedWhenPaymentFrequencyIs,
                         OnlyNeededIfPaymentFrequencyIs = s.OnlyNeededIfPaymentFrequencyIs,
                         RefuseLateFiles = s.RefuseLateFiles,
                         SpecURL = s.SpecURL,
                         StateDueDate = s.StateDueDate,
                         SubmissionURL = s.SubmissionURL,
                         TestSnapshotID = s.TestSnapshotID,
                         TheirServiceIsDown = s.TheirServiceIsDown,
                         Type = s.Type,
                         ZeroWageFilingRequired = s.ZeroWageFilingRequired,
                         ZeroWagesRequirement = s.ZeroWagesRequirement
                     }).ToList();                    
                    // The timestamp is set only after ToList returns, so the fifteen minutes count
                    // from the end of a successful load.
                    lastEFilingCacheTime = DateTime.Now;
                }
            }
        }

        // EPayment
        List<EPayment> _atlasEPaymentCache;
        DateTime lastEPaymentCacheTime = DateTime.MinValue;
        /// <summary>
        /// Payments follow the filing pattern with their own field and timestamp, so the two lists
        /// expire independently of each other.
        /// </summary>
        public List<EPayment> AtlasEPaymentInformations
        {
            get
            {
                CacheAtlasEPayments();
                return _atlasEPaymentCache;
            }
        }

        private void CacheAtlasEPayments()
        {
            lock (typeof(AtlasDataDirectDB))
            {
                if (_atlasEPaymentCache == null || (DateTime.Now - lastEPaymentCacheTime).TotalMinutes > 15)
                {
                    _atlasEPaymentCache = new List<EPayment>();
                    // Unlike the filing query, this one filters only on Active; ADPOnly is not
                    // consulted for payments.
                    _atlasEPaymentCache = atlasContext.EPayments.Where(row => row.Active == true)
                    .Select(p => new EPayment
                    {
                        Type = p.Type,
                        TheirServiceIsDown = p.TheirServiceIsDown,
                        TestSnapshotID = p.TestSnapshotID,
                        RefuseLatePayments = p.RefuseLatePayments,
                        OnlyMarriedForSequence = p.OnlyMarriedForSequence,
                        OnlyMarriedWhenPaymentFrequencyIs = p.OnlyMarriedWhenPaymentFrequencyIs,
                        OnlyMarriedOnThirdMonth = p.OnlyMarriedOnThirdMonth,
                        OnePaymentPerPeriod = p.OnePaymentPerPeriod,
                        Notes = p.Notes,
                        ManualCheckAllowed = p.ManualCheckAllowed,
                        Jurisdiction = p.Jurisdiction,
                        InstructionURL = p.InstructionURL,
                        InstructionPageNumber = p.InstructionPageNumber,
                        HoursToWaitUntilAcknowledgement = p.HoursToWaitUntilAcknowledgement,
                        HoursToForSequence = p.HoursToForSequence,
                        HasAcknowledger = p.HasAcknowledger,
                        FriendlyPaymentName = p.FriendlyPaymentName,
                        EFTConvenienceFee = p.EFTConvenienceFee,
                        EFTAllowed = p.EFTAllowed,
                        DefaultSubmissionMethodID = p.DefaultSubmissionMethodID,
                        CVVRequired = p.CVVRequired,
                        CreditCardConvenienceFee = p.CreditCardConvenienceFee,
                        CreditCardAllowed = p.CreditCardAllowed,
                        ConvenienceFee = p.ConvenienceFee,
                        AtlasEPaymentID = p.AtlasEPaymentID,
                        AssociatedEFilingID = p.AssociatedEFilingID,
                        Agency = p.Agency,
                        Active = p.Active
                    }).ToList();
                    // Set after the query completes, so a failed load leaves the old time and the
                    // next read retries.
                    lastEPaymentCacheTime = DateTime.Now;
                }
            }
        }

        // EPaymentFrequency
        Dictionary<TypeJur, List<EPaymentFrequency>> _epaymentFrequencyCache;
        DateTime lastEpaymentFrequencyCacheTime = DateTime.MinValue;
        /// <summary>
        /// A type and jurisdiction pair with no frequency rows has no key, so reading it through
        /// the indexer throws KeyNotFoundException; TryGetValue or ContainsKey avoids that.
        /// </summary>
        public Dictionary<TypeJur, List<EPaymentFrequency>> EPay_PaymentFrequencies
        {
            get
            {
                CacheEPaymentFrequencies();
                return _epaymentFrequencyCache;
            }
        }
        private void CacheEPaymentFrequencies()
        {
            lock (typeof(AtlasDataDirectDB))
            {
                if (_epaymentFrequencyCache == null || (DateTime.Now - lastEpaymentFrequencyCacheTime).TotalMinutes > 15)
                {
                    _epaymentFrequencyCache = new Dictionary<TypeJur, List<EPaymentFrequency>>();
                    var frequencyRows = atlasContext.EPaymentFrequencies;

                    // No filter is applied: every frequency row is copied and loaded with ToList,
                    // and the grouping below runs in memory.
                    var frequencies = frequencyRows.Select(frequency => new EPaymentFrequency
                    {
                        ACHAllowed = frequency.ACHAllowed,
                        CheckAllowed = frequency.CheckAllowed,
                        CheckNeedsVoucher = frequency.CheckNeedsVoucher,
                        DueHolidayAdjustment = frequency.DueHolidayAdjustment,
                        DueSaturdayAdjustment = frequency.DueSaturdayAdjustment,
                        DueSundayAdjustment = frequency.DueSundayAdjustment,
                        EPayAllowed = frequency.EPayAllowed,
                        Frequency = frequency.Frequency,
                        Jurisdiction = frequency.Jurisdiction,
                        Type = frequency.Type,
                        VoucherInstructions = frequency.VoucherInstructions,
                        VoucherName = frequency.VoucherName,
                        VoucherURL = frequency.VoucherURL,
                    }).ToList();

                    // Convert the EPaymentFrequency object into a Dictionary so it can be broken up by their unique TypeJuris.
                    foreach (var row in frequencies)
                    {
                        // Rows share a list when their keys compare equal as dictionary keys; for
                        // example, rows for (A, X), (A, X) and (A, Y) give two entries, one list
                        // of two rows and one of one, each kept in query order.
                        var key = new TypeJur(row.Type, row.Jurisdiction);
                        if (!_epaymentFrequencyCache.ContainsKey(key))
                        {
                            _epaymentFrequencyCache.Add(key, new List<EPaymentFrequency>());
                        }
                        _epaymentFrequencyCache[key].Add(row);
                    }
                    // The timestamp is written only after every row has been grouped.
                    lastEpaymentFrequencyCacheTime = DateTime.Now;
                }
            }
        }        

        // Agencies
        List<Agencies> _atlasAgencyInfoCache;
        DateTime lastAtlasAgencyInfoCache = DateTime.MinValue;

        public List<Agencies> AtlasAgencyInfos
        {
            get
            {
                CacheAgencyInfo();
                return _atlasAgencyInfoCache;
            }
        }
        /// <summary>
        /// Unlike the other loaders this one is public, so callers can run the expiry check, and a
        /// reload if due, before reading AtlasAgencyInfos; calling it while the cache is fresh does
        /// nothing.
        /// </summary>
        public void CacheAgencyInfo()
        {
            lock (typeof(AtlasDataDirectDB))
            {
                if (_atlasAgencyInfoCache == null || (DateTime.Now - lastAtlasAgencyInfoCache).TotalMinutes > 15)
                {
                    _atlasAgencyInfoCache = new List<Agencies>();

                    // All agency rows are loaded, with no filter.
                    var agencyRows = atlasContext.Agencies;

                    _atlasAgencyInfoCache = agencyRows.Select(agency => new Agencies
                    {
                        AccountNumberRequired = agency.AccountNumberRequired,
                        Address1 = agency.Address1,
                        Address2 = agency.Address2,
                        Address3 = agency.Address3,
                        Address4 = agency.Address4,
                        AgencyIconLink = agency.AgencyIconLink,
                        Email = agency.Email,
                        Agency = agency.Agency,
                        Jurisdiction = agency.Jurisdiction,
                        Phone = agency.Phone,
                        WebsiteName = agency.WebsiteName,
                        WebsiteURL = agency.WebsiteURL,
                    }).ToList();
                    lastAtlasAgencyInfoCache = DateTime.Now;
                }
            }
        }

        // Jurisdictions
        Dictionary<string, Jurisdictions> _jurisdictionsCache;
        DateTime lastjurisdictionCacheTime = DateTime.MinValue;
        /// <summary>
        /// Keyed by the Jurisdiction column with the default string comparer, so lookups are
        /// case-sensitive, and a code left out by the filter below has no key.
        /// </summary>
        public Dictionary<string, Jurisdictions> Jurisdictions
        {
            get
            {
                CacheJurisdictions();
                return _jurisdictionsCache;
            }
        }

        private void CacheJurisdictions()
        {
            lock (typeof(AtlasDataDirectDB))
            {
                if (_jurisdictionsCache == null || (DateTime.Now - lastjurisdictionCacheTime).TotalMinutes > 15)
                {
                    _jurisdictionsCache = new Dictionary<string, Jurisdictions>();
                    // The filter keeps rows whose parent is US, the US row itself, every Local
                    // Reporting row, and Local rows reported under themselves; a Local row whose
                    // ReportedUnderJurisdiction names another jurisdiction is left out.
                    // ToDictionary throws ArgumentException when two kept rows share a
                    // Jurisdiction value, which leaves the empty dictionary from the line above
                    // and the old timestamp, so the next read tries again.
                    _jurisdictionsCache = atlasContext.Jurisdictions
                   .Where(row =>
                       row.ParentJurisdiction == "US" ||
                       row.Jurisdiction == "US" ||
                       row.JurisdictionType == "Local Reporting" ||
                       (row.JurisdictionType == "Local" && row.Jurisdiction == row.ReportedUnderJurisdiction))
                   .ToDictionary(r => r.Jurisdiction, jurisdiction => new Jurisdictions
                   {
                       Jurisdiction = jurisdiction.Jurisdiction,
                       Name = jurisdiction.Name,
                       Abbreviation = jurisdiction.Abbreviation,
                       ParentJurisdiction = jurisdiction.ParentJurisdiction,
                       JurisdictionType = jurisdiction.JurisdictionType,
                       ReportedUnderJurisdiction = jurisdiction.ReportedUnderJurisdiction,
                       ADPImplemented = jurisdiction.ADPImplemented
                   });
                    lastjurisdictionCacheTime = DateTime.Now;
                }
            }
        }

        // Holidays
        List<EPaymentHoliday> _holidayCache;
        DateTime lastHolidayCacheTime = DateTime.MinValue;

        public List<EPaymentHoliday> AtlasHolidays
        {
            get
            {
                CacheAtlasHolidays();
                return _holidayCache;
            }
        }
        private void CacheAtlasHolidays()
        {
            lock (typeof(AtlasDataDirectDB))
            {
                if (_holidayCache == null || (DateTime.Now - lastHolidayCacheTime).TotalMinutes > 15)
                {
                    _holidayCache = new List<EPaymentHoliday>();
                    
                    // Every holiday row is loaded; JustForJurisdiction is copied as is, and this
                    // loader does not narrow the list to any jurisdiction.
                    _holidayCache = atlasContext.EPaymentHolidays.Select(holiday => new EPaymentHoliday
                       {
                           HolidayDate = holiday.HolidayDate,
                           HolidayName = holiday.HolidayName,
                           JustForJurisdiction = holiday.JustForJurisdiction,
                       }).ToList();
                    lastHolidayCacheTime = DateTime.Now;
                }
            }
        }

        /// <summary>
        /// This cache has no property; its list is tied to the source in _supportedTypeJursSource
        /// and is reached only through the method below.
        /// </summary>
        List<TypeJurAndMore> _supportedTypeJurs;
        /// <summary>
        /// Its initial value matters only while _supportedTypeJurs is null, and a null list forces
        /// a load anyway.
        /// </summary>
        PayrollSources _supportedTypeJursSource;
        DateTime lastSupportedTypeJursCacheTime = DateTime.MinValue;
        /// <summary>
        /// The cache holds the list of the last source asked for: a call with another source, or
        /// more than fifteen minutes after the last load, loads again.
        /// </summary>
        public List<TypeJurAndMore> GetSupportedTypeJursForPayrollViewerSource(PayrollSources source)
        {
            // Like the other caches, the check and the query run inside the type lock.
            lock (typeof(AtlasDataDirectDB))
            {
                // Alternating sources defeats the cache: calls with GSC, another source, then GSC
                // again load three times, while repeated GSC calls within fifteen minutes load
                // once.
                if (_supportedTypeJurs == null || _supportedTypeJursSource != source || (DateTime.Now - lastSupportedTypeJursCacheTime).TotalMinutes > 15)
                {
                    if (source == PayrollSources.GSCDataSource)
                    {
                        // For GSC, each row becomes a TypeJurAndMore built from type,
                        // jurisdiction, classification and the frequency condition, with null
                        // passed as the fifth argument.
                        _supportedTypeJurs = atlasContext.GSCSupportedTJsWithClassifications
                        .Select(s => new TypeJurAndMore(
                            s.Type,
                            s.Jurisdiction,
                            s.Classification,
                            s.OnlyNeededIfPaymentFrequencyIs,
                            null)).ToList();
                    }
                    else
                    {
                        // Sources other than GSC get an empty list, which is still cached and
                        // timestamped like a real result.
                        _supportedTypeJurs = new List<TypeJurAndMore>();
                    }
                    // Source and timestamp are recorded only after the list is built, so a failed
                    // GSC query leaves the previous list, source and time in place, and the same
                    // call made again retries.
                    _supportedTypeJursSource = source;
                    lastSupportedTypeJursCacheTime = DateTime.Now;
                }
                // Returning inside the lock hands back the list this call chose; that reference
                // keeps its contents even after a later reload replaces the field.
                return _supportedTypeJurs;
            }
        }
    }
}
