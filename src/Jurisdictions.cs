/*
 * Holds one jurisdiction entry; ParentJurisdiction and ReportedUnderJurisdiction are plain
 * strings, so no object link is followed.
 */
using System.Data.Linq.Mapping;

namespace Syvetix.EFP.DeadlineCalculator
{
    public class Jurisdictions
    {
        public string Jurisdiction;
        public string Name;
        public string Abbreviation;
        public string ParentJurisdiction;
        public string JurisdictionType;
        public string ReportedUnderJurisdiction;
        public int? ADPImplemented;
    }
}
