// Stand-in for the maker's EFP web service client (Syvetix.EFP.EFPCommon.EFPWebServiceSpace).
// It keeps the service's data in one XML file: the Atlas rows and each company's tracking rows.
// The file's path comes from the environment variable EFP_SERVICE_DATA_FILE, or else from the
// app setting EFPServiceDataFile. Every call reads the file; the two Save calls write it back.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Xml.Serialization;

namespace Syvetix.EFP.EFPCommon.EFPWebServiceSpace
{
    public static class EFPWebService
    {
        static readonly EFPWebServiceClient client = new EFPWebServiceClient();

        public static EFPWebServiceClient Client
        {
            get { return client; }
        }
    }

    public class EFPWebServiceClient
    {
        static readonly XmlSerializer serializer = new XmlSerializer(typeof(EFPServiceData));

        static string DataFilePath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("EFP_SERVICE_DATA_FILE");
                if (string.IsNullOrEmpty(path))
                    path = ConfigurationManager.AppSettings["EFPServiceDataFile"];
                if (string.IsNullOrEmpty(path))
                    throw new InvalidOperationException("Set EFP_SERVICE_DATA_FILE or the app setting EFPServiceDataFile to the EFP service's data file.");
                return path;
            }
        }

        EFPServiceData Load()
        {
            using (Stream s = File.OpenRead(DataFilePath))
                return (EFPServiceData)serializer.Deserialize(s);
        }

        void Store(EFPServiceData data)
        {
            using (Stream s = File.Create(DataFilePath))
                serializer.Serialize(s, data);
        }

        public FilingInfo[] GetAllEFilings() { return Load().Filings; }
        public PaymentInfo[] GetAllEPayments() { return Load().Payments; }
        public PaymentFrequencyInfo[] GetAllEPaymentFrequencies() { return Load().PaymentFrequencies; }
        public AgencyInfo[] GetAllAgencies() { return Load().Agencies; }
        public JurisdictionInfo[] GetAllJurisdictions() { return Load().Jurisdictions; }
        public HolidayInfo[] GetAllHolidays() { return Load().Holidays; }

        public SupportedTypeJurInfo[] GetSupportedTypeJursForPayrollViewerSourceNew(string payrollSource)
        {
            return Load().SupportedTypeJurs.Where(s => s.PayrollSource == payrollSource).ToArray();
        }

        /// <summary>The company's filing rows, only those of the type and jurisdiction given when they are not null.</summary>
        public FilingTrackingInfo[] GetFilingTrackingInfosForCompany(int parentCompanyID, string theirCompanyID, string type, string jurisdiction)
        {
            CompanyTrackingInfos company = FindCompany(Load(), parentCompanyID, theirCompanyID);
            if (company == null)
                return null;
            return company.Filings.Where(f => (type == null || f.Type == type) && (jurisdiction == null || f.Jurisdiction == jurisdiction)).ToArray();
        }

        public PaymentTrackingInfo[] GetPaymentTrackingInfosForCompany(int parentCompanyID, string theirCompanyID, string type, string jurisdiction)
        {
            CompanyTrackingInfos company = FindCompany(Load(), parentCompanyID, theirCompanyID);
            if (company == null)
                return null;
            return company.Payments.Where(p => (type == null || p.Type == type) && (jurisdiction == null || p.Jurisdiction == jurisdiction)).ToArray();
        }

        /// <summary>
        /// The company's rows become the rows sent (the callers pass replaceAll as true); new rows
        /// (ID 0) get the next free ID.
        /// </summary>
        public void SaveFilingTrackingInfosForCompany(int parentCompanyID, string theirCompanyID, FilingTrackingInfo[] infos, bool replaceAll)
        {
            EFPServiceData data = Load();
            int nextID = data.Companies.SelectMany(c => c.Filings).Select(f => f.FilingTrackingID).DefaultIfEmpty(0).Max() + 1;
            foreach (FilingTrackingInfo info in infos.Where(i => i.FilingTrackingID == 0))
                info.FilingTrackingID = nextID++;
            FindOrAddCompany(data, parentCompanyID, theirCompanyID).Filings = infos;
            Store(data);
        }

        public void SavePaymentTrackingInfosForCompany(int parentCompanyID, string theirCompanyID, PaymentTrackingInfo[] infos, bool replaceAll)
        {
            EFPServiceData data = Load();
            int nextID = data.Companies.SelectMany(c => c.Payments).Select(p => p.PaymentTrackingID).DefaultIfEmpty(0).Max() + 1;
            foreach (PaymentTrackingInfo info in infos.Where(i => i.PaymentTrackingID == 0))
                info.PaymentTrackingID = nextID++;
            FindOrAddCompany(data, parentCompanyID, theirCompanyID).Payments = infos;
            Store(data);
        }

        static CompanyTrackingInfos FindCompany(EFPServiceData data, int parentCompanyID, string theirCompanyID)
        {
            return data.Companies.FirstOrDefault(c => c.ParentCompanyID == parentCompanyID && c.TheirCompanyID == theirCompanyID);
        }

        static CompanyTrackingInfos FindOrAddCompany(EFPServiceData data, int parentCompanyID, string theirCompanyID)
        {
            CompanyTrackingInfos company = FindCompany(data, parentCompanyID, theirCompanyID);
            if (company == null)
            {
                company = new CompanyTrackingInfos { ParentCompanyID = parentCompanyID, TheirCompanyID = theirCompanyID };
                data.Companies = data.Companies.Concat(new[] { company }).ToArray();
            }
            return company;
        }
    }

    /// <summary>The whole of the data file.</summary>
    [XmlRoot("EFPService")]
    public class EFPServiceData
    {
        public FilingInfo[] Filings = new FilingInfo[0];
        public PaymentInfo[] Payments = new PaymentInfo[0];
        public PaymentFrequencyInfo[] PaymentFrequencies = new PaymentFrequencyInfo[0];
        public AgencyInfo[] Agencies = new AgencyInfo[0];
        public JurisdictionInfo[] Jurisdictions = new JurisdictionInfo[0];
        public HolidayInfo[] Holidays = new HolidayInfo[0];
        public SupportedTypeJurInfo[] SupportedTypeJurs = new SupportedTypeJurInfo[0];
        public CompanyTrackingInfos[] Companies = new CompanyTrackingInfos[0];
    }

    public class CompanyTrackingInfos
    {
        public int ParentCompanyID;
        public string TheirCompanyID;
        public FilingTrackingInfo[] Filings = new FilingTrackingInfo[0];
        public PaymentTrackingInfo[] Payments = new PaymentTrackingInfo[0];
    }

    public class FilingInfo
    {
        public int EFilingID;
        public string Jurisdiction, Type, FormName, FriendlyName, Agency, InstructionURL, DefaultFrequency;
        public bool Active, ADPOnly, TheirServiceIsDown, OnlyMarriedOnThirdMonth, RefuseLateFiles, ZeroWageFilingRequired, HasAcknowledger;
        public string OnlyNeededIfPaymentFrequencyIs, DefaultSubmissioinMethod, ZeroWagesFilingRequirement;
        public string DueHolidayAdjustment, DueSaturdayAdjustment, DueSundayAdjustment;
        public int? OldSpecID, AssociatedEPaymentID, HoursToWaitUntilAcknowledge, TestSnapshotID;
        public string Form, MustFileElectronicallyIf, SpecURL, OnlyMarriedWhenPaymentFrequencyIs, SubmissionURL, Notes, DMFFriendlyName;
        public bool? EFileDueSameDayAsPaperFile, EmployeeDetailIncluded;
        public DateTime? StateDueDate;
    }

    public class PaymentInfo
    {
        public int EPaymentID, HoursToForSequence;
        public string Jurisdiction, Type, FriendlyPaymentName, Agency, InstructionURL, InstructionPageNumber, DefaultSubmissioinMethod;
        public bool Active, TheirServiceIsDown, OnlyMarriedOnThirdMonth, OnlyMarriedForSequence, OnePaymentPerPeriod, ManualCheckAllowed;
        public bool EFTAllowed, CreditCardAllowed, CVVRequired, RefuseLatePayments, HasAcknowledger;
        public int? AssociatedFilingID, HoursToWaitUntilAcknowledgement, TestSnapshotID;
        public string OnlyMarriedWhenPaymentFrequencyIs, EFTConvenienceFee, CreditCardConvenienceFee, Notes;
        public decimal ConvenienceFee;
    }

    public class PaymentFrequencyInfo
    {
        public string Jurisdiction, Type, Frequency, VoucherName, VoucherURL, VoucherInstructions;
        public bool? CheckNeedsVoucher;
        public bool CheckAllowed, EPayAllowed, ACHAllowed;
        public string DueHolidayAdjustment, DueSaturdayAdjustment, DueSundayAdjustment;
    }

    public class AgencyInfo
    {
        public string Agency, Jurisdiction, Phone, Address1, Address2, Address3, Address4, WebsiteURL, WebsiteName, Email, AgencyIconLink;
        public bool? AccountNumberRequired;
    }

    public class JurisdictionInfo
    {
        public string Jurisdiction, Name, Abbreviation, ParentJurisdiction, JurisdictionType, ReportedUnderJurisdiction;
        public int? ADPImplemented;
    }

    public class HolidayInfo
    {
        public DateTime HolidayDate;
        public string HolidayName, JustForJurisdiction;
    }

    /// <summary>One type/jurisdiction that a payroll source supports.</summary>
    public class SupportedTypeJurInfo
    {
        public string PayrollSource, Type, Jurisdiction, Classification, FilingOnlyNeededIfPaymentFrequencyIs, PaymentFrequency;
    }

    public class FilingTrackingInfo
    {
        public int FilingTrackingID;
        public string TrackingStatus, Type, Jurisdiction, CalculatedFilingFrequency, NextDueReportingPeriodName;
        public bool IsDirty;
        public DateTime? ReportedPeriodsThrough, NextDueDateUTC, NextDueReportingPeriodStart, NextDueReportingPeriodEnd, NextDueRecordedDateUTC;
        public DateTime? EmailReminderLastSentUTC, EmailReminderLastSentWithDueDateUTCOf, LastVerificationCheckUTC, LastEnabledDate;
        public string LoginVerificationStatus, LastEnabledByEmail;
    }

    public class PaymentTrackingInfo
    {
        public int PaymentTrackingID;
        public string TrackingStatus, Type, Jurisdiction, CurrentPaymentFrequency;
        public bool IsDirty;
        public DateTime? LiabilityPaidThrough, NextDueDateUTC, NextDueRecordedDateUTC, EmailReminderLastSentUTC, EmailReminderLastSentWithDueDateUTCOf;
        public decimal? NextDueAmount;
        public int? LiabilityLastPaidWithAccountinfoID;
        public DateTime? LastVerificationCheckUTC, LastEnabledDate;
        public string LoginVerificationStatus, LastEnabledByEmail;
    }
}
