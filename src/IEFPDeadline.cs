using System;

namespace Syvetix.EFP.DeadlineCalculator
{
    /// <summary>
    /// This basically defines a file that is needed in a FTP drop.
    /// </summary>
    public interface IEFPDeadline
    {
        /// <summary>
        /// The type of the deadline link.
        /// 
        /// In Framework4.0 lingo this means a ClientReportLinks(legacy)/EPayTracker/EFilingTracker (legacy)/SawEPayrollLink.
        /// For use in the FTP drop names.
        /// </summary>
        string FriendlyLinkType { get; }


        /// <summary>
        /// This is the type name that might be different than the actual filename somewhere.
        /// </summary>
        string LinkNameForDisplay { get; }


        /// <summary>
        /// This is the short description of where this item is going and maybe even the agency.
        /// </summary>
        string BriefDescription { get; }



        /// <summary>
        /// This is the abstract friendly name 
        /// </summary>
        string FriendlyName { get; }


        /// <summary>
        /// For use in the FTP drop.
        /// </summary>
        TypeJur TJ { get;  }


        /// <summary>
        /// The full type diagram/s
        /// </summary>
        string FullJurTypeString { get; }


        /// <summary>
        /// The due date of this deadline.
        /// </summary>
        DateTime DueDateUTC { get; }


        /// <summary>
        /// DueDate but in string format
        /// </summary>
        string DueDateString { get; }


        /// <summary>
        /// The amount, if any, of a deadline.
        /// </summary>
        string AmountString { get; }


        /// <summary>
        /// The type for the deadline.
        /// </summary>
        string TypeString { get; }

        /// <summary>
        /// Just state, province, or canada.
        /// </summary>
        string JurisdictionAbbreviation { get; }

        /// <summary>
        /// Used to show the jurisdiction in the report.
        /// </summary>
        string JurisdictionName { get; }
        
        /// <summary>
        /// Used like this: SUI.  Use for showing users a specific file name.
        /// </summary>
        string AmountAndFriendlyName { get; }
    }
}
