/*
 * Abstract payroll viewer that holds liabilities and hire dates in memory and answers date-range
 * queries from sorted lists. Subclasses supply the Refresh methods, which can fill the caches
 * through the two SQL loaders, and may set the load-thread fields for background loading. Each
 * cached accessor first joins the matching load thread when one is set, then calls the refresh if
 * its cache is still null, and only then reads. Queries find their start by binary search with a
 * probe entry and walk forward while entries stay in range, so lists must follow BasicLiability's
 * ordering.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data.SqlClient;
using System.Threading;

namespace Syvetix.EFP.DeadlineCalculator.PayrollViewer
{
    public abstract class CachingPayrollViewer : IPayrollViewer
    {
        #region Inherited Members

        public abstract PayrollSources PayrollViewerID { get;}
        public abstract void RefreshLiabilitiesCache();
        public abstract void RefreshCorporateResidencyCache();
        public abstract void RefreshHireDatesCache();

        public abstract void Init(string[] initargs, IDeadlineTrackerInfo deadlineTrackerInfo);
        public abstract FederalUSPaymentFrequencies GetFederalUSPaymentFrequency();
        public abstract decimal GetFederalUSNextDueAmount();

        #endregion

        #region Cacheing

        /// <summary>
        /// Null marks a cache not yet loaded, and the accessors below trigger the refresh on that
        /// condition.
        /// </summary>
        protected string _countryResidencyCache = null;
        protected string _stateResidencyCache = null;
        protected List<BasicLiability> _liabilitiesCache = null;
        /// <summary>
        /// Holds the same entry objects as the flat list, split by TypeJur so per-key searches skip
        /// unrelated rows.
        /// </summary>
        protected Dictionary<TypeJur, List<BasicLiability>> _liabilitiesPerTypeJurCache = null;
        protected Thread LiabilitiesLoadThread = null;
        protected List<DateTime> _hireDatesCache = null;
        protected Thread HireDatesLoadThread = null;

        /// <summary>
        /// Expects columns in the order check date, jurisdiction, type, liability amount, subject
        /// wages. Both caches are replaced with fresh, empty collections before reading.
        /// </summary>
        public void RefreshLiabilitiesCacheFromSql(SqlCommand cmd)
        {
            _liabilitiesCache = new List<BasicLiability>();
            _liabilitiesPerTypeJurCache = new Dictionary<TypeJur, List<BasicLiability>>();
            using (SqlDataReader reader = cmd.ExecuteReader())
            {
                BasicLiability lastBL = null;
                while (reader.Read())
                {
                    TypeJur tj = new TypeJur(reader.GetString(2), reader.GetString(1));
                    BasicLiability bl = new BasicLiability(tj,reader.GetDateTime(0),reader.GetDecimal(3), reader.GetDecimal(4));
                    // Only a row matching the row just before it on date, jurisdiction and type is
                    // merged, so duplicates must arrive adjacent. For example, two such rows with
                    // amounts 100 and 50 and wages 1,000 and 1,200 become one entry of 150 with
                    // wages 1,200. On the first row lastBL is null, so == returns false.
                    if (bl == lastBL)
                    {
                        // If its the same as the last one, just combine it.
                        lastBL += bl;
                        // The merged entry is a new object, so it replaces the last element in
                        // both lists, which is where the previous lastBL was added.
                        _liabilitiesPerTypeJurCache[tj][_liabilitiesPerTypeJurCache[tj].Count - 1] = lastBL;
                        _liabilitiesCache[_liabilitiesCache.Count - 1] = lastBL;
                    }
                    else
                    {
                        if (!_liabilitiesPerTypeJurCache.ContainsKey(tj))
                        {
                            _liabilitiesPerTypeJurCache.Add(tj, new List<BasicLiability>());
                        }
                        _liabilitiesPerTypeJurCache[tj].Add(bl);
                        _liabilitiesCache.Add(bl);
                        lastBL = bl;

                    }
                }
            }
            foreach (TypeJur tj in _liabilitiesPerTypeJurCache.Keys)
            {
                // Sorting afterwards puts each list into date, TypeJur, wages, amount order, which
                // the binary searches below require.
                _liabilitiesPerTypeJurCache[tj].Sort();
            }
            _liabilitiesCache.Sort();
        }
        public void RefreshHireDatesCacheFromSql(SqlCommand cmd)
        {
            _hireDatesCache = new List<DateTime>();
            using (SqlDataReader reader = cmd.ExecuteReader())
            {
                // Only consecutive equal dates are dropped; because lastHD starts at
                // DateTime.MinValue, a row holding that value is skipped too.
                DateTime lastHD = DateTime.MinValue;
                while (reader.Read())
                {
                    DateTime hd = reader.GetDateTime(0);
                    if (hd != lastHD)
                    {
                        _hireDatesCache.Add(hd);
                        lastHD = hd;
                    }
                }
            }
            _hireDatesCache.Sort(new DateComparer());
        }
        protected class DateComparer : IComparer<DateTime>
        {
            public int Compare(DateTime x, DateTime y)
            {
                return x.CompareTo(y);
            }
        }

        #endregion

        #region Common IPayrollView Properties
        /// <summary>
        /// Loads residency on first call; if the refresh leaves the field null, each later call
        /// refreshes again.
        /// </summary>
        public string GetCorporateCountryOfResidency()  // Will never change, no need for lock.
        {
            if (_countryResidencyCache == null)
                RefreshCorporateResidencyCache();
            return _countryResidencyCache;
        }
        public string GetCorporateStateOrProvinceOfResidency()  // Will never change, no need for lock.
        {
            if (_stateResidencyCache == null)
                RefreshCorporateResidencyCache();
            return _stateResidencyCache;
        }
        
        /// <summary>
        /// Waits for any background load thread, then loads on demand if the cache is still null.
        /// </summary>
        protected List<BasicLiability> Liabilities
        {
            get
            {
                if (LiabilitiesLoadThread != null)
                    LiabilitiesLoadThread.Join();
                if (_liabilitiesCache == null)
                    RefreshLiabilitiesCache();  // Will never change, no need for lock.
                return _liabilitiesCache;
            }
        }
        protected Dictionary<TypeJur, List<BasicLiability>> LiabilityPerTypeJur
        {
            get
            {
                if (LiabilitiesLoadThread != null)
                    LiabilitiesLoadThread.Join();
                if (_liabilitiesPerTypeJurCache == null)
                    RefreshLiabilitiesCache();  // Will never change, no need for lock.
                return _liabilitiesPerTypeJurCache;
            }
        }

        public List<TypeJur> GetAllEFPTypeJurs()
        {
            if (LiabilitiesLoadThread != null)
                LiabilitiesLoadThread.Join();
            if (_liabilitiesPerTypeJurCache == null)
                RefreshLiabilitiesCache();
            return _liabilitiesPerTypeJurCache.Keys.ToList();
        }

        /// <summary>
        /// Sums amounts for pk entries whose check date lies in [starting, ending], both ends
        /// inclusive. With entries on the 3rd, 10th and 17th and a range from the 5th to the 17th,
        /// the search misses, its complement gives index 1, and the walk adds the 10th and 17th. An
        /// unknown pk, or a start after the end, yields 0.
        /// </summary>
        public LiabilityAmount GetPaymentLiability(TypeJur pk, DateTime starting, DateTime ending)
        {
            decimal tax = 0;

            if (LiabilityPerTypeJur.ContainsKey(pk))
            {
                List<BasicLiability> liabilities = LiabilityPerTypeJur[pk];
                // The probe has the lowest possible wages and amount. Within one TypeJur list it
                // sorts before any real entry on the same date, so the search lands on the first
                // entry on or after starting.
                BasicLiability minCheckDateBL = new BasicLiability(pk, starting, decimal.MinValue, decimal.MinValue);
                int liabilityIndex = liabilities.BinarySearch(minCheckDateBL);
                if (liabilityIndex < 0)
                    liabilityIndex = ~liabilityIndex;
                // The walk stops at the first entry past ending, which relies on the list being in
                // date order.
                while (liabilities.Count > liabilityIndex && liabilities[liabilityIndex].IsBetween(starting, ending))
                {
                    tax += liabilities[liabilityIndex].LiabilityAmount;
                    liabilityIndex++;
                }
            }
            return (new LiabilityAmount(tax));
        }
        /// <summary>
        /// Uses the same search and walk as GetPaymentLiability but returns the entries themselves,
        /// with rows merged by the SQL loader appearing as one entry. An unknown pk gives an empty
        /// list.
        /// </summary>
        public List<BasicLiability> GetPaymentLiabilitiesGroupedByDate(TypeJur pk, DateTime starting, DateTime ending)
        {
            List<BasicLiability> tax = new List<BasicLiability>();

            if (LiabilityPerTypeJur.ContainsKey(pk))
            {
                List<BasicLiability> liabilities = LiabilityPerTypeJur[pk];
                BasicLiability minCheckDateBL = new BasicLiability(pk, starting, decimal.MinValue, decimal.MinValue);
                int liabilityIndex = liabilities.BinarySearch(minCheckDateBL);
                if (liabilityIndex < 0)
                    liabilityIndex = ~liabilityIndex;
                while (liabilities.Count > liabilityIndex && liabilities[liabilityIndex].IsBetween(starting, ending))
                {
                    tax.Add(liabilities[liabilityIndex]);
                    liabilityIndex++;
                }
            }
            return (tax);
        }




        /// <summary>
        /// Scans pk entries dated on or after minimumTransactionDate and returns true at the first
        /// whose amount is at least xLiability, so the test is per entry and inclusive. An unknown
        /// pk gives false.
        /// </summary>
        public bool HasEverHadOverXLiabilityInAPayroll(TypeJur pk, decimal xLiability, DateTime minimumTransactionDate)
        {
            if (LiabilityPerTypeJur.ContainsKey(pk))
            {
                List<BasicLiability> liabilities = LiabilityPerTypeJur[pk];
                BasicLiability minCheckDateBL = new BasicLiability(pk, minimumTransactionDate, decimal.MinValue, decimal.MinValue);
                int liabilityIndex = liabilities.BinarySearch(minCheckDateBL);
                if (liabilityIndex < 0)
                    liabilityIndex = ~liabilityIndex;
                while (liabilities.Count > liabilityIndex && liabilities[liabilityIndex].IsBetween(minimumTransactionDate, DateTime.MaxValue))
                {
                    if (liabilities[liabilityIndex].LiabilityAmount >= xLiability)
                        return true;
                    liabilityIndex++;
                }
            }
            return (false);
        }

        /// <summary>
        /// Searches the flat list across all TypeJurs by date, then checks each entry in [start,
        /// end] for the given jurisdiction and positive subject wages. Entries with wages of zero
        /// or below do not count.
        /// </summary>
        public bool HasEarningsBetween(string jurisdiction, DateTime start, DateTime end)
        {
            BasicLiability minCheckDateBL = new BasicLiability(null, start, -1, -1);
            int liabilityIndex = Liabilities.BinarySearch(minCheckDateBL);
            if (liabilityIndex < 0)
                liabilityIndex = ~liabilityIndex;
            while (Liabilities.Count > liabilityIndex && Liabilities[liabilityIndex].IsBetween(start, end))
            {
                if (Liabilities[liabilityIndex].Jurisdiction == jurisdiction && Liabilities[liabilityIndex].SubjectWages > 0)
                    return true;
                liabilityIndex++;
            }
            return false;
        }

        /// <summary>
        /// Each list is sorted by date first, so the first entry with a positive amount is the
        /// earliest accruing date. DateTime.MinValue means there is none or the pk is unknown.
        /// </summary>
        public DateTime GetFirstDateCompanyAccruedLiability(TypeJur pk)
        {
            if (LiabilityPerTypeJur.ContainsKey(pk))
            {
                List<BasicLiability> liabilities = LiabilityPerTypeJur[pk];
                foreach (BasicLiability bl in liabilities)
                {
                    if (bl.LiabilityAmount > 0)
                        return (bl.CheckDate);
                }
            }
            return (DateTime.MinValue);
        }
        public DateTime GetLatestDateCompanyAccruedLiability(TypeJur pk)
        {
            if (LiabilityPerTypeJur.ContainsKey(pk))
            {
                List<BasicLiability> liabilities = LiabilityPerTypeJur[pk];
                // Walks backward from the newest entry, so the first positive amount found is the
                // latest.
                for (int i = liabilities.Count - 1; i > -1; i--)
                    if (liabilities[i].LiabilityAmount > 0)
                        return (liabilities[i].CheckDate);
            }
            return (DateTime.MinValue);
        }
        #endregion

        #region CH Specific Methods


        protected List<DateTime> HireDates
        {
            get
            {
                if (HireDatesLoadThread != null)
                    HireDatesLoadThread.Join();
                if (_hireDatesCache == null)
                    RefreshHireDatesCache();
                return _hireDatesCache;
            }
        }

        /// <summary>
        /// Returns the earliest hire date strictly after lastReportingDate, or DateTime.MinValue
        /// when there is none. If the date itself is found, the loop steps past it: with hires on
        /// the 2nd and 20th and a last reporting date of the 20th, the search returns index 1, that
        /// entry is not later, and the result is MinValue.
        /// </summary>
        public DateTime GetDateOfFirstNewHireAfterLastReportingDate(DateTime lastReportingDate)
        {
            if (HireDates.Count > 0)
            {
                int searchIndex = HireDates.BinarySearch(lastReportingDate, new DateComparer());
                if (searchIndex < 0)
                    searchIndex = ~searchIndex;
                while (HireDates.Count > searchIndex)
                {
                    if (HireDates[searchIndex] > lastReportingDate)
                        return (HireDates[searchIndex]);
                    searchIndex++;
                }
            }
            return (DateTime.MinValue);
        }
        /// <summary>
        /// Returns the latest hire date within [reportingStartDate, filingDueDate], both ends
        /// inclusive, by walking forward and keeping the last entry seen. DateTime.MinValue means
        /// none fall in range.
        /// </summary>
        public DateTime GetDateOfLastNewHireInFilingPeriod(DateTime reportingStartDate, DateTime filingDueDate)
        {
            DateTime lastNewHireDate = DateTime.MinValue;
            if (HireDates.Count > 0)
            {
                int searchIndex = HireDates.BinarySearch(reportingStartDate);
                if (searchIndex < 0)
                    searchIndex = ~searchIndex;
                while (HireDates.Count > searchIndex && HireDates[searchIndex] <= filingDueDate)
                {
                    lastNewHireDate = HireDates[searchIndex];
                    searchIndex++;
                }
            }
            return (lastNewHireDate);
        }

        #endregion

    }
}
