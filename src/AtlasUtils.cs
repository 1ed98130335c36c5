/*
 * Gives static access to the Atlas reference data by forwarding each request to one IAtlasData
 * implementation held in a static field. That field is shared by every caller in the process. If
 * SetAtlasDataInterface has not supplied an implementation, the first access creates an
 * AtlasDataDirectDB. The lookup helpers scan the forwarded lists on each call and return the first
 * match or null, except GetSpecificAtlasFilingInformationFor, which insists on at most one match.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Syvetix.EFP.DeadlineCalculator
{
    public class AtlasUtils
    {
        /// <summary>
        /// A later SetAtlasDataInterface call replaces this field for all callers. Passing null
        /// makes the next access build the default implementation again.
        /// </summary>
        static IAtlasData atlasImplementation;

        /// <summary>
        /// Determines what IAtlasData implementation will be used for the entire page.  
        /// Accepts an implementation of the interface used to grab Atlas data, which
        /// greatly increases the flexibility of the Atlas API.  
        /// </summary>
        public static void SetAtlasDataInterface(IAtlasData atlasImplementation)
        {
            AtlasUtils.atlasImplementation = atlasImplementation;
        }
        public static List<EFiling> AtlasEFilingInformations
        {
            get
            {
                // Each accessor repeats this lazy default, so the first read of any member fixes
                // the implementation unless it is set explicitly.
                if (atlasImplementation == null)
                {
                    atlasImplementation = new AtlasDataDirectDB();
                }
                return atlasImplementation.AtlasEFilingInformations;
            }
        }
        public static List<EPayment> AtlasEPaymentInformations
        {
            get
            {
                if (atlasImplementation == null)
                {
                    atlasImplementation = new AtlasDataDirectDB();
                }
                return atlasImplementation.AtlasEPaymentInformations;
            }
        }
        public static Dictionary<TypeJur, List<EPaymentFrequency>> EPay_PaymentFrequencies
        {
            get
            {
                if (atlasImplementation == null)
                {
                    atlasImplementation = new AtlasDataDirectDB();
                }
                return atlasImplementation.EPay_PaymentFrequencies;
            }
        }
        public static List<Agencies> AtlasAgencyInfos
        {
            get
            {
                if (atlasImplementation == null)
                {
                    atlasImplementation = new AtlasDataDirectDB();
                }
                return atlasImplementation.AtlasAgencyInfos;
            }
        }
        public static Dictionary<string, Jurisdictions> Jurisdictions
        {
            get
            {
                if (atlasImplementation == null)
                {
                    atlasImplementation = new AtlasDataDirectDB();
                }
                return atlasImplementation.Jurisdictions;
            }
        }
        public static List<EPaymentHoliday> AtlasHolidays
        {
            get
            {
                if (atlasImplementation == null)
                {
                    atlasImplementation = new AtlasDataDirectDB();
                }
                return atlasImplementation.AtlasHolidays;
            }
        }
        public static List<TypeJurAndMore> GetSupportedTypeJursForPayrollViewerSource(PayrollViewer.PayrollSources source)
        {
            if (atlasImplementation == null)
            {
                atlasImplementation = new AtlasDataDirectDB();
            }
            return atlasImplementation.GetSupportedTypeJursForPayrollViewerSource(source);
        }

        /// <summary>
        /// Does a linear scan and returns the first row with the id, or null when none matches.
        /// </summary>
        public static EFiling GetAtlasFilingInformationFor(int atlasEFilingID)
        {
            foreach (EFiling efi in AtlasEFilingInformations)
            {
                if (efi.AtlasEFilingID == atlasEFilingID)
                    return efi;
            }
            return null;
        }
        /// <summary>
        /// Matches type and jurisdiction exactly and case-sensitively. It returns a new list, which
        /// is empty when nothing matches.
        /// </summary>
        public static List<EFiling> GetAllAtlasFilingInformationFor(string jurisdiction, string type)
        {
            List<EFiling> filings = new List<EFiling>();
            foreach (EFiling efi in AtlasEFilingInformations)
            {
                if (efi.Type == type && efi.Jurisdiction == jurisdiction)
                    filings.Add(efi);
            }
            return filings;
        }
        /// <summary>
        /// Type and jurisdiction match without regard to case, and null for either argument throws
        /// NullReferenceException. A row's frequency rule also matches when it is empty or NONE,
        /// ALL or ANY, or when paymentFrequency is empty. For example, row value "WEEKLY, MONTHLY"
        /// with paymentFrequency "monthly" splits to WEEKLY and MONTHLY, and MONTHLY is found, so
        /// the row matches.
        /// </summary>
        public static EFiling GetSpecificAtlasFilingInformationFor(string jurisdiction, string type, string paymentFrequency)
        {
            List<EFiling> filings = AtlasEFilingInformations.Where(row =>
                row.Type.ToUpper() == type.ToUpper() &&
                row.Jurisdiction.ToUpper() == jurisdiction.ToUpper() &&
                (
                    string.IsNullOrEmpty(row.OnlyNeededIfPaymentFrequencyIs)
                    || string.IsNullOrEmpty(paymentFrequency)
                    || string.Equals(row.OnlyNeededIfPaymentFrequencyIs, "NONE", StringComparison.OrdinalIgnoreCase)
                    || string.Equals(row.OnlyNeededIfPaymentFrequencyIs, "ALL", StringComparison.OrdinalIgnoreCase)
                    || string.Equals(row.OnlyNeededIfPaymentFrequencyIs, "ANY", StringComparison.OrdinalIgnoreCase)
                    || (paymentFrequency != null && SplitTrimAndUpper(row.OnlyNeededIfPaymentFrequencyIs).Contains(paymentFrequency.ToUpper()))
                )
            ).ToList();
            // Two or more matching rows throw rather than letting one be picked arbitrarily; no
            // match returns null.
            if (filings.Count > 1)
            {
                throw new Exception("There is more than one efiling row in atlas for " + jurisdiction + " " + type + " (with a payment frequency of " + paymentFrequency + ").  This is an invalid setup in our atlas database.  Big problem, needs to be fixed immediately.  Syvetix Online won't be able to find the correct filings for various type/jurs until this is remedied.");
            }
            else if (filings.Count == 0)
            {
                return null;
            }
            else
            {
                return filings[0];
            }
        }

        public static EPayment GetAtlasPaymentInformationFor(int atlasEPaymentID)
        {
            foreach (EPayment atl in AtlasEPaymentInformations)
            {
                if (atl.AtlasEPaymentID == atlasEPaymentID)
                    return atl;
            }
            return null;
        }
        /// <summary>
        /// Uses a case-sensitive match and returns the first row found, even when more than one row
        /// has the pair.
        /// </summary>
        public static EPayment GetAtlasPaymentInformationFor(string jurisdiction, string type)
        {
            foreach (EPayment atl in AtlasEPaymentInformations)
            {
                if (atl.Jurisdiction == jurisdiction && atl.Type == type)
                    return atl;
            }
            return null;
        }

        /// <summary>
        /// Splits on commas, trims each piece and upper-cases it. Empty pieces stay as empty
        /// strings, so ",A" gives "" and "A".
        /// </summary>
        static List<string> SplitTrimAndUpper(string input)
        {
            List<string> output = new List<string>();
            foreach (string s in input.Split(','))
            {
                output.Add(s.Trim().ToUpper());
            }
            return output;
        }
    }
}
