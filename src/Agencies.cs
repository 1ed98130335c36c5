/*
 * Holds one agency's contact and web details as public fields with no behavior; strings left
 * unassigned stay null.
 */
using System.Data.Linq.Mapping;
using System.Data.Linq;

namespace Syvetix.EFP.DeadlineCalculator
{
    public class Agencies
    {
        public string Agency;
        public string Jurisdiction;
        public string Phone;
        public string Address1;
        public string Address2;
        public string Address3;
        public string Address4;
        public string WebsiteURL;
        public string WebsiteName;
        public string Email;
        public string AgencyIconLink;
        /// <summary>
        /// Nullable, so an unknown answer stays distinct from false.
        /// </summary>
        public bool? AccountNumberRequired;
    }
}
