/*
 * Payroll viewer for the DMFDatabase source that keeps no data: Init does nothing and most queries
 * throw NotSupportedException. Only three members answer: PayrollViewerID reports DMFDatabase,
 * GetPaymentLiability always returns a zero amount, and HasEarningsBetween always returns false.
 * Callers that reach residency, hire-date or liability-history lookups through this viewer get an
 * exception rather than an empty result.
 */
using System;
using System.Data.SqlClient;
using System.Collections.Generic;

namespace Syvetix.EFP.DeadlineCalculator.PayrollViewer
{
    class DMFPayrollViewer : IPayrollViewer
    {
        public DMFPayrollViewer()
        {
        }
        public void Init(string[] initArgs, IDeadlineTrackerInfo deadlineTrackerInfo)
        {
        }
        public PayrollSources PayrollViewerID { get { return PayrollSources.DMFDatabase; } }
        /// <summary>
        /// Unlike GetPaymentLiability, listing TypeJurs is not supported and throws.
        /// </summary>
        public List<TypeJur> GetAllEFPTypeJurs()
        {
            // Not Supported for DMF
            throw new NotSupportedException();
        }
        /// <summary>
        /// Returns a zero amount for any pk and range instead of throwing, so liability totals
        /// computed through this viewer come out as 0.
        /// </summary>
        public LiabilityAmount GetPaymentLiability(TypeJur pk, DateTime starting, DateTime ending)
        {
            // Not Supported for DMF
            return new LiabilityAmount(0);
        }
        public string GetCorporateCountryOfResidency()
        {
            throw new NotSupportedException();
        }
        public string GetCorporateStateOrProvinceOfResidency()
        {
            throw new NotSupportedException();
        }

        public FederalUSPaymentFrequencies GetFederalUSPaymentFrequency()
        {
            throw new NotSupportedException();
        }

        public DateTime GetDateOfFirstNewHireAfterLastReportingDate(DateTime lastReportingDate)
        {
            throw new NotSupportedException();
        }

        public DateTime GetDateOfLastNewHireInFilingPeriod(DateTime reportingStartDate, DateTime filingDueDate)
        {
            throw new NotSupportedException();
        }

        public decimal GetFederalUSNextDueAmount()
        {
            throw new NotSupportedException();
        }

        public DateTime GetFirstDateCompanyAccruedLiability(TypeJur pk)
        {
            throw new NotSupportedException();
        }

        public DateTime GetLatestDateCompanyAccruedLiability(TypeJur pk)
        {
            throw new NotSupportedException();
        }

        public bool HasEverHadOverXLiabilityInAPayroll(TypeJur pk, decimal xLiability, DateTime minimumTransactionDate)
        {
            throw new NotSupportedException();
        }

        public List<BasicLiability> GetPaymentLiabilitiesGroupedByDate(TypeJur pk, DateTime starting, DateTime ending)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Always false, whatever the jurisdiction or dates.
        /// </summary>
        public bool HasEarningsBetween(string jurisdiction, DateTime start, DateTime end)
        {
            return false;
        }
    }
}
