/*
 * Sets up the shared test fixture. The static constructor writes one Atlas data set as XML into a
 * temp file for this process and points the EFP_SERVICE_DATA_FILE environment variable at it. Use
 * installs fresh AtlasDataWebService caches, and Company saves tracking rows under a new company
 * id and returns a tracker for that id. TestPayrollViewer fills CachingPayrollViewer's caches from
 * rows a test supplies, so calculations see only those rows.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Syvetix.EFP.DeadlineCalculator.PayrollViewer;
using Syvetix.EFP.EFPCommon.EFPWebServiceSpace;
using Xunit;

// Main and AtlasUtils keep process-wide caches, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Syvetix.EFP.DeadlineCalculator.Tests
{
    /// <summary>
    /// Writes one Atlas data set into the EFP web service stand-in's file and points AtlasUtils at
    /// AtlasDataWebService over it. Each test company keeps its own tracking rows in that file.
    /// </summary>
    static class TestAtlas
    {
        /// <summary>
        /// This is the Windows zone id. The one TimeZoneInfo covers both standard and daylight
        /// time, which is why expected due times switch between 16:00 and 15:00 UTC.
        /// </summary>
        public static readonly TimeZoneInfo Eastern = TimeZoneInfo.FindSystemTimeZoneById("Eastern Standard Time");
        /// <summary>
        /// The Guid gives each test process its own file.
        /// </summary>
        static readonly string file = Path.Combine(Path.GetTempPath(), "efp-service-" + Guid.NewGuid() + ".xml");
        /// <summary>
        /// Ids start at 1 and only grow, so companies created in one run never share an id.
        /// </summary>
        static int nextCompany = 1;
        /// <summary>
        /// Each of these nine gets all eight frequencies with only EPayAllowed set. That leaves
        /// every weekend and holiday adjustment null.
        /// </summary>
        static readonly string[] StateWorkerJurisdictions = { "US-AR", "US-AZ", "US-CO", "US-KY", "US-RI", "US-MO-St.Louis", "US-OH-GermantownCity", "US-OH-MadeiraCity", "US-OH-XeniaCity" };

        static TestAtlas()
        {
            // A static constructor runs once, before Eastern, Use or Company is first reached. So
            // the variable and the file are in place before any test calls the service.
            Environment.SetEnvironmentVariable("EFP_SERVICE_DATA_FILE", file);
            // The set holds five jurisdictions, twelve filings, four payments and 3 × 3 + 9 × 8 =
            // 81 payment frequency rows. Only US Monthly carries the 941-V voucher, which appears
            // in the federal brief description. Only US-ME leaves Saturday dates unmoved. Oregon's
            // OR-OQ filing is needed only for Monthly or Quarterly payers, and the Missouri-only
            // holiday uses a lowercase jurisdiction.
            EFPServiceData data = new EFPServiceData
            {
                Jurisdictions = new[] { Jur("US", "Federal", "US", null), Jur("US-MO", "Missouri", "MO", "US"), Jur("US-OR", "Oregon", "OR", "US"), Jur("US-ME", "Maine", "ME", "US"), Jur("US-RI", "Rhode Island", "RI", "US") },
                Filings = new[]
                {
                    Filing(1, "Withholding", "US", "Form 941", "Quarterly", null),
                    Filing(2, "Withholding", "US-MO", "MO-941", "Monthly", "NONE"),
                    Filing(3, "Annual Withholding", "US-MO", "MO W-3", "Annual", "ANY", stateDueDate: new DateTime(2000, 1, 18)),
                    Filing(4, "Withholding", "US-OR", "OR-OQ", "Quarterly", "Monthly, Quarterly"),
                    Filing(5, "Withholding", "US-OR", "OR-WR", "Annual", "Annual", stateDueDate: new DateTime(2000, 2, 29)),
                    Filing(6, "Unemployment", "US-OR", "OR-OQ UI", "Quarterly", "ALL"),
                    Filing(7, "New Hire", "US-MO", "MO New Hire", "Monthly", null, adpOnly: true),
                    Filing(8, "Withholding", "US-RI", "RI-941", "Monthly", null, adjustment: "Previous"),
                    Filing(9, "1099-MISC", "US", "Form 1099-MISC", "Annual", null),
                    Filing(10, "T4", "CA", "T4 Summary", "Annual", null, stateDueDate: new DateTime(2000, 2, 29)),
                    Filing(11, "T4A", "CA", "T4A Summary", "Monthly", null),
                    Filing(12, "Withholding", "US-OH-MiamisburgCity", "Miamisburg W-1", "Monthly", null),
                },
                Payments = new[] { Payment(1, "Withholding", "US", "Federal Withholding (941)", "IRS"), Payment(2, "Withholding", "US-OR", "Oregon Withholding", "Oregon Department of Revenue"), Payment(3, "Withholding", "US-ME", "Maine Withholding", "Maine Revenue Services"), Payment(4, "Withholding", "US-OH-MadeiraCity", "Madeira Withholding", "Madeira") },
                PaymentFrequencies = new[] { "US", "US-OR", "US-ME" }.SelectMany(j => new[] { "Semi-Weekly", "Monthly", "Quarterly" }.Select(f => new PaymentFrequencyInfo
                {
                    Type = "Withholding", Jurisdiction = j, Frequency = f, EPayAllowed = true, ACHAllowed = true,
                    DueHolidayAdjustment = "Next", DueSaturdayAdjustment = j == "US-ME" ? null : "Next", DueSundayAdjustment = "Next",
                    VoucherName = j == "US" && f == "Monthly" ? "941-V" : null
                })).Concat(StateWorkerJurisdictions.SelectMany(j => new[] { "Daily", "Weekly", "Semi-Weekly", "Twice-Monthly", "Quarter-Monthly", "Monthly", "Quarterly", "Annual" }.Select(f => new PaymentFrequencyInfo
                {
                    Type = "Withholding", Jurisdiction = j, Frequency = f, EPayAllowed = true // no weekend or holiday moves: the worker's own date stands
                }))).ToArray(),
                Agencies = new[] { new AgencyInfo { Agency = "IRS", Jurisdiction = "US", Phone = "800-829-4933" }, new AgencyInfo { Agency = "Missouri Department of Revenue", Jurisdiction = "US-MO", AccountNumberRequired = true } },
                Holidays = new[] { new HolidayInfo { HolidayDate = new DateTime(2026, 6, 19), HolidayName = "Missouri only", JustForJurisdiction = "us-mo" }, new HolidayInfo { HolidayDate = new DateTime(2026, 12, 24), HolidayName = "Christmas Eve" } },
                SupportedTypeJurs = new[]
                {
                    new SupportedTypeJurInfo { PayrollSource = "GSCDataSource", Type = "Withholding", Jurisdiction = "US-MO", Classification = "FileAndPayReturn", FilingOnlyNeededIfPaymentFrequencyIs = "Monthly" }
                }
            };
            // The using block closes the file once serialization finishes.
            using (Stream s = File.Create(file))
                new XmlSerializer(typeof(EFPServiceData)).Serialize(s, data);
        }

        /// <summary>Fresh AtlasDataWebService caches over the test data.</summary>
        public static void Use()
        {
            // Each call creates a new instance, so caches filled by an earlier test are dropped.
            AtlasUtils.SetAtlasDataInterface(new AtlasDataWebService());
        }

        /// <summary>A new company in the stand-in's file holding these tracking rows.</summary>
        public static CloudDeadlineTrackerInfo Company(IEnumerable<Syvetix.EFP.EFPCommon.EFPWebServiceSpace.FilingTrackingInfo> filings, IEnumerable<Syvetix.EFP.EFPCommon.EFPWebServiceSpace.PaymentTrackingInfo> payments, out int id)
        {
            // Use runs first so these saves go through fresh caches.
            Use();
            // Post-increment means the first company gets id 1.
            id = nextCompany++;
            EFPWebService.Client.SaveFilingTrackingInfosForCompany(id, "C" + id, filings.ToArray(), true);
            EFPWebService.Client.SavePaymentTrackingInfosForCompany(id, "C" + id, payments.ToArray(), true);
            // Tests later build a second tracker from the same id and "C" + id name to read back
            // what was saved.
            return new CloudDeadlineTrackerInfo(id, "C" + id);
        }

        static JurisdictionInfo Jur(string jurisdiction, string name, string abbreviation, string parent)
        {
            // Only the US row has no parent, so it alone is typed Federal and every other
            // jurisdiction is State.
            return new JurisdictionInfo { Jurisdiction = jurisdiction, Name = name, Abbreviation = abbreviation, ParentJurisdiction = parent, JurisdictionType = parent == null ? "Federal" : "State" };
        }

        static FilingInfo Filing(int id, string type, string jurisdiction, string friendlyName, string defaultFrequency, string onlyNeededIf, bool adpOnly = false, string adjustment = "Next", DateTime? stateDueDate = null)
        {
            // One adjustment value covers holidays, Saturdays and Sundays alike. FormName repeats
            // FriendlyName, and Agency is derived from the jurisdiction.
            return new FilingInfo
            {
                EFilingID = id, Type = type, Jurisdiction = jurisdiction, FriendlyName = friendlyName, FormName = friendlyName, Agency = "Agency " + jurisdiction,
                DefaultFrequency = defaultFrequency, OnlyNeededIfPaymentFrequencyIs = onlyNeededIf, Active = true, ADPOnly = adpOnly,
                DueHolidayAdjustment = adjustment, DueSaturdayAdjustment = adjustment, DueSundayAdjustment = adjustment, StateDueDate = stateDueDate
            };
        }

        static PaymentInfo Payment(int id, string type, string jurisdiction, string friendlyName, string agency)
        {
            // Every payment is active and EFT-allowed, with the same 1.5 convenience fee.
            return new PaymentInfo { EPaymentID = id, Type = type, Jurisdiction = jurisdiction, FriendlyPaymentName = friendlyName, Agency = agency, Active = true, EFTAllowed = true, ConvenienceFee = 1.5m };
        }
    }

    /// <summary>A caller's payroll viewer: CachingPayrollViewer filled from rows the test gives.</summary>
    class TestPayrollViewer : CachingPayrollViewer
    {
        readonly List<BasicLiability> rows;
        readonly PayrollSources source;
        /// <summary>
        /// This list is empty unless a test adds hire dates before the hire cache is refreshed.
        /// </summary>
        public List<DateTime> Hires = new List<DateTime>();

        public TestPayrollViewer(PayrollSources source, params BasicLiability[] rows)
        {
            this.source = source;
            // ToList copies the rows, so later changes to the caller's array do not reach the
            // cache.
            this.rows = rows.ToList();
        }

        public static BasicLiability Row(string type, string jurisdiction, DateTime checkDate, decimal amount, decimal wages = 1000)
        {
            return new BasicLiability(checkDate, jurisdiction, type, amount, wages);
        }

        public override PayrollSources PayrollViewerID { get { return source; } }
        public override void Init(string[] initargs, IDeadlineTrackerInfo deadlineTrackerInfo) { }
        /// <summary>
        /// These return fixed answers whatever rows the viewer holds.
        /// </summary>
        public override FederalUSPaymentFrequencies GetFederalUSPaymentFrequency() { return FederalUSPaymentFrequencies.Semi_Weekly; }
        public override decimal GetFederalUSNextDueAmount() { return 0; }
        /// <summary>
        /// Residency is always US and MO, whatever jurisdictions the rows name.
        /// </summary>
        public override void RefreshCorporateResidencyCache() { _countryResidencyCache = "US"; _stateResidencyCache = "MO"; }
        /// <summary>
        /// Hire dates are cached in ascending order.
        /// </summary>
        public override void RefreshHireDatesCache() { _hireDatesCache = Hires.OrderBy(d => d).ToList(); }

        public override void RefreshLiabilitiesCache()
        {
            // OrderBy(r => r) sorts with BasicLiability's default comparer. Grouping by PK then
            // keeps each type/jurisdiction list in that order.
            _liabilitiesCache = rows.OrderBy(r => r).ToList();
            _liabilitiesPerTypeJurCache = _liabilitiesCache.GroupBy(r => r.PK).ToDictionary(g => g.Key, g => g.ToList());
        }
    }
}
