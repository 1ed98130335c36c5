/*
 * Describes the tracking state of one type-and-jurisdiction pair for display, and groups a set of
 * such entries by their status text. TJTrackingStatus holds nullable due and through dates and
 * turns them into display strings. Missing or out-of-range dates become "Never" or blank.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Syvetix.EFP.EFPCommon.EFPWebServiceSpace;
using Syvetix.EFP.EFPCommon;

namespace Syvetix.EFP.DeadlineCalculator
{
    public class TJTrackingStatus
    {

        public TypeJur tj;

        string commandStringOverride;
        /// <summary>
        /// Priority order: a set override wins, then the exact status "Not Supported" is returned
        /// as is, and otherwise the "Jurisdiction Type" text from tj.
        /// </summary>
        public string CommandString { get {
            if (commandStringOverride != null) { return commandStringOverride;  }
            if (TrackingStatus == "Not Supported") { return TrackingStatus; }
            return FullJurTypeString; 
        }
            set { commandStringOverride = value; }
        }
        

        public Nullable<DateTime> NextFileDueUTC;
       

        public Nullable<DateTime> NextPaymentDueUTC;
        public Nullable<DateTime> PaidThrough;
        public Nullable<DateTime> FiledThrough;




        public TJTrackingStatus() { }
        public TJTrackingStatus(string type, string jur)
        {
            this.tj = new TypeJur(type, jur);
        }
        /// <summary>
        /// Needs tj to be set. The parameterless constructor leaves it null, and this property and
        /// the other tj readers then throw.
        /// </summary>
        public string FullJurTypeString { get { return tj.Jurisdiction.ToString() + " " + tj.Type.ToString(); } }

        public string TJShort { get { return tj.ToString(); } }

        public string Type { get { return tj.Type;} }
        public string Jurisdiction { get { return tj.Jurisdiction;} }

        public string TrackingStatus { get; set; }
 

        /// <summary>
        /// Null gives an empty string here, while a null PaidThrough or FiledThrough gives "Never".
        /// Only this property has no upper cut-off, and FiledThroughString's lower cut-off is two
        /// days earlier than the other three.
        /// </summary>
        public string NextFileDueString { get { if (NextFileDueUTC == null) { return ""; } if (NextFileDueUTC.Value <= new DateTime(1900, 01, 03)) { return "Never"; } return NextFileDueUTC.Value.ToShortDateString(); } }
        public string NextPaymentDueUTCString { get { if (NextPaymentDueUTC == null) { return ""; } if (NextPaymentDueUTC <= new DateTime(1900, 01, 03) || NextPaymentDueUTC >= new DateTime(2999, 12, 12)) { return "Never"; } return NextPaymentDueUTC.Value.ToShortDateString(); } }
        public string PaidThroughString { get { if (PaidThrough == null) { return "Never"; } if (PaidThrough <= new DateTime(1900, 01, 03) || PaidThrough >= new DateTime(2999, 12, 12)) { return "Never"; } return PaidThrough.Value.ToShortDateString(); } }
        public string FiledThroughString { get { if (FiledThrough == null) { return "Never"; } if (FiledThrough <= new DateTime(1900, 01, 01) || FiledThrough >= new DateTime(2999, 12, 12)) { return "Never"; } return FiledThrough.Value.ToShortDateString(); } }

        public string CurrentPaymentFrequency { get; set; }
	
    }

    /// <summary>
    /// Splits the workspace's entries by the status text that Main.GetTJTrackingStatuses sets:
    /// "Not Supported", "Not Enabled", and the tracked ones ("Tracking All", "Tracking Returns",
    /// "Tracking Payments").
    /// </summary>
    public class TJTrackingStatusResults
    {
        public TJTrackingStatusResults() { }
        public List<TJTrackingStatus> EverythingActiveInThisWorkspace;

        /// <summary>
        /// Each list is rebuilt by filtering on every read, so repeated reads return separate
        /// lists. EverythingActiveInThisWorkspace must be set first or Where throws. Entries whose
        /// status is null or any other text land in none of the three lists.
        /// </summary>
        public List<TJTrackingStatus> InThisWorkspaceButNotSupported { get { return EverythingActiveInThisWorkspace.Where(row => row.TrackingStatus == "Not Supported").ToList(); } }
		public List<TJTrackingStatus> InThisWorkspaceAndSupportedButNotCurrentlyTracked { get { return EverythingActiveInThisWorkspace.Where(row => row.TrackingStatus == "Not Enabled").ToList(); } }
		/// <summary>
		/// The prefix includes the trailing space, so a status of exactly "Tracking" is excluded.
		/// </summary>
		public List<TJTrackingStatus> InThisWorkspaceAndSupportedAndTracked { get { return EverythingActiveInThisWorkspace.Where(row => row.TrackingStatus != null && row.TrackingStatus.StartsWith("Tracking ")).ToList(); } }
    }
}
