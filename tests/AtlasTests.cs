/*
 * Checks the Atlas lookups of Main, TypeJur and AtlasUtils against the data in force after
 * TestAtlas.Use, which the constructor calls before every test. The expected IDs, names and list
 * orders depend on that data. One test builds its own service data file instead and points
 * EFP_SERVICE_DATA_FILE at it. It checks that AtlasDataWebService reads each list once and carries
 * every field over, then restores the variable and deletes the file. The remaining tests pin case
 * handling, payment-frequency rules, supported type/jurisdiction lists and the observed holiday
 * calendars.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Syvetix.EFP.DeadlineCalculator.PayrollViewer;
using Xunit;
using Svc = Syvetix.EFP.EFPCommon.EFPWebServiceSpace;

namespace Syvetix.EFP.DeadlineCalculator.Tests
{
    /// <summary>Atlas data through AtlasUtils and AtlasDataWebService, and holidays.</summary>
    public class AtlasTests
    {
        /// <summary>
        /// xUnit builds a new instance of the class for each test, so this call runs before every
        /// test.
        /// </summary>
        public AtlasTests() { TestAtlas.Use(); }

        [Fact]
        public void AtlasUtilsReadsThroughTheSourceSetLast()
        {
            // Assert.Same checks reference identity, so AtlasUtils must hand back the very list
            // objects of the source set last. Two AtlasDataWebService instances hold separate
            // lists, which lets NotSame tell the first source from the second.
            var first = new AtlasDataWebService();
            AtlasUtils.SetAtlasDataInterface(first);
            Assert.Same(first.Jurisdictions, AtlasUtils.Jurisdictions);
            var second = new AtlasDataWebService();
            AtlasUtils.SetAtlasDataInterface(second);
            Assert.Same(second.AtlasEFilingInformations, AtlasUtils.AtlasEFilingInformations);
            Assert.NotSame(first.AtlasEFilingInformations, AtlasUtils.AtlasEFilingInformations);
        }

        [Fact]
        public void WebServiceLoadsEachListOnceAndConvertsEveryField()
        {
            // GetTempFileName creates an empty file. It is overwritten below with one row in each
            // of six lists, leaving the supported type/jurisdiction and company lists empty.
            string file = Path.GetTempFileName();
            string shared = Environment.GetEnvironmentVariable("EFP_SERVICE_DATA_FILE");
            // Every field of the six rows holds a non-default value, so a field the service fails
            // to copy keeps its default and fails the comparison below.
            var filing = new Svc.FilingInfo
            {
                EFilingID = 7, Jurisdiction = "US-MO", Type = "Withholding", FormName = "MO-941 form", FriendlyName = "MO-941", Agency = "MO DOR", Active = true,
                InstructionURL = "i", DefaultFrequency = "Monthly", OnlyNeededIfPaymentFrequencyIs = "Monthly", DefaultSubmissioinMethod = "EFW2", ZeroWagesFilingRequirement = "Z",
                DueHolidayAdjustment = "Next", DueSaturdayAdjustment = "Previous", DueSundayAdjustment = "None", OldSpecID = 3, Form = "941", EFileDueSameDayAsPaperFile = true,
                MustFileElectronicallyIf = "250", StateDueDate = new DateTime(2000, 1, 20), EmployeeDetailIncluded = false, SpecURL = "s", TheirServiceIsDown = true,
                AssociatedEPaymentID = 9, HoursToWaitUntilAcknowledge = 48, OnlyMarriedOnThirdMonth = true, OnlyMarriedWhenPaymentFrequencyIs = "Quarterly", RefuseLateFiles = true,
                SubmissionURL = "u", TestSnapshotID = 11, ZeroWageFilingRequired = true, HasAcknowledger = true, Notes = "n", ADPOnly = true, DMFFriendlyName = "d"
            };
            var payment = new Svc.PaymentInfo
            {
                EPaymentID = 9, Jurisdiction = "US-MO", Type = "Withholding", FriendlyPaymentName = "MO pay", Agency = "MO DOR", Active = true, InstructionURL = "i", InstructionPageNumber = "2",
                DefaultSubmissioinMethod = "ACH", TheirServiceIsDown = true, AssociatedFilingID = 7, OnlyMarriedOnThirdMonth = true, OnlyMarriedWhenPaymentFrequencyIs = "Monthly",
                OnlyMarriedForSequence = true, HoursToWaitUntilAcknowledgement = 24, HoursToForSequence = 5, OnePaymentPerPeriod = true, ManualCheckAllowed = true, EFTAllowed = true,
                CreditCardAllowed = true, CVVRequired = true, EFTConvenienceFee = "1.00", CreditCardConvenienceFee = "2.5%", ConvenienceFee = 1.25m, RefuseLatePayments = true,
                TestSnapshotID = 4, HasAcknowledger = true, Notes = "n"
            };
            var frequency = new Svc.PaymentFrequencyInfo { Jurisdiction = "US-MO", Type = "Withholding", Frequency = "Monthly", CheckNeedsVoucher = true, VoucherName = "MO-941P", VoucherURL = "v", VoucherInstructions = "vi", CheckAllowed = true, EPayAllowed = true, ACHAllowed = true, DueHolidayAdjustment = "Next", DueSaturdayAdjustment = "Next", DueSundayAdjustment = "Previous" };
            var agency = new Svc.AgencyInfo { Agency = "MO DOR", Jurisdiction = "US-MO", Phone = "p", Address1 = "a1", Address2 = "a2", Address3 = "a3", Address4 = "a4", WebsiteURL = "w", WebsiteName = "wn", Email = "e", AgencyIconLink = "icon", AccountNumberRequired = true };
            var jurisdiction = new Svc.JurisdictionInfo { Jurisdiction = "US-MO", Name = "Missouri", Abbreviation = "MO", ParentJurisdiction = "US", JurisdictionType = "State", ReportedUnderJurisdiction = "US-MO", ADPImplemented = 1 };
            var holiday = new Svc.HolidayInfo { HolidayDate = new DateTime(2026, 6, 19), HolidayName = "h", JustForJurisdiction = "US-MO" };
            try
            {
                using (Stream s = File.Create(file))
                    new XmlSerializer(typeof(Svc.EFPServiceData)).Serialize(s, new Svc.EFPServiceData { Filings = new[] { filing }, Payments = new[] { payment }, PaymentFrequencies = new[] { frequency }, Agencies = new[] { agency }, Jurisdictions = new[] { jurisdiction }, Holidays = new[] { holiday } });
                Environment.SetEnvironmentVariable("EFP_SERVICE_DATA_FILE", file);
                var service = new AtlasDataWebService();
                var lists = new object[] { service.AtlasEFilingInformations, service.AtlasEPaymentInformations, service.EPay_PaymentFrequencies, service.AtlasAgencyInfos, service.Jurisdictions, service.AtlasHolidays };

                // A path below a file can never be opened. The second round of reads therefore
                // succeeds only if the service kept the lists from the first round, and
                // Assert.Equal compares the two arrays element by element.
                Environment.SetEnvironmentVariable("EFP_SERVICE_DATA_FILE", Path.Combine(file, "gone"));
                Assert.Equal(lists, new object[] { service.AtlasEFilingInformations, service.AtlasEPaymentInformations, service.EPay_PaymentFrequencies, service.AtlasAgencyInfos, service.Jurisdictions, service.AtlasHolidays });

                // The map names the service fields that arrive under another name on the Atlas
                // row; every other field is looked up under its own name.
                AssertSameFields(filing, service.AtlasEFilingInformations.Single(), new Dictionary<string, string> { { "EFilingID", "AtlasEFilingID" }, { "DefaultSubmissioinMethod", "DefaultSubmissionMethodID" }, { "ZeroWagesFilingRequirement", "ZeroWagesRequirement" } });
                AssertSameFields(payment, service.AtlasEPaymentInformations.Single(), new Dictionary<string, string> { { "EPaymentID", "AtlasEPaymentID" }, { "DefaultSubmissioinMethod", "DefaultSubmissionMethodID" }, { "AssociatedFilingID", "AssociatedEFilingID" } });
                // Payment frequencies come back grouped under a TypeJur key, and jurisdictions are
                // keyed by jurisdiction ID, so each row is reached through its key before
                // comparing.
                AssertSameFields(frequency, service.EPay_PaymentFrequencies[new TypeJur("Withholding", "US-MO")].Single(), null);
                AssertSameFields(agency, service.AtlasAgencyInfos.Single(), null);
                AssertSameFields(jurisdiction, service.Jurisdictions["US-MO"], null);
                AssertSameFields(holiday, service.AtlasHolidays.Single(), null);
            }
            finally
            {
                // The previous value may be null, and SetEnvironmentVariable with null removes the
                // variable, so a variable that was unset ends unset again for the other tests.
                Environment.SetEnvironmentVariable("EFP_SERVICE_DATA_FILE", shared);
                File.Delete(file);
            }
        }

        /// <summary>Every field of the service row arrives under its own or its mapped name.</summary>
        static void AssertSameFields(object serviceRow, object row, Dictionary<string, string> renamed)
        {
            // GetFields returns the public fields, where these service rows hold their data. A
            // name missing on the Atlas row makes GetField return null, so GetValue throws and the
            // test fails.
            foreach (var field in serviceRow.GetType().GetFields())
            {
                string name = renamed != null && renamed.ContainsKey(field.Name) ? renamed[field.Name] : field.Name;
                // Static object.Equals compares boxed values: an int? of 3 equals an int of 3, and
                // two nulls match. The field name is the failure message.
                Assert.True(Equals(field.GetValue(serviceRow), row.GetType().GetField(name).GetValue(row)), name);
            }
        }

        [Fact]
        public void EFilingLookups()
        {
            Assert.Equal("MO-941", Main.GetAtlasFilingInformationFor(2).FriendlyName);
            Assert.Null(Main.GetSpecificAtlasFilingInformationFor(99));
            Assert.Equal(new[] { 4, 5 }, Main.GetAllAtlasFilingInformationFor(new TypeJur("Withholding", "US-OR")).Select(f => f.AtlasEFilingID));
            // Listing all filings of a TypeJur matches the type case-sensitively, so lower-case
            // withholding finds nothing. The frequency-based lookup in the theory below accepts
            // any case.
            Assert.Empty(Main.GetAllAtlasFilingInformationFor(new TypeJur("withholding", "US-OR")));
        }

        [Theory]
        [InlineData("Withholding", "US", "Semi-Weekly", 1)]      // blank rule
        [InlineData("Withholding", "US-MO", "Quarterly", 2)]     // NONE
        [InlineData("Annual Withholding", "US-MO", "Monthly", 3)] // ANY
        [InlineData("Unemployment", "US-OR", "Semi-Weekly", 6)]  // ALL
        [InlineData("withholding", "us-or", " monthly", null)]   // listed names are trimmed, the asked one is not
        [InlineData("withholding", "us-or", "monthly", 4)]       // listed, any case
        [InlineData("Withholding", "US-OR", "Annual", 5)]
        [InlineData("Withholding", "US-OR", "Semi-Weekly", null)]
        [InlineData("Withholding", "US-TX", "Monthly", null)]
        public void EFilingMatchesThePaymentFrequencyRule(string type, string jurisdiction, string frequency, int? expectedID)
        {
            // A TypeJur with filings but none whose rule admits the asked frequency gives null.
            // US-OR withholding with Semi-Weekly is one such case, and US-TX, which has no filing
            // at all, also gives null.
            EFiling filing = Main.GetSpecificAtlasFilingInformationFor(new TypeJur(type, jurisdiction), frequency);
            Assert.Equal(expectedID, filing == null ? (int?)null : filing.AtlasEFilingID);
        }

        [Fact]
        public void EFilingWithTwoMatchingRulesThrows()
        {
            // Assert.Throws<Exception> passes only for an exception of exactly that type, not a
            // subclass. With a null frequency, more than one US-OR withholding rule matches.
            Assert.Throws<Exception>(() => Main.GetSpecificAtlasFilingInformationFor(new TypeJur("Withholding", "US-OR"), null));
        }

        [Fact]
        public void EPaymentLookups()
        {
            var federal = new TypeJur("Withholding", "US");
            Assert.Equal("Federal Withholding (941)", Main.GetAtlasPaymentInformationFor(federal).FriendlyPaymentName);
            Assert.Equal("Oregon Withholding", Main.GetAtlasPaymentInformationFor(2).FriendlyPaymentName);
            Assert.Null(Main.GetAtlasPaymentInformationFor(new TypeJur("Withholding", "US-MO")));
            // The keys keep the order Semi-Weekly, Monthly, Quarterly. The frequency lookup two
            // lines below indexes by these names, so Annual, which is absent, throws
            // KeyNotFoundException.
            Assert.Equal(new[] { "Semi-Weekly", "Monthly", "Quarterly" }, Main.GetPaymentFrequency(federal).Keys);
            Assert.Null(Main.GetPaymentFrequency(new TypeJur("Withholding", "US-MO")));
            Assert.Equal("941-V", Main.GetEPaymentFrequencyInformationFor(federal, "Monthly").VoucherName);
            Assert.Throws<KeyNotFoundException>(() => Main.GetEPaymentFrequencyInformationFor(federal, "Annual"));
            Assert.Equal(new[] { "Semi-Weekly", "Monthly", "Quarterly" }, Main.GetAllowedPaymentFrequenciesFor("Withholding", "US-OR"));
            // GetPaymentFrequency gives null for US-MO, but GetAllowedPaymentFrequenciesFor gives
            // an empty list for the same type and jurisdiction.
            Assert.Empty(Main.GetAllowedPaymentFrequenciesFor("Withholding", "US-MO"));
            Assert.Equal(new[] { "US", "US-OR", "US-ME", "US-OH-MadeiraCity" }, Main.GetSupportedJurisdictionsForPaymentType("Withholding"));
        }

        [Fact]
        public void JurisdictionAndAgencyLookups()
        {
            Assert.Equal("Missouri", Main.GetJurisdictionRowForJurisdictionID("US-MO").Name);
            // FindStateFromJurisdiction ignores case and names US as Federal. It returns a
            // jurisdiction it does not know, such as US-OR-Portland, unchanged.
            Assert.Equal("Federal", Main.FindStateFromJurisdiction("US"));
            Assert.Equal("Missouri", Main.FindStateFromJurisdiction("us-mo"));
            Assert.Equal("US-OR-Portland", Main.FindStateFromJurisdiction("US-OR-Portland"));
            // The agency lookup ignores case in both the jurisdiction and the agency name, but the
            // jurisdiction must match, so the Missouri agency under US gives null.
            Assert.True(Main.GetAgencyInformation("us-mo", "missouri department of revenue").AccountNumberRequired);
            Assert.Null(Main.GetAgencyInformation("US", "Missouri Department of Revenue"));

            Assert.Equal("MO Withholding", new TypeJur("Withholding", "US-MO").ToString());
            // An unknown jurisdiction is shown by its ID in ToString and gives an empty
            // JurisdictionName, while ToStringWithJurisdictionName throws KeyNotFoundException for
            // it.
            Assert.Equal("US-ZZ Withholding", new TypeJur("Withholding", "US-ZZ").ToString());
            Assert.Equal("Rhode Island", new TypeJur("Withholding", "US-RI").JurisdictionName);
            Assert.Equal("", new TypeJur("Withholding", "US-ZZ").JurisdictionName);
            Assert.Equal("Oregon Unemployment", new TypeJur("Unemployment", "US-OR").ToStringWithJurisdictionName());
            Assert.Throws<KeyNotFoundException>(() => new TypeJur("Withholding", "US-ZZ").ToStringWithJurisdictionName());
        }

        [Fact]
        public void SupportedTypeJurisdictionLists()
        {
            var all = Main.GetAllSupportedTypeJurs.Select(tj => tj.ToString()).ToList();
            Assert.Equal(new[] { "US Withholding", "MO Withholding", "MO Annual Withholding", "OR Withholding", "OR Unemployment", "RI Withholding", "US 1099-MISC", "CA T4", "CA T4A", "US-OH-MiamisburgCity Withholding", "ME Withholding", "US-OH-MadeiraCity Withholding" }, all);
            // The ADP list holds the full list's rows plus one, New Hire in US-MO, which the count
            // check pins.
            Assert.Contains(new TypeJur("New Hire", "US-MO"), Main.GetAllSupportedTypeJursADP);
            Assert.Equal(all.Count + 1, Main.GetAllSupportedTypeJursADP.Count);

            // The GSC source supports only Missouri withholding, and its single row carries a
            // classification and a payment-frequency condition.
            var gsc = Main.GetAllSupportedTypeJursForPayrollSource(PayrollSources.GSCDataSource).Single();
            Assert.Equal(new[] { "Withholding", "US-MO", "FileAndPayReturn", "Monthly" }, new[] { gsc.Type, gsc.Jurisdiction, gsc.Classification, gsc.FilingOnlyNeededIfPaymentFrequencyIs });
            // The same AtlasDataWebService answers for the other source with that source's list.
            var online = Main.GetAllSupportedTypeJursForPayrollSource(PayrollSources.SyvetixOnlineDatabase);
            // The online source's rows match the full list in order and carry no classification.
            Assert.Equal(all, online.Select(tj => tj.ToString()));
            Assert.All(online, tj => Assert.Null(tj.Classification));
        }

        [Fact]
        public void ObservedUSHolidaysOf2026()
        {
            // These are ten observed federal holidays in date order. July 4, 2026 is a Saturday,
            // so Friday July 3 is observed, and Memorial Day is May 25, the last Monday. June 19
            // is not among them; it appears only in the Missouri type/jurisdiction list below.
            Assert.Equal(new[]
            {
                new DateTime(2026, 1, 1), new DateTime(2026, 1, 19), new DateTime(2026, 2, 16),
                new DateTime(2026, 5, 25), new DateTime(2026, 7, 3), new DateTime(2026, 9, 7),
                new DateTime(2026, 10, 12), new DateTime(2026, 11, 11), new DateTime(2026, 11, 26),
                new DateTime(2026, 12, 25)
            }, Main.GetHolidaysFor(2026));
        }

        [Fact]
        public void WeekendHolidaysMoveToTheNearestWeekdayAndMemorialDayIsTheLastMonday()
        {
            var y2027 = Main.GetHolidaysFor(2027);
            Assert.Contains(new DateTime(2027, 7, 5), y2027);   // July 4 is a Sunday
            Assert.Contains(new DateTime(2027, 12, 24), y2027); // Christmas is a Saturday
            Assert.Contains(new DateTime(2027, 5, 31), y2027);  // five Mondays in May
            // A holiday keeps its own year's list even when observed in the year before: Saturday
            // Jan 1, 2028 is observed on Dec 31, 2027, yet it sits in the 2028 list.
            Assert.Contains(new DateTime(2027, 12, 31), Main.GetHolidaysFor(2028)); // Saturday New Year's Day 2028
        }

        [Fact]
        public void TypeJurisdictionHolidaysAddTheAtlasHolidaysThatApply()
        {
            var missouri = Main.GetHolidaysFor(new TypeJur("Withholding", "US-MO"));
            var oregon = Main.GetHolidaysFor(new TypeJur("Withholding", "US-OR"));
            // Missouri's list gains its June 19 Atlas holiday, which Oregon's lacks. Oregon's has
            // Dec 24, 2026, which is not among the federal dates above.
            Assert.Contains(new DateTime(2026, 6, 19), missouri);
            Assert.DoesNotContain(new DateTime(2026, 6, 19), oregon);
            Assert.Contains(new DateTime(2026, 12, 24), oregon);
            // A type/jurisdiction list reaches into the year after DateTime.Now's, so Oregon's
            // also holds that year's first federal holiday.
            Assert.Contains(Main.GetHolidaysFor(DateTime.Now.Year + 1)[0], oregon);
        }
    }
}
