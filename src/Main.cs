/*
 * Works out payroll tax filing and payment deadlines by combining reference data read from
 * AtlasUtils with per-workspace tracking rows held by an IDeadlineTrackerInfo. Lookup helpers read
 * the Atlas data, mostly under a lock on typeof(Main). That lock also guards the static caches of
 * supported type/jurisdiction pairs and of holidays. The Recalc methods pick active tracking rows,
 * ask a FilingWorker or PaymentWorker for the next period and due date, write the results onto the
 * rows and clear IsDirty. Of the methods here, only RecalcAllDeadlines calls SaveAll. The
 * GetUpcoming methods run those recalcs first and then turn the refreshed rows into deadline
 * objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Syvetix.EFP.DeadlineCalculator;
using Syvetix.EFP.DeadlineCalculator.PayrollViewer;
using Syvetix.EFP.DeadlineCalculator.FilingWorkers;
using Syvetix.GSUtils;


namespace Syvetix.EFP.DeadlineCalculator {
    /// <summary>
    /// Every member is static except IsObservedHoliday, and all of them share the class-level lock
    /// and the caches declared below.
    /// </summary>
    public class Main {
        static Main() {
        }

        /// <summary>
        /// Built on the first read of GetAllSupportedTypeJurs and returned as the same list
        /// instance afterwards. Nothing in this class sets it back to null, so later Atlas changes
        /// are not seen. Callers that modify the returned list change the cache.
        /// </summary>
        private static List<TypeJur> allSupportedTJCache = null;
        /// <summary>
        /// Same role as allSupportedTJCache, for the list that also keeps pairs known only through
        /// ADP-only filing entries.
        /// </summary>
        private static List<TypeJur> allSupportedTJCacheADP = null;

        /// <summary>
        /// Returns whatever AtlasUtils finds for the id. The lock keeps this read from overlapping
        /// the other Atlas lookups and cache fills in this class.
        /// </summary>
        public static EFiling GetAtlasFilingInformationFor(int atlasEFilingID) {
            lock (typeof(Main)) {
                return AtlasUtils.GetAtlasFilingInformationFor(atlasEFilingID);
            }
        }

        /// <summary>
        /// Keeps only the upper-case characters of the zone's standard name, so "Eastern Standard
        /// Time" gives "EST". A name with no capitals gives an empty string, and the daylight name
        /// is never used.
        /// </summary>
        public static string GetTimeZoneAbreviation(TimeZoneInfo tzi) {
            string tzAbreviation = string.Empty;
            foreach (char c in tzi.StandardName) {
                if (char.IsUpper(c))
                    tzAbreviation += c;
            }
            return tzAbreviation;
        }

        /// <summary>
        /// Picks one filing entry for the pair, passing the pair's current payment frequency to
        /// AtlasUtils as a third key.
        /// </summary>
        public static EFiling GetSpecificAtlasFilingInformationFor(TypeJur tj, string currentPaymentFrequencyForSameTJ) {
            lock (typeof(Main)) {
                return AtlasUtils.GetSpecificAtlasFilingInformationFor(tj.Jurisdiction, tj.Type, currentPaymentFrequencyForSameTJ);
            }
        }

        /// <summary>
        /// Makes the same AtlasUtils call as GetAtlasFilingInformationFor(int), so both methods
        /// return the same entry for an id.
        /// </summary>
        public static EFiling GetSpecificAtlasFilingInformationFor(int atlasEFilingID) {
            lock (typeof(Main)) {
                return AtlasUtils.GetAtlasFilingInformationFor(atlasEFilingID);
            }
        }

        /// <summary>
        /// Returns every filing entry for the pair rather than a single one.
        /// </summary>
        public static List<EFiling> GetAllAtlasFilingInformationFor(TypeJur tj) {
            lock (typeof(Main)) {
                return AtlasUtils.GetAllAtlasFilingInformationFor(tj.Jurisdiction, tj.Type);
            }
        }

        /// <summary>
        /// Lists each distinct type/jurisdiction pair that has a non-ADP-only filing entry or any
        /// payment entry: filing pairs first in Atlas order, then payment-only pairs. Duplicates
        /// are judged by TypeJur equality through List.Contains, which scans the whole list each
        /// time, so the first build grows with the square of the entry count. The result is then
        /// cached under the lock.
        /// </summary>
        public static List<TypeJur> GetAllSupportedTypeJurs {
            get {
                lock(typeof(Main)) {

                    if (allSupportedTJCache != null)
                        return allSupportedTJCache;//huge performance win on long api calls

                    List<TypeJur> sortedTypeJurs = new List<TypeJur>();
                    foreach (EFiling ef in AtlasUtils.AtlasEFilingInformations) {
                        TypeJur newtj = new TypeJur(ef.Type, ef.Jurisdiction);
                        // A pair is skipped here when its entry is ADP-only, but the payment loop
                        // below still adds it if a payment entry exists for the same pair.
                        if (!sortedTypeJurs.Contains(newtj) && !ef.ADPOnly) {//nothing less, nothing more
                            sortedTypeJurs.Add(newtj);
                        }

                    }

                    foreach (EPayment ep in AtlasUtils.AtlasEPaymentInformations) {
                        TypeJur newtj = new TypeJur(ep.Type, ep.Jurisdiction);
                        if (!sortedTypeJurs.Contains(newtj)) {//adding any TJs that aren't filings
                            sortedTypeJurs.Add(newtj);
                        }
                    }
                    
                    allSupportedTJCache = sortedTypeJurs;
                    return sortedTypeJurs;
                }
            }
        }

        /// <summary>
        /// Runs without the Main lock. A null or empty source-specific list falls back to every
        /// supported pair, with null for the three extra TypeJurAndMore values, so a source with no
        /// configured pairs sees all of them.
        /// </summary>
        public static List<TypeJurAndMore> GetAllSupportedTypeJursForPayrollSource(PayrollViewer.PayrollSources source) {

            List<TypeJurAndMore> retval = AtlasUtils.GetSupportedTypeJursForPayrollViewerSource(source);

            if (retval == null || retval.Count == 0)
            {
                retval = GetAllSupportedTypeJurs.Select(row => new TypeJurAndMore(row.Type, row.Jurisdiction, null, null, null)).ToList();// return all supported @ this point
            }
            return retval;
        }

        /// <summary>
        /// Built like GetAllSupportedTypeJurs but keeps ADP-only filing entries. It therefore holds
        /// every pair of that list plus pairs known only through ADP-only filings.
        /// </summary>
        public static List<TypeJur> GetAllSupportedTypeJursADP {
            get {
                lock (typeof(Main)) {

                    if (allSupportedTJCacheADP != null)
                        return allSupportedTJCacheADP;//huge performance win on long api calls

                    List<TypeJur> sortedTypeJurs = new List<TypeJur>();
                    foreach (EFiling ef in AtlasUtils.AtlasEFilingInformations) {
                        TypeJur newtj = new TypeJur(ef.Type, ef.Jurisdiction);
                        if (!sortedTypeJurs.Contains(newtj)) {//nothing less, nothing more
                            sortedTypeJurs.Add(newtj);
                        }

                    }

                    foreach (EPayment ep in AtlasUtils.AtlasEPaymentInformations) {
                        TypeJur newtj = new TypeJur(ep.Type, ep.Jurisdiction);
                        if (!sortedTypeJurs.Contains(newtj)) {//adding any TJs that aren't filings
                            sortedTypeJurs.Add(newtj);
                        }
                    }

                    allSupportedTJCacheADP = sortedTypeJurs;
                    return sortedTypeJurs;
                }
            }
        }

        /// <summary>
        /// Maps a jurisdiction code to a display name. "US" gives "Federal". A five-character code
        /// is matched on its last two characters against the Jurisdictions abbreviations, ignoring
        /// case: no match gives null and several matches throw. Any other length comes back
        /// unchanged, and a null code throws at Length.
        /// </summary>
        public static string FindStateFromJurisdiction(string jurisdiction) {
            lock (typeof(Main)) {
                if (jurisdiction == "US")
                    return "Federal";
                else if (jurisdiction.Length == 5) {
                    return (from row in AtlasUtils.Jurisdictions.Values where row.Abbreviation.ToUpper() == jurisdiction.Substring(3, 2).ToUpper() select row.Name).SingleOrDefault();
                }
                else
                    return jurisdiction;
            }
        }

        public static EPayment GetAtlasPaymentInformationFor(TypeJur TJ) {
            lock (typeof(Main)) {
                return AtlasUtils.GetAtlasPaymentInformationFor(TJ.Jurisdiction, TJ.Type);
            }
        }

        public static EPayment GetAtlasPaymentInformationFor(int atlasEPaymentID) {
            lock (typeof(Main)) {
                return AtlasUtils.GetAtlasPaymentInformationFor(atlasEPaymentID);
            }
        }

        public static Jurisdictions GetJurisdictionRowForJurisdictionID(string jurisdiction) {
            lock (typeof(Main)) {
                return AtlasUtils.Jurisdictions[jurisdiction];
            }
        }

        /// <summary>
        /// Throws when the pair has no payment frequencies, because GetPaymentFrequency then
        /// returns null. A frequency string the pair lacks throws KeyNotFoundException.
        /// </summary>
        public static EPaymentFrequency GetEPaymentFrequencyInformationFor(TypeJur stj, string frequency) {
            lock (typeof(Main)) {
                return GetPaymentFrequency(stj)[frequency];
            }
        }


        /// <summary>
        /// Per-pair holiday lists, created lazily on the first GetHolidaysFor(TypeJur) call and
        /// never evicted.
        /// </summary>
        private static Dictionary<TypeJur, List<DateTime>> cachedHolidays = null;
        /// <summary>
        /// Builds the pair's list once. It takes the Atlas holidays that are global (no
        /// JustForJurisdiction) or tied to the pair's jurisdiction, ignoring case, then adds the
        /// standard holidays of the current, previous and next year. The year window is fixed by
        /// DateTime.Now at the first fill, so a process that runs into a later year keeps the old
        /// window. The cached list itself is returned, so callers must not add to it or remove from
        /// it.
        /// </summary>
        public static List<DateTime> GetHolidaysFor(TypeJur tj) {
            // The caches are shared by every caller, so they are read and filled under the Main lock.
            lock (typeof(Main)) {
                if (cachedHolidays == null)
                    cachedHolidays = new Dictionary<TypeJur, List<DateTime>>();
                if (!cachedHolidays.ContainsKey(tj)) {
                    cachedHolidays[tj] = (from ph in AtlasUtils.AtlasHolidays where ph.JustForJurisdiction == null || ph.JustForJurisdiction.ToUpper() == tj.Jurisdiction.ToUpper() select ph.HolidayDate).ToList();
                    // Calls GetHolidaysFor(int) while already holding the lock; Monitor locks are
                    // re-entrant for the same thread, so this does not block. A date appears twice
                    // when an Atlas holiday falls on a standard one.
                    cachedHolidays[tj].AddRange(GetHolidaysFor(DateTime.Now.Year));
                    cachedHolidays[tj].AddRange(GetHolidaysFor(DateTime.Now.Year - 1));
                    cachedHolidays[tj].AddRange(GetHolidaysFor(DateTime.Now.Year + 1));
                }
                return cachedHolidays[tj];
            }
        }

        /// <summary>
        /// Checks only the standard holidays of the input's own year, not the Atlas or per-pair
        /// holidays, and ignores the time of day.
        /// </summary>
        protected bool IsObservedHoliday(DateTime input) {
            IEnumerable<DateTime> holidaysForInputYear = GetHolidaysFor(input.Year);
            if (holidaysForInputYear.Contains(input.Date))
                return true;
            return false;
        }

        /// <summary>
        /// Year-keyed cache of the ten computed standard holidays. Each year's list is built once
        /// and shared by reference.
        /// </summary>
        private static Dictionary<int, List<DateTime>> _standardHolidayCache = new Dictionary<int, List<DateTime>>();

        //this link provides solid detail and allows my standard US holidays to be more appropriately handled
        //http://www.superstarhr.net/how-to-set-a-standard-list-of-observed-stat-holidays/
        public static List<DateTime> GetHolidaysFor(int year) {
            // Fixed-date holidays are shifted to the nearest weekday and floating ones are found
            // by counting weekdays, giving ten dates per year with no time part.
            lock (typeof(Main)) {
                if (!_standardHolidayCache.ContainsKey(year)) {
                    List<DateTime> hs = new List<DateTime>();
                    hs.Add(NearestWeekday(new DateTime(year, 1, 1)));//new years day...
                    hs.Add(DayOccurrence(year, 1, DayOfWeek.Monday, 3));//MLK Jr's birthday...
                    hs.Add(DayOccurrence(year, 2, DayOfWeek.Monday, 3));//Presidents day
                    // Memorial day is the fifth Monday of May when May has one, otherwise the
                    // fourth.
                    hs.Add(LastDayOfWeekInMonth(year, 05, DayOfWeek.Monday));//memorial day
                    hs.Add(NearestWeekday(new DateTime(year, 7, 4)));//independance day
                    hs.Add(DayOccurrence(year, 9, DayOfWeek.Monday, 1));//labor day
                    hs.Add(DayOccurrence(year, 10, DayOfWeek.Monday, 2));//columbus day
                    hs.Add(NearestWeekday(new DateTime(year, 11, 11)));//veterans day
                    hs.Add(DayOccurrence(year, 11, DayOfWeek.Thursday, 4));//thanksgiving day
                    hs.Add(NearestWeekday(new DateTime(year, 12, 25)));//xmas
                    _standardHolidayCache[year] = hs;
                }
                return _standardHolidayCache[year];
            }
        }

        /// <summary>
        /// Finds the first wanted weekday on or after the 1st, then adds whole weeks. If the 1st is
        /// a Wednesday (3) and Monday (1) is wanted, (7 - (3 - 1)) % 7 = 5, so the first Monday is
        /// the 6th and the third is the 20th. If the 1st is a Sunday (0), (7 - (0 - 1)) % 7 = 1
        /// gives the 2nd. A high occurrenceNumber runs into the next month without error.
        /// </summary>
        private static DateTime DayOccurrence(int year, int month, DayOfWeek day, int occurrenceNumber) {
            DateTime startDate = new DateTime(year, month, 1);
            return startDate.AddDays((7 - ((int)startDate.DayOfWeek - (int)day)) % 7).AddDays(7 * (occurrenceNumber - 1)).Date;
        }

        /// <summary>
        /// Tries the fifth occurrence and falls back to the fourth when the fifth spills into the
        /// next month. Every month has at least four of each weekday, so the fourth always stays in
        /// range.
        /// </summary>
        private static DateTime LastDayOfWeekInMonth(int year, int month, DayOfWeek day) {
            DateTime lastoccurrence = DayOccurrence(year, month, day, 5).Date;
            if (lastoccurrence.Month == month)
                return lastoccurrence;

            DateTime secondtolastoccurrence = DayOccurrence(year, month, day, 4).Date;
            return secondtolastoccurrence;
        }

        /// <summary>
        /// Saturday moves back to Friday and Sunday forward to Monday, and the time part is
        /// dropped. A Saturday 1 January therefore becomes 31 December of the previous year.
        /// </summary>
        private static DateTime NearestWeekday(DateTime input) {
            DateTime adjustedDate = new DateTime(input.Year, input.Month, input.Day);
            if (adjustedDate.DayOfWeek == DayOfWeek.Saturday)
                adjustedDate = adjustedDate.AddDays(-1);
            else if (adjustedDate.DayOfWeek == DayOfWeek.Sunday)
                adjustedDate = adjustedDate.AddDays(1);
            return adjustedDate;
        }

        /// <summary>
        /// Matches jurisdiction and agency name ignoring case. It returns null when no row matches
        /// and throws when more than one does, and a null argument throws at ToUpper.
        /// </summary>
        public static Agencies GetAgencyInformation(string jurisdiction, string agencyName) {
            lock (typeof(Main)) {
                return AtlasUtils.AtlasAgencyInfos.Where(a => a.Jurisdiction.ToUpper() == jurisdiction.ToUpper() && a.Agency.ToUpper() == agencyName.ToUpper()).SingleOrDefault();
            }
        }

        //these functions look useful for getting information about filing eligibility...
        public static Dictionary<string, EPaymentFrequency> GetPaymentFrequency(TypeJur TJ) {
            // Re-keys the pair's AtlasUtils frequency list by frequency name into a new dictionary
            // on each call, so callers can add or remove keys without touching AtlasUtils. A pair
            // with no entry gives null rather than an empty dictionary. Two entries with the same
            // frequency name make Add throw ArgumentException.
            lock (typeof(Main))
            {
                if (AtlasUtils.EPay_PaymentFrequencies.ContainsKey(TJ))
                {
                    Dictionary<string, EPaymentFrequency> retval = new Dictionary<string, EPaymentFrequency>();
                    foreach (EPaymentFrequency epf in AtlasUtils.EPay_PaymentFrequencies[TJ])
                    {
                        retval.Add(epf.Frequency, epf);
                    }
                    return retval;
                }
                else return null;
            }
        }

        /// <summary>
        /// Compares the type with exact, case-sensitive equality and adds one jurisdiction per
        /// matching payment entry. A jurisdiction with several entries of that type therefore
        /// appears more than once.
        /// </summary>
        public static List<string> GetSupportedJurisdictionsForPaymentType(string SubmissionType) {
            lock (typeof(Main)) {
                List<string> retval = new List<string>();
                foreach (EPayment epi in AtlasUtils.AtlasEPaymentInformations) {
                    if (epi.Type == SubmissionType) {
                        retval.Add(epi.Jurisdiction);
                    }
                }
                return retval;
            }
        }

        /// <summary>
        /// Unlike GetPaymentFrequency, an unknown pair gives an empty list instead of null. The
        /// order follows the AtlasUtils frequency list.
        /// </summary>
        public static List<string> GetAllowedPaymentFrequenciesFor(string SubmissionType, string Jurisdiction) {
            lock (typeof(Main)) {
                List<string> retval = new List<string>();
                TypeJur TJ = new TypeJur(SubmissionType, Jurisdiction);
                if (AtlasUtils.EPay_PaymentFrequencies.ContainsKey(TJ))
                {
                    foreach (EPaymentFrequency epf in AtlasUtils.EPay_PaymentFrequencies[TJ]) {
                        retval.Add(epf.Frequency);
                    }
                }
                return retval;
            }
        }

        /// <summary>
        /// Builds one status row for each type/jurisdiction the payroll viewer reports, using that
        /// viewer's supported list and the active tracking rows. Each row ends as "Not Supported",
        /// "Not Enabled", "Tracking All", "Tracking Returns" or "Tracking Payments". Only enabled
        /// rows get due dates, filed-through, paid-through and frequency values. Runs without the
        /// Main lock.
        /// </summary>
        public static TJTrackingStatusResults GetTJTrackingStatuses(PayrollViewer.IPayrollViewer payrollViewer, IDeadlineTrackerInfo deadlineInfo) {
            TJTrackingStatusResults retval = new TJTrackingStatusResults();
            retval.EverythingActiveInThisWorkspace = payrollViewer.GetAllEFPTypeJurs().Select(row => new TJTrackingStatus(row.Type, row.Jurisdiction)).ToList();
            List<TypeJurAndMore> supportedTypeJurs = GetAllSupportedTypeJursForPayrollSource(payrollViewer.PayrollViewerID);
            List<FilingTrackingInfo> fticActiveOnes = deadlineInfo.FilingTrackingInfos.Where(w => w.TrackingStatus == "Active").ToList();
            List<PaymentTrackingInfo> pticActiveOnes = deadlineInfo.PaymentTrackingInfos.Where(w => w.TrackingStatus == "Active").ToList();
            //User at least has one ptic so they will be using locator
            bool userHasAtLeastOnePTI = pticActiveOnes.Any(s => s.Jurisdiction == "US" && s.Type == "Withholding");
            foreach (TJTrackingStatus track in retval.EverythingActiveInThisWorkspace) {
                // Set before the support check, so an unsupported row can carry "No US" as well as
                // "Not Supported".
                if ((!userHasAtLeastOnePTI) && track.tj.Type.Contains("Withholding") && track.tj.Jurisdiction != "US") {
                    track.CommandString = "No US";
                }
                if (!supportedTypeJurs.Contains(track.tj)) {
                    track.TrackingStatus = "Not Supported";
                    continue;
                }
                bool isEnabledForPayments = false;
                // SingleOrDefault throws if two active payment rows share this exact type and
                // jurisdiction.
                PaymentTrackingInfo ptiIfAny = pticActiveOnes.SingleOrDefault(s => s.Type == track.Type && s.Jurisdiction == track.Jurisdiction);
                if (ptiIfAny != null)
                    isEnabledForPayments = true;
                bool isEnabledForReturns = false;
                // Because && binds tighter than ||, a filing row matches on an exact type. When
                // the tracked type contains "ithholding", it also matches on any filing type that
                // contains the tracked type as text.
                List<FilingTrackingInfo> ftiIfAny = fticActiveOnes.Where(row => row.Jurisdiction == track.tj.Jurisdiction && (row.Type == track.tj.Type || row.Type.Contains(track.tj.Type) && track.tj.Type.Contains("ithholding"))).ToList();//In Atlas lists, some payment TJ TYPES don't match combo TJ types in EFP.
                if (ftiIfAny.Count > 0)
                    isEnabledForReturns = true;
                if (!isEnabledForPayments && !isEnabledForReturns) {
                    track.TrackingStatus = "Not Enabled";
                }
                else {
                    // At least one flag is true in this branch, so one of the three tracking
                    // statuses is always set.
                    if (isEnabledForReturns && isEnabledForPayments != false)
                        track.TrackingStatus = "Tracking All";
                    else if (isEnabledForReturns)
                        track.TrackingStatus = "Tracking Returns";
                    else if (isEnabledForPayments)
                        track.TrackingStatus = "Tracking Payments";

                    if (ftiIfAny.Count > 0) {
                        // Rows that RecalcFilingDeadlines wrote as "Not Due" carry 1900-01-01 and
                        // are dropped by the 1900-01-03 bound. Min and Max over these nullable
                        // values give null when no row passes.
                        track.NextFileDueUTC = ftiIfAny.Where(row => row.NextDueDateUTC > new DateTime(1900, 1, 3)).Min(row => row.NextDueDateUTC);
                        track.FiledThrough = ftiIfAny.Where(row => row.ReportedPeriodsThrough.HasValue && row.ReportedPeriodsThrough.Value > new DateTime(1900, 1, 2)).Max(row => row.ReportedPeriodsThrough);//= mindatesqlothererror +1 day maybe dst timezone issue
                    }
                    // Payment dates are copied only from a clean row, so values still waiting for
                    // a recalc are not shown. The frequency below is copied either way, with an
                    // empty string turned into null.
                    if (ptiIfAny != null && !ptiIfAny.IsDirty) {
                        if (ptiIfAny.NextDueDateUTC.HasValue)
                            track.NextPaymentDueUTC = ptiIfAny.NextDueDateUTC.Value;
                        if (ptiIfAny.LiabilityPaidThrough.HasValue)
                            track.PaidThrough = ptiIfAny.LiabilityPaidThrough.Value;
                    }
                    track.CurrentPaymentFrequency = ptiIfAny == null ? null : ptiIfAny.CurrentPaymentFrequency == "" ? null : ptiIfAny.CurrentPaymentFrequency;
                }
            }
            return retval;
        }

        /// <summary>
        /// Recalculates filings, then payments for all pairs, then saves once. The two recalcs only
        /// change rows in memory, so a throw in either leaves nothing saved by this call.
        /// </summary>
        public static void RecalcAllDeadlines(PayrollViewer.IPayrollViewer payrollViewer, IDeadlineTrackerInfo deadlines, TimeZoneInfo timezoneToUse, bool forceRefresh) {
            RecalcFilingDeadlines(payrollViewer, deadlines, forceRefresh);
            // The null literal can bind only to a TypeJur parameter, so this picks the overload
            // with the pair filter fourth: no filter, and forceRefresh passed as forceRefreshAll.
            RecalcPaymentDeadlines(payrollViewer, deadlines, timezoneToUse, null, forceRefresh);
            deadlines.SaveAll();
        }

        /// <summary>
        /// Recalculates the active filing rows that are dirty, or every active row when
        /// forceRefreshAll is set. The jurisdiction and base-type filters apply only when
        /// forceRefreshAll is false, and the type filter matches by substring. A missing worker or
        /// an incomplete worker result throws and stops the pass: earlier rows are already updated
        /// in memory and later ones are untouched.
        /// </summary>
        public static void RecalcFilingDeadlines(PayrollViewer.IPayrollViewer payrollViewer, IDeadlineTrackerInfo deadlines, bool forceRefreshAll = false, string onlyForThisJur = null, string onlyForThisBaseType = null) {
            List<FilingTrackingInfo> ftisActiveAndDirty = deadlines.FilingTrackingInfos.Where(d => d.TrackingStatus == "Active").ToList();
            if (!forceRefreshAll)
                ftisActiveAndDirty = ftisActiveAndDirty.Where(w => w.IsDirty).ToList();

            foreach (FilingTrackingInfo fti in ftisActiveAndDirty) {
                if (fti.TrackingStatus == "Disabled")
                    continue;
                if (!forceRefreshAll && onlyForThisJur != null && onlyForThisJur != fti.Jurisdiction)
                    continue;
                if (!forceRefreshAll && onlyForThisBaseType != null && !fti.Type.Contains(onlyForThisBaseType))
                    continue;
            
                TypeJur TJ = new TypeJur(fti.Type, fti.Jurisdiction);
                FilingWorker fw = FilingWorker.GetFilingWorker(TJ, payrollViewer);
                if (fw == null) {
                    throw new Exception("I couldn't find a filing worker to help me with a type of file that atlas needed: " + fti.Type + " " + fti.Jurisdiction + "... The filingworkers need something added.");
                }
                // The next due calculation starts from the end of the last reported period, or
                // from now when nothing has been reported. The 1900 value set first is always
                // replaced.
                DateTime nextDueStartDate = DateTime.Parse("1900-01-01");
                if (fti.ReportedPeriodsThrough.HasValue)
                    nextDueStartDate = fti.ReportedPeriodsThrough.Value;
                else
                    nextDueStartDate = DateTime.Now;
                // Every type containing "Withholding" is reduced to plain "Withholding" for the
                // liability lookup. Combined withholding filings therefore share one latest
                // accrual date per jurisdiction.
                TypeJur basicTJ = new TypeJur(TJ.Type.Contains("Withholding") ? "Withholding" : TJ.Type, TJ.Jurisdiction);
                // The current payment frequency comes from the matching payment row and is null
                // when none exists. The two flags that follow are false only for "New Hire".
                FilingWorkerCalculations fwc = fw.GetAdjustedFilingWorkerCalculations(TJ, GetCurrentPaymentFrequencyForTypeJur(TJ, deadlines), nextDueStartDate, payrollViewer.GetLatestDateCompanyAccruedLiability(basicTJ), TJ.Type != "New Hire", TJ.Type != "New Hire", false);
                // A null result means nothing is due. The row stays "Active", gets 1900-01-01 as
                // its period and due dates and "Not Due" as its name, and is marked clean.
                if (fwc == null) {
                    fti.TrackingStatus = "Active";
                    fti.NextDueReportingPeriodStart = fti.NextDueReportingPeriodEnd = fti.NextDueDateUTC = new DateTime(1900, 1, 1);
                    fti.NextDueReportingPeriodName = "Not Due";//hack!...
                    fti.IsDirty = false;
                }
                else {
                    // Dates before 1900-01-01 or a null name from the worker throw before any
                    // field of the row is written, leaving the row's earlier values in place.
                    if (fwc.ReportingPeriodStart < new DateTime(1900, 1, 1))
                        throw new Exception("A filing calculation worker was suposed to get me information about the " + TJ + " report, but it couldn't figure out the next reporting period start date.");
                    if (fwc.ReportingPeriodEnd < new DateTime(1900, 1, 1))
                        throw new Exception("A filing calculation worker was suposed to get me information about the " + TJ + " report, but it couldn't figure out the next reporting period end date.");
                    if (fwc.ReportingPeriodName == null)
                        throw new Exception("A filing calculation worker was suposed to get me information about the " + TJ + " report, but it couldn't figure out the next reporting period name.");

                    // All due fields are written together and IsDirty is cleared last.
                    // NextDueRecordedDateUTC stamps the time of the recalc in UTC.
                    fti.NextDueDateUTC = fwc.FilingDueDateUTC;
                    fti.NextDueRecordedDateUTC = DateTime.UtcNow;
                    fti.NextDueReportingPeriodStart = fwc.ReportingPeriodStart;
                    fti.NextDueReportingPeriodEnd = fwc.ReportingPeriodEnd;
                    fti.NextDueReportingPeriodName = fwc.ReportingPeriodName;
                    fti.CalculatedFilingFrequency = fwc.FilingFrequency;
                    fti.IsDirty = false;
                }
            }
        }

        /// <summary>
        /// Recalculates the active payment rows that are dirty, or all active rows when
        /// forceRefreshAll is set. Unlike in the filing pass, the pair filter applies even when
        /// forcing. A row's frequency "Annually" is rewritten on the row itself as "Annual" before
        /// the calculation.
        /// </summary>
        public static void RecalcPaymentDeadlines(PayrollViewer.IPayrollViewer payrollViewer, IDeadlineTrackerInfo deadlines, TimeZoneInfo desiredTimeZone, TypeJur onlyRefreshThisTJ = null, bool forceRefreshAll = false, bool adjustForGSDueDate = true) {
            List<PaymentTrackingInfo> ptisActiveAndDirty = deadlines.PaymentTrackingInfos.Where(d => d.TrackingStatus == "Active").ToList();
            if (!forceRefreshAll)
                ptisActiveAndDirty = ptisActiveAndDirty.Where(w => w.IsDirty).ToList();
            if(onlyRefreshThisTJ != null)//Note! an "only refresh this tj" request will only scan force refresh PTIs for that type!
            {
                string typeToFilter = onlyRefreshThisTJ == null ? null : onlyRefreshThisTJ.Type;
                string jurToFilter = onlyRefreshThisTJ == null ? null : onlyRefreshThisTJ.Jurisdiction;
                // Type and jurisdiction must both match exactly, so only the rows of one pair
                // remain.
                ptisActiveAndDirty = ptisActiveAndDirty.Where(w => w.Type == typeToFilter && w.Jurisdiction == jurToFilter).ToList();
            }
            foreach (PaymentTrackingInfo pti in ptisActiveAndDirty) {
                if (pti.CurrentPaymentFrequency == "Annually")//hack, won't be needed over time
                    pti.CurrentPaymentFrequency = "Annual";
                // A failure stops the pass, as in RecalcFilingDeadlines, so the caller does not
                // save or show the row's old due data as if it had been recalculated.
                CalculateIndividualPaymentSchedule(payrollViewer, pti, desiredTimeZone);
            }
        }

        /// <summary>
        /// Runs the same pass with adjustForGSDueDate placed fourth; it only reorders the arguments
        /// for the overload above.
        /// </summary>
        public static void RecalcPaymentDeadlines(PayrollViewer.IPayrollViewer payrollViewer, IDeadlineTrackerInfo deadlines, TimeZoneInfo desiredTimeZone, bool adjustForGSDueDate, TypeJur onlyRefreshThisTJ = null, bool forceRefreshAll = false) {
            RecalcPaymentDeadlines(payrollViewer, deadlines, desiredTimeZone, onlyRefreshThisTJ, forceRefreshAll, adjustForGSDueDate);
        }

        /// <summary>
        /// Looks at rows of any tracking status. It returns null when no row exists, and
        /// SingleOrDefault throws when several rows share the pair.
        /// </summary>
        public static string GetCurrentPaymentFrequencyForTypeJur(TypeJur tj, IDeadlineTrackerInfo deadlines) {
            var pti = deadlines.PaymentTrackingInfos.Where(w => w.Jurisdiction == tj.Jurisdiction && w.Type == tj.Type).SingleOrDefault();
            if (pti == null)
                return null;
            return pti.CurrentPaymentFrequency;
        }

        /// <summary>
        /// Builds the schedule from the liability transactions after the paid-through date. With no
        /// transactions, no worker is asked, the result is null, and the row gets amount 0 and a
        /// due date of DateTime.MaxValue. Unless noUpdates is set, the row is rewritten and marked
        /// clean. Any failure is rethrown with the pair's name, keeping the original as the inner
        /// exception.
        /// </summary>
        public static PaymentSchedule CalculateIndividualPaymentSchedule(PayrollViewer.IPayrollViewer payrollViewer, PaymentTrackingInfo pti, TimeZoneInfo desiredTimeZone, bool noUpdates = false) {
            TypeJur tj = new TypeJur(pti.Type, pti.Jurisdiction);
            try {
                // Starts the day after the paid-through date, so paid through 31 March means
                // transactions from 1 April. When that date is unset or a minimum value, it starts
                // from 1 January of last year.
                DateTime currentPaymentsFrom = (pti.LiabilityPaidThrough.HasValue && pti.LiabilityPaidThrough != DateTime.MinValue && pti.LiabilityPaidThrough != SqlUtils.DateMinValue) ? pti.LiabilityPaidThrough.Value.AddDays(1) : new DateTime(DateTime.Now.Year - 1, 1, 1);
                List<PaymentLiabilityTransaction> plts = GetPaymentLiabilityTransactions(payrollViewer, tj, currentPaymentsFrom, DateTime.Parse("12-12-2099"));
                PaymentSchedule pmnts = null;
                decimal nextDueAmt = 0;
                DateTime nextDueDateUTC = DateTime.MaxValue;
                DateTime nextDueStartDate = DateTime.MaxValue;
                DateTime nextDueEndDate = DateTime.MaxValue;
                if(plts.Count > 0)
                {
                    PaymentWorker pw = PaymentWorker.GetPaymentWorker(tj, payrollViewer);
                    if (pw == null) {
                        throw new Exception("I could not calculate any payment schedules for " + tj.ToString() + " because i couldn't find a payment worker that supported it...");
                    }
                    pmnts = pw.CreatePaymentSchedule(plts, pti.CurrentPaymentFrequency, tj, desiredTimeZone);
                    // Only the first due payment of the schedule is kept on the row; the full
                    // schedule goes back to the caller.
                    nextDueAmt = pmnts.FirstDuePayment.AmountDue;
                    nextDueDateUTC = pmnts.FirstDuePayment.DueDateUTC;
                }
                if (!noUpdates) {
                    pti.NextDueAmount = nextDueAmt;
                    pti.NextDueDateUTC = nextDueDateUTC;
                    pti.IsDirty = false;
                    pti.NextDueRecordedDateUTC = DateTime.UtcNow;
                }
                return pmnts;
            }
            catch (Exception ex) {
                throw new Exception("Error while attempting to calculate a payment schedule for " + tj.ToStringWithJurisdictionName() + "... i can't tell when anything will be due!!", ex);
            }
        }

        /// <summary>
        /// Turns the viewer's per-date liabilities into transactions that carry a running total, in
        /// the viewer's order: amounts 100, 250 and 50 give totals 100, 350 and 400. A null or
        /// minimum start falls back to the company's first accrual date for the pair, and a null
        /// end falls back to 2099-12-12. The total starts at zero for the chosen start, so it is
        /// cumulative only within this window.
        /// </summary>
        public static List<PaymentLiabilityTransaction> GetPaymentLiabilityTransactions(PayrollViewer.IPayrollViewer payrollViewer, TypeJur tj, DateTime? startTimeInclusive = null, DateTime? endTimeInclusive = null) {

            if (startTimeInclusive == null || startTimeInclusive == DateTime.MinValue || startTimeInclusive == SqlUtils.DateMinValue)
                startTimeInclusive = payrollViewer.GetFirstDateCompanyAccruedLiability(tj);
            if (endTimeInclusive == null)
                endTimeInclusive = new DateTime(2099, 12, 12);
            List<PaymentLiabilityTransaction> retval = new List<PaymentLiabilityTransaction>();
            List<BasicLiability> liablityTransactionsGroupedByPaymentDate = payrollViewer.GetPaymentLiabilitiesGroupedByDate(tj, startTimeInclusive.Value, endTimeInclusive.Value);
            PaymentLiabilityTransaction plt = null;
            decimal runningTotaLiabilityAccruedForThisTJ = 0;
            foreach (BasicLiability bl in liablityTransactionsGroupedByPaymentDate) {
                runningTotaLiabilityAccruedForThisTJ += bl.LiabilityAmount;
                plt = new PaymentLiabilityTransaction(tj, bl.CheckDate, bl.LiabilityAmount, runningTotaLiabilityAccruedForThisTJ, bl.SubjectWages, false);
                retval.Add(plt);
            }
            return retval;
        }

        /// <summary>
        /// Refreshes and collects payment and filing deadlines, drops payments with a zero amount,
        /// keeps those due before now plus daysAheadOfTodayToLook + 1 days, and sorts them by due
        /// date. With 7 days the cut-off is eight days from now. There is no lower bound, so
        /// past-due items stay in.
        /// </summary>
        public static List<IEFPDeadline> GetUpcomingEFPDeadlines(int daysAheadOfTodayToLook, bool forceRefresh, PayrollViewer.IPayrollViewer payrollviewer, IDeadlineTrackerInfo deadlineTrackerInfo, TimeZoneInfo desiredTimeZone) {
            var allPaymentDeadlines = GetUpcomingPaymentDeadlinesPerTrackedPayment(forceRefresh, payrollviewer, deadlineTrackerInfo, desiredTimeZone);
            var allFilingDeadlines = GetUpcomingFilingDeadlinesPerTrackedFiling(forceRefresh, payrollviewer, deadlineTrackerInfo, desiredTimeZone, true);

            List<IEFPDeadline> allDeadlinesmerged = new List<IEFPDeadline>();
            // A payment row with no transactions gets amount 0 and a due date of
            // DateTime.MaxValue, so this filter removes it.
            allDeadlinesmerged.AddRange(allPaymentDeadlines.Where(pd => pd.AmountDue != 0).Select(pd => (IEFPDeadline)pd));
            allDeadlinesmerged.AddRange(allFilingDeadlines.Select(fd => (IEFPDeadline)fd));
            return allDeadlinesmerged.Where(up => up.DueDateUTC < DateTime.Now.AddDays(daysAheadOfTodayToLook + 1)).OrderBy(up => up.DueDateUTC).ToList();
        }

        /// <summary>
        /// forceRefresh marks every payment row dirty, whatever its status, so the default recalc
        /// below then redoes every active row. Each active row with a recorded due time becomes one
        /// deadline wrapping a single withheld-tax transaction that carries the next due amount.
        /// </summary>
        public static List<EPaymentDeadline> GetUpcomingPaymentDeadlinesPerTrackedPayment(bool forceRefresh, PayrollViewer.IPayrollViewer payrollViewer, IDeadlineTrackerInfo deadlineTrackerInfo, TimeZoneInfo desiredTimeZone) {
            if (forceRefresh)
                deadlineTrackerInfo.PaymentTrackingInfos.ForEach(pti => pti.IsDirty = true);
            RecalcPaymentDeadlines(payrollViewer, deadlineTrackerInfo, desiredTimeZone);
            List<EPaymentDeadline> allPaymentDeadlines = new List<EPaymentDeadline>();
            foreach (PaymentTrackingInfo pti in deadlineTrackerInfo.PaymentTrackingInfos.Where(ti => ti.TrackingStatus == "Active")) {
                TypeJur tj = new TypeJur(pti.Type, pti.Jurisdiction);
                // A null recorded time means the row has never been calculated, so its amount and
                // due date cannot be read.
                if (pti.NextDueRecordedDateUTC == null)
                    continue;
                EPaymentDeadline t = new EPaymentDeadline(desiredTimeZone);
                t.PayrollSource = payrollViewer.PayrollViewerID;
                TaxWithheldTransaction twt = new TaxWithheldTransaction(tj, pti.NextDueAmount.Value, DateTime.MinValue, pti.NextDueAmount.Value, 0, false);
                twt.Frequency = pti.CurrentPaymentFrequency;
                t.underlyingTransactions.Add(twt);
                t.DueDateUTC = pti.NextDueDateUTC.Value;
                allPaymentDeadlines.Add(t);
            }
            return allPaymentDeadlines;
        }

        /// <summary>
        /// Recalculates filings, then builds one deadline per active filing row from its stored
        /// period, due date and frequency, adding the pair's current payment frequency.
        /// forceRefresh both marks every row dirty and is passed on as forceRefreshAll.
        /// </summary>
        private static List<EFilingDeadline> GetUpcomingFilingDeadlinesPerTrackedFiling(bool forceRefresh, PayrollViewer.IPayrollViewer payrollViewer, IDeadlineTrackerInfo deadlinTrackerInfo, TimeZoneInfo desiredTimeZone, bool tryAgain) {
            
            List<EFilingDeadline> retval = new List<EFilingDeadline>();
            if (forceRefresh)
                deadlinTrackerInfo.FilingTrackingInfos.ForEach(fti => fti.IsDirty = true);
            RecalcFilingDeadlines(payrollViewer, deadlinTrackerInfo, forceRefresh);

            List<FilingTrackingInfo> ftis = deadlinTrackerInfo.FilingTrackingInfos.Where(w => w.TrackingStatus == "Active").ToList();
            foreach (FilingTrackingInfo fti in ftis) {
                FilingWorkerCalculations fwc = null;
                try {
                    // Reading .Value throws when a recalculated row still has a null period or due
                    // date. The first failure waits 1.5 seconds and returns the result of the whole
                    // pass run again with retries off, so a second failure throws with a snapshot
                    // of the row.
                    fwc = new FilingWorkerCalculations(new TypeJur(fti.Type, fti.Jurisdiction), fti.NextDueReportingPeriodName, fti.NextDueReportingPeriodStart.Value, fti.NextDueReportingPeriodEnd.Value, fti.NextDueDateUTC.Value, fti.CalculatedFilingFrequency);
                }
                catch (Exception ex) {
                    // Only the first pass retries. The list built so far in this pass is dropped
                    // and replaced by the whole retried result.
                    if (tryAgain) {
                        System.Threading.Thread.Sleep(1500);
                        return GetUpcomingFilingDeadlinesPerTrackedFiling(forceRefresh, payrollViewer, deadlinTrackerInfo, desiredTimeZone, false);
                    }
                    else
                        throw new Exception("The EFP Deadline Calculator was asked to return a collection of all deadlines for Type/Jurisdictions that have a nextduedate in the EFP_FilingTrackingInfo table, but I had some trouble.  Some of the values inside EFP_FilingTrackingInfo that I expect to be filled when there's a due-date were null.  Sounds like some bozos didn't fill in all necessary columns on their new row(s) before they tried to display them.  JSmith has seen this error come up a few times and is adding this logging, it appears to be only with the first filing through the gate.  By the time you look at the workspace, this will be all figured out.  Hopefully this table snapshot will assist you in fixing this problem: <br><br>FTI ID: " + fti.FilingTrackingID + "<br>FTI NextDue Reporting Period Name: " + (fti.NextDueReportingPeriodName ?? "NULL") + "<br>FTI Next Due Reporting Period Start: " + (fti.NextDueReportingPeriodStart.HasValue ? fti.NextDueReportingPeriodStart.Value.ToString() : "NULL!") + "<br>FTI Next Due Reporting Period End: " + (fti.NextDueReportingPeriodEnd.HasValue ? fti.NextDueReportingPeriodEnd.Value.ToString() : "NULL!") + "<br>FTI Next Due Date UTC: " + (fti.NextDueDateUTC.HasValue ? fti.NextDueDateUTC.Value.ToString() : "NULL!") + "<br>FTI Next Due Recorded Date UTC: " + (fti.NextDueRecordedDateUTC.HasValue ? fti.NextDueRecordedDateUTC.Value.ToString() : "NULL!") + "<br>FTI Calculated Filing Frequency: " + (fti.CalculatedFilingFrequency ?? "NULL!"), ex);
                }
                // The frequency is looked up again from the payment rows, not taken from the
                // filing row.
                string currPaymentFrequency = GetCurrentPaymentFrequencyForTypeJur(new TypeJur(fti.Type, fti.Jurisdiction), deadlinTrackerInfo);
                EFilingDeadline efd = new EFilingDeadline(fwc, currPaymentFrequency, desiredTimeZone);
                efd.PayrollSource = payrollViewer.PayrollViewerID;
                retval.Add(efd);
            }
            return retval;
        }
        /// <summary>
        /// Returns the pair's payment row. When asked, it creates an "Uninitialized", clean,
        /// "Unverified" row and adds it to the tracker, without saving it here. "Annual
        /// Withholding" never gets a created row, so it returns null even with createIfNeeded.
        /// SingleOrDefault throws when the pair has more than one row.
        /// </summary>
        public static PaymentTrackingInfo GetPaymentTrackingInfo(TypeJur tj, IDeadlineTrackerInfo deadlines, bool createIfNeeded)
        {
            var retval = deadlines.PaymentTrackingInfos.Where(w => w.Jurisdiction == tj.Jurisdiction && w.Type == tj.Type).SingleOrDefault();
            if (retval == null) {
                if (createIfNeeded)
                {
                    if (tj.Type == "Annual Withholding")
                    {
                        return null;
                    }
                    retval = new PaymentTrackingInfo();
                    retval.Jurisdiction = tj.Jurisdiction;
                    retval.Type = tj.Type;
                    retval.TrackingStatus = "Uninitialized";
                    retval.IsDirty = false;
                    retval.LoginVerificationStatus = "Unverified";
                    deadlines.PaymentTrackingInfos.Add(retval);
                }
            }
            return retval;
        }

        /// <summary>
        /// Finds the filing rows for each active, non-ADP-only Atlas filing type in the
        /// jurisdiction that matches the base type. A type matches exactly, or, when TJ's type
        /// contains "ithholding", by containing basicType as text. Matching pairs are ordered by
        /// AtlasEFilingID and de-duplicated. Missing rows are created as "Uninitialized" with no
        /// due date when createIfNeeded is set and are otherwise left out, so the result can be
        /// shorter than the list of matching pairs.
        /// </summary>
        public static List<FilingTrackingInfo> GetFilingTrackingInfos(string basicType, string jurisdiction, TypeJur TJ, IDeadlineTrackerInfo deadlines, bool createIfNeeded)
        {
            var retval = new List<FilingTrackingInfo>();

            var efilableTypeJurs = AtlasUtils.AtlasEFilingInformations.Where
                (row => row.Active && !row.ADPOnly &&  row.Jurisdiction == jurisdiction 
                       && (basicType == row.Type || TJ.Type.Contains("ithholding") && row.Type.Contains(basicType) )).OrderBy(row=>row.AtlasEFilingID).
                Select(row => new TypeJur(row.Type, row.Jurisdiction)).Distinct().ToList();

            foreach (TypeJur efilableTypeJur in efilableTypeJurs)
            {
                // SingleOrDefault throws when two filing rows share the pair.
                FilingTrackingInfo fti = deadlines.FilingTrackingInfos.Where(tirow => tirow.Jurisdiction == efilableTypeJur.Jurisdiction && tirow.Type == efilableTypeJur.Type).SingleOrDefault();
                if (fti == null)
                {
                    if(createIfNeeded)
                    { 
                        fti = new FilingTrackingInfo();
                        fti.Jurisdiction = efilableTypeJur.Jurisdiction;
                        fti.Type = efilableTypeJur.Type;
                        fti.TrackingStatus = "Uninitialized";
                        fti.NextDueDateUTC = null;
                        fti.LoginVerificationStatus = "Unverified";
                        // Added to the tracker's collection only; saving is left to the caller.
                        deadlines.FilingTrackingInfos.Add(fti);
                    }
                }
                if (fti != null)
                    retval.Add(fti);
            }
            return retval;
        }
    }
}
