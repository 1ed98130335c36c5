using System.Collections.Generic;
using Syvetix.EFP.DeadlineCalculator.PayrollViewer;

namespace Syvetix.EFP.DeadlineCalculator
{
    /// <summary>
    /// The interface for communication with the Atlas database.
    /// </summary>
    public interface IAtlasData
    {
        /// <summary>
        /// Gets a list of all the filing frequencies from e-filing.
        /// </summary>
        List<EFiling> AtlasEFilingInformations { get; }

        /// <summary>
        /// Gets a list of all the payment frequencies from e-payment.
        /// </summary>
        List<EPayment> AtlasEPaymentInformations { get; }

        /// <summary>
        /// Gets a master list of payment frequencies per jurisdiction.
        /// </summary>
        Dictionary<TypeJur, List<EPaymentFrequency>> EPay_PaymentFrequencies { get; }

        /// <summary>
        /// A list of agencies from the AtlasAgencyInfos database
        /// </summary>
        List<Agencies> AtlasAgencyInfos { get; }

        /// <summary>
        /// The dictionary of jurisdictions
        /// </summary>
        Dictionary<string, Jurisdictions> Jurisdictions { get; }        

        /// <summary>
        /// Holidays from Atlas
        /// </summary>
        List<EPaymentHoliday> AtlasHolidays { get; }

        /// <summary>
        /// Looks up if the given payroll source has a TypeJur in it, and returns it as a standard list. Theoretically, this may not be
        /// a list of all possible TypeJurs from the passed in source, since I'm mostly building it out for states/provinces right now.
        /// </summary>
        /// <param name="source">Source to lookup TypeJurs for.</param>
        /// <returns>List of TypeJurs from the requested source.</returns>
        List<TypeJurAndMore> GetSupportedTypeJursForPayrollViewerSource(PayrollSources source);
    }
}
