using System;
using System.Collections.Generic;

namespace Syvetix.EFP.DeadlineCalculator.PayrollViewer
{
    /// <summary>
    /// The different sources for payroll viewer to use.
    /// </summary>
    public enum PayrollSources
    {
        /// <summary>
        /// Values are fixed explicitly so each source keeps its number; renumbering would change
        /// what a stored or compared PayrollViewerID means.
        /// </summary>
        EmployeeDeskDatabase = 0,
        SyvetixOnlineDatabase = 1,
        DMFDatabase = 2,
        GSCDataSource = 3
    }


    /// <summary>
    /// Unknown is the value GetFederalUSPaymentFrequency returns when the frequency cannot be
    /// found, so callers must handle it as well as the three real frequencies.
    /// </summary>
    public enum FederalUSPaymentFrequencies
    {
        /// <summary>
        /// These values are implicit (0 to 3), so inserting or reordering members shifts the
        /// numbers of the ones after them.
        /// </summary>
        Semi_Weekly,
        Monthly,
        Quarterly,
        Unknown
    }


    // Note: Implementers have their own constructor and this method is for generics.
    /// <summary>
    /// The interface your data source must implement so that it can be used with clients
    /// that want to use my stupid deadline calculator to predict tax amounts.
    /// </summary>
    public interface IPayrollViewer
    {
        /// <summary>
        /// Used to determine an ID for comparison of different payroll viewers.
        /// </summary>
        PayrollSources PayrollViewerID { get; }

        /// <summary>
        /// Generic code that cannot call an implementer's own constructor sets the viewer up
        /// through this; the layout of initArgs is up to each implementer.
        /// </summary>
        void Init(string[] initArgs, IDeadlineTrackerInfo deadlineTrackerInfo);

        /// <summary>
        /// This is what payroll viewer interprets as all TypeJurs, so that the return set can be filtered.
        /// </summary>
        /// <returns></returns>
        List<TypeJur> GetAllEFPTypeJurs();

        /// <summary>
        /// This represents the total liability that a client was responsible for to a certain jurisdiction, during a specific time period.
        /// </summary>
        LiabilityAmount GetPaymentLiability(TypeJur pk, DateTime starting, DateTime ending);

        /// <summary>
        /// This represents the total liability that a client was responsible for to a certain jurisdiction, during a specific time period.
        /// (Without aggregation).
        /// </summary>
        List<BasicLiability> GetPaymentLiabilitiesGroupedByDate(TypeJur pk, DateTime starting, DateTime ending);

        /// <summary>
        /// This can be used to check if a company ever had a certain level of payroll liability in an individual payroll.
        /// </summary>
        /// <returns></returns>
        bool HasEverHadOverXLiabilityInAPayroll(TypeJur pk, decimal xLiability, DateTime minimumTransactionDate);

        /// <summary>
        /// Unlike the other liability lookups, this takes the jurisdiction as a string rather than
        /// a TypeJur.
        /// </summary>
        bool HasEarningsBetween(string jurisdiction, DateTime start, DateTime end);


        /// <summary>
        /// The return type is a non-nullable DateTime, so "no such hire" has to be signalled by
        /// some DateTime value the implementer chooses; callers should check for it.
        /// </summary>
        DateTime GetDateOfFirstNewHireAfterLastReportingDate(DateTime lastReportingDate);
        DateTime GetDateOfLastNewHireInFilingPeriod(DateTime reportingStartDate, DateTime filingDueDate);


        /// <summary>
        /// Retrieves the Country of Residence of the first employee returned by a SP called RetrieveClientInformation.
        /// </summary>
        /// <returns></returns>
        string GetCorporateCountryOfResidency();


        /// <summary>
        /// Retrieves the State Or Province of the first employee returned by a SP called RetrieveClientInformation.
        /// </summary>
        /// <returns></returns>
        string GetCorporateStateOrProvinceOfResidency();

        /// <summary>
        /// Returns the company's federal paying frequency, or Unknown. :(
        /// </summary>
        /// <returns></returns>
        FederalUSPaymentFrequencies GetFederalUSPaymentFrequency();

        /// <summary>
        /// Returns the amount due for a federal deposit, starting at Now based on selected frequency. 
        /// </summary>
        /// <returns></returns>
        decimal GetFederalUSNextDueAmount();

        /// <summary>
        /// Returns the date of the first accrual of a liability, essentially when a company started paying into that jurisdiction.
        /// </summary>
        /// <param name="pk"></param>
        /// <returns></returns>
        DateTime GetFirstDateCompanyAccruedLiability(TypeJur pk);

        /// <summary>
        /// Returns the last date that a liability was accrued, or in other words when a company stopped paying into that jurisdiction.
        /// </summary>
        /// <param name="pk"></param>
        /// <returns></returns>
        DateTime GetLatestDateCompanyAccruedLiability(TypeJur pk);        
    }
}
