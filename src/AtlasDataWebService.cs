/*
 * Loads Atlas reference tables from EFPWebService.Client and serves them through the IAtlasData
 * members: e-filings, e-payments, payment frequencies, agencies, jurisdictions, holidays and
 * supported type/jurisdiction pairs. Each public property first calls its Cache method. That
 * method fetches every row and converts it with a static Convert method only while the cache field
 * is still null, then returns the same in-memory object on every later read. TypeJur pairs a type
 * with a jurisdiction and acts as a value-equal dictionary key and sort key. Transaction,
 * PaymentSchedule and FilingWorkerCalculations hold calculated results. EFilingDeadline wraps one
 * FilingWorkerCalculations and resolves its filing names when it is constructed.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data;
using Syvetix.EFP.EFPCommon.EFPWebServiceSpace;
using System.Linq;

namespace Syvetix.EFP.DeadlineCalculator
{
    public class AtlasDataWebService : IAtlasData
    {
        /// <summary>
        /// A null cache field means the data has not been loaded yet. This class never sets a
        /// filled cache back to null, so one instance keeps the first data it fetched.
        /// </summary>
        private List<EFiling> _atlasEFilingCache = null;
        private List<EPayment> _atlasEPaymentCache = null;
        private Dictionary<TypeJur, List<EPaymentFrequency>> _epaymentFrequencyCache = null;
        private List<Agencies> _atlasAgencyInfoCache = null;
        private Dictionary<string, Jurisdictions> _jurisdictionsCache = null;
        private List<EPaymentHoliday> _holidayCache = null;
        private List<TypeJurAndMore> _supportedTypeJurs = null;
        /// <summary>
        /// Records which source _supportedTypeJurs was loaded for, so
        /// GetSupportedTypeJursForPayrollViewerSource can tell when it must refetch.
        /// </summary>
        private PayrollViewer.PayrollSources _supportedTypeJursSource;

        /// <summary>
        /// Each timestamp is set when its cache is filled.
        /// </summary>
        private DateTime lastEFilingCacheTime = DateTime.MinValue;
        private DateTime lastEPaymentCacheTime = DateTime.MinValue;
        private DateTime lastEpaymentFrequencyCacheTime = DateTime.MinValue;
        private DateTime lastAtlasAgencyInfoCache = DateTime.MinValue;
        private DateTime lastjurisdictionCacheTime = DateTime.MinValue;
        private DateTime lastHolidayCacheTime = DateTime.MinValue;
        private DateTime lastSupportedTypeJursCacheTime = DateTime.MinValue;

        public List<EFiling> AtlasEFilingInformations
        {
            get
            {
                CacheAtlasEFilings();
                return _atlasEFilingCache;
            }
        }
        /// <summary>
        /// The cache field is assigned an empty list before the loop. If the service call or a
        /// conversion throws, the partly filled list stays non-null, and later calls do not retry
        /// the load.
        /// </summary>
        public void CacheAtlasEFilings()
        {
            if (_atlasEFilingCache == null)
            {
                _atlasEFilingCache = new List<EFiling>();
                foreach (FilingInfo fi in EFPWebService.Client.GetAllEFilings())
                {
                    _atlasEFilingCache.Add(ConvertWebServiceEFiling(fi));
                }
            }
            // This stamp sits outside the null check, so it records the latest call rather than
            // only the time the data was loaded.
            lastEFilingCacheTime = DateTime.Now;
        }
        public List<EPayment> AtlasEPaymentInformations
        {
            get
            {
                CacheAtlasEPayments();
                return _atlasEPaymentCache;
            }
        }
        /// <summary>
        /// Loads the e-payment list once. As with e-filings, a failure partway through leaves a
        /// non-null, partly filled cache that later calls do not refill.
        /// </summary>
        public void CacheAtlasEPayments()
        {
            if (_atlasEPaymentCache == null)
            {
                _atlasEPaymentCache = new List<EPayment>();
                foreach (PaymentInfo pi in EFPWebService.Client.GetAllEPayments())
                {
                    _atlasEPaymentCache.Add(ConvertWebServiceEPayment(pi));
                }
                lastEPaymentCacheTime = DateTime.Now;
            }
        }
        public Dictionary<TypeJur, List<EPaymentFrequency>> EPay_PaymentFrequencies
        {
            get
            {
                CacheEPaymentFrequencies();
                return _epaymentFrequencyCache;
            }
        }
        public void CacheEPaymentFrequencies()
        {
            // Groups the frequency rows by their type/jurisdiction pair, keeping the service's row
            // order within each group.
            if (_epaymentFrequencyCache == null)
            {
                _epaymentFrequencyCache = new Dictionary<TypeJur, List<EPaymentFrequency>>();
                foreach (PaymentFrequencyInfo pfi in EFPWebService.Client.GetAllEPaymentFrequencies())
                {
                    TypeJur tj = new TypeJur(pfi.Type, pfi.Jurisdiction);
                    // The lookup depends on TypeJur's value-based Equals and GetHashCode. Two rows
                    // with the same Type and Jurisdiction therefore land in the same list, even
                    // though each creates a new TypeJur.
                    if (!_epaymentFrequencyCache.ContainsKey(tj))
                    {
                        _epaymentFrequencyCache.Add(tj, new List<EPaymentFrequency>());
                    }
                    _epaymentFrequencyCache[tj].Add(ConvertWebServiceEPaymentFrequency(pfi));
                }
                lastEpaymentFrequencyCacheTime = DateTime.Now;
            }
        }
        public List<Agencies> AtlasAgencyInfos
        {
            get
            {
                CacheAgencyInfo();
                return _atlasAgencyInfoCache;
            }
        }
        public void CacheAgencyInfo()
        {
            if (_atlasAgencyInfoCache == null)
            {
                _atlasAgencyInfoCache = new List<Agencies>();
                foreach (AgencyInfo ai in EFPWebService.Client.GetAllAgencies())
                {
                    _atlasAgencyInfoCache.Add(ConvertWebServiceAgency(ai));
                }
                lastAtlasAgencyInfoCache = DateTime.Now;
            }
        }
        public Dictionary<string, Jurisdictions> Jurisdictions
        {
            get
            {
                CacheJurisdictions();
                return _jurisdictionsCache;
            }
        }
        public void CacheJurisdictions()
        {
            // The dictionary is keyed by the jurisdiction id that is also stored on each
            // Jurisdictions object.
            if (_jurisdictionsCache == null)
            {
                _jurisdictionsCache = new Dictionary<string, Jurisdictions>();
                foreach (JurisdictionInfo ji in EFPWebService.Client.GetAllJurisdictions())
                {
                    // Dictionary.Add throws ArgumentException on a duplicate jurisdiction id and
                    // ArgumentNullException on a null one. Either exception leaves the cache
                    // non-null and partly filled.
                    _jurisdictionsCache.Add(ji.Jurisdiction, ConvertWebServiceJurisdiction(ji));
                }
                lastjurisdictionCacheTime = DateTime.Now;
            }
        }
        public List<EPaymentHoliday> AtlasHolidays
        {
            get
            {
                CacheAtlasHolidays();
                return _holidayCache;
            }
        }
        /// <summary>
        /// Has no access modifier, so it is private, unlike the other Cache methods; the
        /// AtlasHolidays property is the only way to reach it from outside.
        /// </summary>
        void CacheAtlasHolidays()
        {
            if (_holidayCache == null)
            {
                _holidayCache = new List<EPaymentHoliday>();
                foreach (HolidayInfo hi in EFPWebService.Client.GetAllHolidays())
                {
                    _holidayCache.Add(ConvertWebServiceHoliday(hi));
                }
                lastHolidayCacheTime = DateTime.Now;
            }
        }
        /// <summary>
        /// Caches the list of the last source asked for; a call with a different source loads that
        /// source's list.
        /// </summary>
        public List<TypeJurAndMore> GetSupportedTypeJursForPayrollViewerSource(PayrollViewer.PayrollSources source)
        {
            // This is a single-slot cache. For example, calls for sources A, A, B, A make three
            // service calls, because switching to B discards A's list.
            if (_supportedTypeJurs == null || _supportedTypeJursSource != source)
            {
                // The service receives the source's ToString() text. Each returned row is copied
                // into a TypeJurAndMore, which keeps type, jurisdiction, classification and both
                // frequency fields.
                _supportedTypeJurs = EFPWebService.Client.GetSupportedTypeJursForPayrollViewerSourceNew(source.ToString()).Select(s => new TypeJurAndMore(s.Type, s.Jurisdiction, s.Classification, s.FilingOnlyNeededIfPaymentFrequencyIs, s.PaymentFrequency)).ToList();
                _supportedTypeJursSource = source;
                lastSupportedTypeJursCacheTime = DateTime.Now;
            }
            // The cached list itself is returned, not a copy, so a caller that modifies it changes
            // what later callers see for the same source.
            return _supportedTypeJurs;
        }

        /// <summary>
        /// Copies the service record property by property. A few names differ between the two
        /// types: EFilingID becomes AtlasEFilingID, DefaultSubmissioinMethod becomes
        /// DefaultSubmissionMethodID, and ZeroWagesFilingRequirement becomes ZeroWagesRequirement.
        /// </summary>
        static EFiling ConvertWebServiceEFiling(FilingInfo f)
        {
            return new EFiling
            {
                Active = f.Active,
                ADPOnly = f.ADPOnly,
                Agency = f.Agency,
                AssociatedEPaymentID = f.AssociatedEPaymentID,
                AtlasEFilingID = f.EFilingID,
                DefaultFrequency = f.DefaultFrequency,
                DefaultSubmissionMethodID = f.DefaultSubmissioinMethod,
                DMFFriendlyName = f.DMFFriendlyName,
                DueHolidayAdjustment = f.DueHolidayAdjustment,
                DueSaturdayAdjustment = f.DueSaturdayAdjustment,
                DueSundayAdjustment = f.DueSundayAdjustment,
                EFileDueSameDayAsPaperFile = f.EFileDueSameDayAsPaperFile,
                EmployeeDetailIncluded = f.EmployeeDetailIncluded,
                Form = f.Form,
                FormName = f.FormName,
                FriendlyName = f.FriendlyName,
                HasAcknowledger = f.HasAcknowledger,
                HoursToWaitUntilAcknowledge = f.HoursToWaitUntilAcknowledge,
                InstructionURL = f.InstructionURL,
                Jurisdiction = f.Jurisdiction,
                MustFileElectronicallyIf = f.MustFileElectronicallyIf,
                Notes = f.Notes,
                OldSpecID = f.OldSpecID,
                OnlyMarriedOnThirdMonth = f.OnlyMarriedOnThirdMonth,
                OnlyMarriedWhenPaymentFrequencyIs = f.OnlyMarriedWhenPaymentFrequencyIs,
                OnlyNeededIfPaymentFrequencyIs = f.OnlyNeededIfPaymentFrequencyIs,
                RefuseLateFiles = f.RefuseLateFiles,
                SpecURL = f.SpecURL,
                StateDueDate = f.StateDueDate,
                SubmissionURL = f.SubmissionURL,
                TestSnapshotID = f.TestSnapshotID,
                TheirServiceIsDown = f.TheirServiceIsDown,
                Type = f.Type,
                ZeroWageFilingRequired = f.ZeroWageFilingRequired,
                ZeroWagesRequirement = f.ZeroWagesFilingRequirement
            };
        }
        /// <summary>
        /// Copies the service record property by property. EPaymentID becomes AtlasEPaymentID,
        /// AssociatedFilingID becomes AssociatedEFilingID, and DefaultSubmissioinMethod becomes
        /// DefaultSubmissionMethodID.
        /// </summary>
        static EPayment ConvertWebServiceEPayment(PaymentInfo p)
        {
            return new EPayment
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
                DefaultSubmissionMethodID = p.DefaultSubmissioinMethod,
                CVVRequired = p.CVVRequired,
                CreditCardConvenienceFee = p.CreditCardConvenienceFee,
                CreditCardAllowed = p.CreditCardAllowed,
                ConvenienceFee = p.ConvenienceFee,
                AtlasEPaymentID = p.EPaymentID,
                AssociatedEFilingID = p.AssociatedFilingID,
                Agency = p.Agency,
                Active = p.Active
            };
        }
        /// <summary>
        /// Copies the service record's method flags, weekend and holiday due-date adjustments, and
        /// voucher fields onto a new EPaymentFrequency.
        /// </summary>
        static EPaymentFrequency ConvertWebServiceEPaymentFrequency(PaymentFrequencyInfo frequency)
        {
            EPaymentFrequency f = new EPaymentFrequency();
            f.ACHAllowed = frequency.ACHAllowed;
            f.CheckAllowed = frequency.CheckAllowed;
            f.CheckNeedsVoucher = frequency.CheckNeedsVoucher;
            f.DueHolidayAdjustment = frequency.DueHolidayAdjustment;
            f.DueSaturdayAdjustment = frequency.DueSaturdayAdjustment;
            f.DueSundayAdjustment = frequency.DueSundayAdjustment;
            f.EPayAllowed = frequency.EPayAllowed;
            f.Frequency = frequency.Frequency;
            f.Jurisdiction = frequency.Jurisdiction;
            f.Type = frequency.Type;
            f.VoucherInstructions = frequency.VoucherInstructions;
            f.VoucherName = frequency.VoucherName;
            f.VoucherURL = frequency.VoucherURL;
            return f;
        }
        /// <summary>
        /// Copies the agency's contact details and account-number flag onto a new Agencies object.
        /// </summary>
        static Agencies ConvertWebServiceAgency(AgencyInfo agency)
        {
            Agencies a = new Agencies();
            a.AccountNumberRequired = agency.AccountNumberRequired;
            a.Address1 = agency.Address1;
            a.Address2 = agency.Address2;
            a.Address3 = agency.Address3;
            a.Address4 = agency.Address4;
            a.AgencyIconLink = agency.AgencyIconLink;
            a.Email = agency.Email;
            a.Agency = agency.Agency;
            a.Jurisdiction = agency.Jurisdiction;
            a.Phone = agency.Phone;
            a.WebsiteName = agency.WebsiteName;
            a.WebsiteURL = agency.WebsiteURL;
            return a;
        }
        /// <summary>
        /// Copies the jurisdiction's id, names, hierarchy fields and the ADPImplemented flag.
        /// </summary>
        static Jurisdictions ConvertWebServiceJurisdiction(JurisdictionInfo jurisdiction)
        {
            Jurisdictions j = new Jurisdictions();
            j.Jurisdiction = jurisdiction.Jurisdiction;
            j.Name = jurisdiction.Name;
            j.Abbreviation = jurisdiction.Abbreviation;
            j.ParentJurisdiction = jurisdiction.ParentJurisdiction;
            j.JurisdictionType = jurisdiction.JurisdictionType;
            j.ReportedUnderJurisdiction = jurisdiction.ReportedUnderJurisdiction;
            j.ADPImplemented = jurisdiction.ADPImplemented;
            return j;
        }

        /// <summary>
        /// Copies the date and name of one holiday, plus the jurisdiction it is limited to.
        /// </summary>
        static EPaymentHoliday ConvertWebServiceHoliday(HolidayInfo holiday)
        {
            EPaymentHoliday h = new EPaymentHoliday();
            h.HolidayDate = holiday.HolidayDate;
            h.HolidayName = holiday.HolidayName;
            h.JustForJurisdiction = holiday.JustForJurisdiction;
            return h;
        }

    }
    /// <summary>
    /// A type/jurisdiction pair compared by value, with an ordinal, case-sensitive string match on
    /// both fields. Its Equals, GetHashCode and operators make it usable as a dictionary key, and
    /// CompareTo gives it a sort order.
    /// </summary>
    [Serializable]
    public class TypeJur : IComparable<TypeJur>
    {
        public TypeJur(string type, string jurisdiction)
        {
            Type = type;
            Jurisdiction = jurisdiction;
        }
        public string Type;
        public string Jurisdiction;
        public override int GetHashCode()
        {
            // Adds the two string hashes, so equal pairs always hash alike. It throws
            // NullReferenceException if either field is null.
            return Type.GetHashCode() + Jurisdiction.GetHashCode();
        }
        public override bool Equals(object obj)
        {
            // The cast throws InvalidCastException for any object that is not a TypeJur. A null
            // argument casts to null, and the overloaded == below handles that without recursion.
            // Extra fields on TypeJurAndMore are ignored, so it equals a plain TypeJur with the
            // same pair.
            TypeJur tj = (TypeJur)obj;
            if (tj == null)
            {
                return false;
            }
            else
            {
                return tj.Type == this.Type && tj.Jurisdiction == this.Jurisdiction;
            }
        }
        public override string ToString()
        {
            // Reading AtlasUtils.Jurisdictions can trigger the first data load. An id with no
            // entry falls back to the raw id, so the result reads as "<jurisdiction id> <type>".
            if (!AtlasUtils.Jurisdictions.ContainsKey(Jurisdiction))
            {
                return Jurisdiction + " " + Type;
            }
            Jurisdictions j = AtlasUtils.Jurisdictions[Jurisdiction];
            return j.Abbreviation + " " + Type;
        }
        /// <summary>
        /// Indexes the dictionary directly, so an unknown jurisdiction throws KeyNotFoundException,
        /// unlike ToString and JurisdictionName.
        /// </summary>
        public string ToStringWithJurisdictionName()
        {
            Jurisdictions j = AtlasUtils.Jurisdictions[Jurisdiction];
            return j.Name + " " + Type;
        }
        public string JurisdictionName
        {
            get
            {
                // Returns an empty string, not null, when the jurisdiction is unknown.
                if (AtlasUtils.Jurisdictions.ContainsKey(Jurisdiction))
                {
                    return AtlasUtils.Jurisdictions[Jurisdiction].Name;
                }
                else
                {
                    return "";
                }
            }
        }
        public static bool operator ==(TypeJur x, TypeJur y)
        {
            // Casting to object makes the null checks compare references instead of calling this
            // operator again, which would recurse without end.
            object ox = x, oy = y;
            if (ox == null && oy == null) return true;
            if (ox == null && oy != null) return false;
            if (ox != null && oy == null) return false;
            else return x.Equals(y);
        }
        public static bool operator !=(TypeJur x, TypeJur y)
        {
            // ReferenceEquals serves the same purpose here as the object casts in operator ==.
            bool null1 = ReferenceEquals(x, null);
            bool null2 = ReferenceEquals(y, null);
            if (null1 != null2) return true; // only one is null
            if (null1) return false; // both are null
            else return !x.Equals(y);
        }

        public int CompareTo(TypeJur other)
        {
            // This null test uses the overloaded ==. A non-null string compared with null returns
            // a positive value, so a null other sorts first. If this Jurisdiction is itself null,
            // the call throws.
            if (other == null)
            {
                return Jurisdiction.CompareTo(null);
            }
            // Builds the sort key as jurisdiction followed by type with no separator. Jurisdiction
            // "US" gets a leading "_", so "US" with type "T" becomes "_UST", which moves US
            // relative to the other ids. string.CompareTo uses the current culture's comparison
            // rules.
            string myJur = (Jurisdiction == "US" ? "_" + Jurisdiction : Jurisdiction) + Type;
            string otherJur = (other.Jurisdiction == "US" ? "_" + other.Jurisdiction : other.Jurisdiction) + other.Type;
            return myJur.CompareTo(otherJur);
        }
    }

    /// <summary>
    /// Adds the classification and two payment-frequency strings from the
    /// supported-type/jurisdiction service rows. Equality and hashing still use only the inherited
    /// type and jurisdiction.
    /// </summary>
    [Serializable]
    public class TypeJurAndMore : TypeJur
    {
        public string Classification;
        public string FilingOnlyNeededIfPaymentFrequencyIs;
        public string PaymentFrequency;
        public TypeJurAndMore(string type, string jurisdiction, string classification, string filingOnlyNeededIfPaymentFrequencyIs, string paymentFrequency)
            : base(type, jurisdiction)
        {
            FilingOnlyNeededIfPaymentFrequencyIs = filingOnlyNeededIfPaymentFrequencyIs;
            PaymentFrequency = paymentFrequency;
            Classification = classification;
        }
    }

    /// <summary>
    /// One dated money movement, carrying its amount, the running balance and the tax base.
    /// </summary>
    [Serializable]
    public class Transaction
    {
        public decimal Amount, TaxBase;
        public DateTime TransactionDate;
        public decimal Balance;

        public Transaction() { }
        public Transaction(decimal amount, DateTime transactionDate, decimal balance, decimal taxBase)
        { Amount = amount; TransactionDate = transactionDate; Balance = balance; TaxBase = taxBase; }
    }
    /// <summary>
    /// A transaction tied to a type/jurisdiction pair, with its frequency, reporting period, due
    /// date, explanation text and an optional warning.
    /// </summary>
    [Serializable]
    public class TaxWithheldTransaction : Transaction, ICloneable
    {
        public TypeJur TJ;
        public string ExplanationFrequency, Frequency;
        public DateTime ReportingPeriodStartDate, ReportingPeriodEndDate;
        public DateTime DueDate;
        public string ExplanationDueDate;
        public bool SpecialLiabilityIndicator;
        public string Warning;
        /// <summary>
        /// The private parameterless constructor exists so that Clone can build an empty instance
        /// and fill it.
        /// </summary>
        TaxWithheldTransaction() { }
        public TaxWithheldTransaction(TypeJur TJ, decimal amount, DateTime transactionDate, decimal balance, decimal taxBase, bool specialLiabilityIndicator = false) : base(amount, transactionDate, balance, taxBase) { this.TJ = TJ; SpecialLiabilityIndicator = specialLiabilityIndicator; }

        /// <summary>
        /// The copy is shallow, so the TJ reference is shared with the original. Only the fields
        /// named in the initializer are carried over; any other field keeps its default in the
        /// copy.
        /// </summary>
        public object Clone()
        {
            return new TaxWithheldTransaction() { TJ = this.TJ, ExplanationFrequency = this.ExplanationFrequency, Frequency = this.Frequency, DueDate = this.DueDate, ExplanationDueDate = this.ExplanationDueDate, Warning = this.Warning, SpecialLiabilityIndicator = this.SpecialLiabilityIndicator, Amount = this.Amount, TransactionDate = this.TransactionDate, Balance = this.Balance, };
        }
    }
    /// <summary>
    /// A list of payment deadlines, with helpers that total, pick the earliest, or report the pair
    /// the list belongs to.
    /// </summary>
    [Serializable]
    public class PaymentSchedule : List<EPaymentDeadline>
    {
        public PaymentSchedule() { }
        /// <summary>
        /// Sums AmountDue for every deadline whose DueDateUTC is strictly earlier than midnight
        /// starting afterDate's day. For example, with afterDate at 15:00 on day D, a deadline at
        /// 09:00 on D is not counted, while one at 23:00 on D-1 is. An empty schedule gives 0, and
        /// no time-zone conversion is applied to afterDate.
        /// </summary>
        public decimal DueBefore(DateTime afterDate)
        {
            decimal ret = 0;
            foreach (EPaymentDeadline td in this)
            {
                if (td.DueDateUTC < afterDate.Date)
                {
                    ret += td.AmountDue;
                }
            }
            return ret;
        }
        public EPaymentDeadline FirstDuePayment
        {
            get
            {
                // Returns the deadline with the earliest DueDateUTC, or null when the schedule is
                // empty. OrderBy is stable, so among ties the one that comes first in the list
                // wins.
                return this.OrderBy(tp => tp.DueDateUTC).FirstOrDefault();
            }
        }
        public TypeJur TJ
        {
            get
            {
                // Reads the pair from the first transaction of the first deadline. It returns null
                // when there are no deadlines or that first deadline has no transactions.
                if (Count == 0 || this[0].underlyingTransactions.Count == 0)
                {
                    return null;
                }
                else
                {
                    return this[0].underlyingTransactions[0].TJ;
                }
            }
        }
    }
    /// <summary>
    /// Presents one filing deadline for display. Dates come from the wrapped calculations, and the
    /// names come from the filing row found at construction.
    /// </summary>
    public class EFilingDeadline : IEFPDeadline
    {
        FilingWorkerCalculations calcs;
        string currentPaymentFrequencyForSameTJ;
        string friendlyName;
        string formName;
        string agencyName;
        TimeZoneInfo desiredTimeZone;
        public PayrollViewer.PayrollSources PayrollSource;
        public EFilingDeadline(FilingWorkerCalculations calcs, string currentPaymentFrequencyForSameTJ, TimeZoneInfo desiredTimeZone)
        {
            this.calcs = calcs;
            this.currentPaymentFrequencyForSameTJ = currentPaymentFrequencyForSameTJ;
            this.desiredTimeZone = desiredTimeZone;
            // The payment frequency is passed along with the pair so the lookup can choose among
            // filing rows that differ by frequency.
            EFiling filing = Main.GetSpecificAtlasFilingInformationFor(calcs.TJ, currentPaymentFrequencyForSameTJ);
            if (filing == null)
            {
                // A missing filing row is fatal, so every constructed instance has non-null filing
                // data behind its names.
                throw new Exception("I was trying to get information on the report filing deadline for " + calcs.TJ + " for a client with a payment frequency of " + currentPaymentFrequencyForSameTJ + ", but i couldn't find anything in atlas.efilings that matches this requirement.  I have no idea what to do.  Something's seriously wrong, probably bad data in atlas.");
            }
            friendlyName = filing.FriendlyName;
            formName = filing.FormName;
            agencyName = filing.Agency;
        }
        public override string ToString()
        {
            return string.Format("Jur: {0} - Type: {1} - Due: {2}", JurisdictionName, TypeString, DueDateString);
        }

        public string FullJurTypeString
        {
            get
            {
                return TJ.Jurisdiction.ToString() + " " + TJ.Type.ToString();
            }
        }
        public string FriendlyLinkType { get; set; }
        public string LinkNameForDisplay
        {
            get
            {
                // LinkNameForDisplay and Classification both read and write the same
                // FriendlyLinkType, so setting either one changes both.
                if (FriendlyLinkType != null)
                {
                    // Only this value is renamed for display. Any other non-null value is shown
                    // unchanged, and null is shown as "File Return".
                    if (FriendlyLinkType == "FileAndPayReturn")
                        return "E-File and Pay";
                    return FriendlyLinkType;
                }
                return "File Return";
            }
            set { FriendlyLinkType = value; }
        }
        public string Classification
        {
            get
            {
                // Unlike LinkNameForDisplay, this property does not rename "FileAndPayReturn".
                if (FriendlyLinkType != null)
                    return FriendlyLinkType;
                return "File Return";
            }
            set { FriendlyLinkType = value; }
        }
        public string TypeString
        {
            get
            {
                return TJ.Type.ToString();
            }
        }
        public string FriendlyName
        {
            get
            {
                return friendlyName;
            }
        }
        public string JurisdictionAbbreviation
        {
            get { return Main.GetJurisdictionRowForJurisdictionID(TJ.Jurisdiction).Abbreviation; }
        }
        public string JurisdictionName
        {
            get { return Main.GetJurisdictionRowForJurisdictionID(TJ.Jurisdiction).Name; }
        }
        public string AmountString
        {
            get
            {
                // Filings carry no amount, so this is always empty.
                return String.Empty;
            }
        }

        public string AmountAndFriendlyName
        {
            get
            {
                return FriendlyName;
            }
        }
        /// <summary>
        /// For example, jurisdiction name N and friendly name F produce "N F must be filed by
        /// &lt;DueDateString&gt;.".
        /// </summary>
        public string BriefDescription
        {
            get
            {
                string name = Main.GetJurisdictionRowForJurisdictionID(calcs.TJ.Jurisdiction).Name;
                return name + " " + AmountAndFriendlyName + " must be filed by " + DueDateString + ".";
            }
        }
        public DateTime DueDateUTC
        {
            // Reads calcs on every access, so changes made to the shared calculations object after
            // construction show up here.
            get { return calcs.FilingDueDateUTC; }
        }
        public string DueDateString
        {
            get
            {
                // ConvertTimeFromUtc throws ArgumentException when the stored DateTime has Kind
                // Local. The short date and time formats follow the current culture.
                DateTime convertedDueDate = TimeZoneInfo.ConvertTimeFromUtc(calcs.FilingDueDateUTC, desiredTimeZone);
                return convertedDueDate.ToShortDateString() + " " + convertedDueDate.ToShortTimeString() + " " + Main.GetTimeZoneAbreviation(desiredTimeZone);
            }
        }

        public TypeJur TJ
        {
            get { return calcs.TJ; }
        }
    }

    /// <summary>
    /// Holds the results of one filing-deadline calculation: the pair, the reporting period, the
    /// due date in UTC and the filing frequency. IsMarried is not set by either constructor.
    /// </summary>
    public class FilingWorkerCalculations
    {
        public TypeJur TJ;
        public string ReportingPeriodName;
        public DateTime ReportingPeriodStart, ReportingPeriodEnd;
        public DateTime FilingDueDateUTC;
        public string FilingFrequency;
        public bool IsMarried;

        public FilingWorkerCalculations() { }

        public FilingWorkerCalculations(TypeJur tj, string reportingPeriodName, DateTime reportingPeriodStart, DateTime reportingPeriodEnd, DateTime filingDueDateUTC, string filingFrequency)
        {
            TJ = tj;
            ReportingPeriodEnd = reportingPeriodEnd;
            ReportingPeriodName = reportingPeriodName;
            ReportingPeriodStart = reportingPeriodStart;
            FilingDueDateUTC = filingDueDateUTC;
            FilingFrequency = filingFrequency;
        }
        public override string ToString()
        {
            // Throws NullReferenceException when TJ is null, which is the case after the
            // parameterless constructor.
            return TJ.ToString() + " " + ReportingPeriodName + " due " + FilingDueDateUTC;
        }
    }
}
