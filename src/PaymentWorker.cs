using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.SqlClient;
using Syvetix.GSUtils;
using Syvetix.EFP.DeadlineCalculator.PayrollViewer;
using Syvetix.EFP.DeadlineCalculator;
using System.Data.Linq;
using System.Reflection;

namespace Syvetix.EFP.DeadlineCalculator
{
    /// <summary>
    /// PaymentWorker is an abstract class.  It is filled in by Child Workers who extend it.
    /// 
    /// These workers fill out deadlines for calculations.
    /// </summary>
    public abstract class PaymentWorker : DateGetter
    {
        /// <summary>
        /// Built lazily on the first call to GetPaymentWorkerBase and shared by every caller; each
        /// subclass has exactly one instance in this list.
        /// </summary>
        private static List<PaymentWorker> allPaymentWorkers = null;

        /// <summary>
        /// Set by GetPaymentWorkerBase on the instance it hands out, for the type/jur requested.
        /// </summary>
        protected EPayment paymentInformation;
        protected Dictionary<string, EPaymentFrequency> epay_PaymentFrequencies;
        /// <summary>
        /// Each GetPaymentWorkerBase call hands out a new instance, so every caller keeps its own
        /// viewer.
        /// </summary>
        protected IPayrollViewer payrollViewer;

        /// <summary>
        /// Used by GetPaymentWorkerBase to pick a worker; the first worker in reflection order that
        /// returns true wins, so two workers claiming the same type/jur cannot both be reached.
        /// </summary>
        public abstract bool SupportsTJ(TypeJur tj);
        //Abstract Methods
        public abstract void DetermineFrequencyForLiability(TaxWithheldTransaction liability);
        /// <summary>
        /// The return value is passed through
        /// CalculateActualDueDateWithHolidayAndWeekendAdjustments and read as "isUnlocked" by
        /// CreatePaymentSchedule; only liabilities returning true can set the earliest due date.
        /// </summary>
        protected abstract bool CalculateActualDueDate(TaxWithheldTransaction liability); 

        public override string ToString()
        {
            return this.GetType().ToString();
        }

        /// <summary>
        /// Calls the appropriate payment worker and returns the possible frequencies the user can choose from for the specified type/jur
        /// </summary>
        /// <param name="tj"></param>
        /// <returns></returns>
        public List<string> GetPossibleFrequencies(TypeJur tj)
        {
            var possibleFrequencies =
                from
                    s
                in
                    AtlasUtils.EPay_PaymentFrequencies[tj]
                select
                    s.Frequency;
            return possibleFrequencies.ToList<string>();
        }

        /// <summary>
        /// Deprecated; always throws.
        /// </summary>
        /// <param name="tj"></param>
        /// <param name="payrollSourceID"></param>
        /// <param name="tenantMappingID"></param>
        public static PaymentWorker GetPaymentWorker(TypeJur tj, PayrollSources payrollSourceID, int tenantMappingID)
        {
            // Kept with the old signature so callers still compile, but any call fails at run
            // time.
            throw new Exception("This method is deprecated");
        }

        private static PaymentWorker GetPaymentWorkerBase(TypeJur TJ, IPayrollViewer payrollViewer)
        {
            // The lock covers only the lazy load; the loop below reads the list outside it,
            // relying on the list never being replaced after it is first filled.
            lock (typeof(PaymentWorker))
            {
                if (PaymentWorker.allPaymentWorkers == null)
                {
                    // ReflectLoadPaymentWorkers assigns the field to an empty list before filling
                    // it, so it runs under this lock to keep other threads from seeing a
                    // half-built list.
                    PaymentWorker.ReflectLoadPaymentWorkers();
                }
            }

            foreach (PaymentWorker worker in PaymentWorker.allPaymentWorkers)
            {
                if (worker.SupportsTJ(TJ))
                {
                    // The listed instance only picks the type; the caller gets a new instance of
                    // it, so another caller's viewer and settings cannot overwrite its own.
                    PaymentWorker callersWorker = (PaymentWorker)Activator.CreateInstance(worker.GetType());
                    callersWorker.payrollViewer = payrollViewer;
                    callersWorker.paymentInformation = Main.GetAtlasPaymentInformationFor(TJ);
                    callersWorker.epay_PaymentFrequencies = Main.GetPaymentFrequency(TJ);
                    return callersWorker;
                }
            }
            // No registered worker supports this type/jur; callers get null rather than an
            // exception.
            return null;
        }

        public static PaymentWorker GetPaymentWorker(TypeJur tj, IPayrollViewer payrollViewer)
        {
            return GetPaymentWorkerBase(tj, payrollViewer);
        }


        /// <summary>
        /// Order matters: the child sets the raw due date, then holiday/weekend rolling, then
        /// conversion to UTC at 11AM Eastern, then the optional pull-back for the payment cutoff.
        /// Moving the UTC conversion after the pull-back would change which day
        /// DTGetPreviousBankingDay starts from.
        /// </summary>
        public bool CalculateActualDueDateWithHolidayAndWeekendAdjustments(TaxWithheldTransaction liability, bool alsoAdjustToGetDueToSyvetix)
        {
            //Calculate the TaxWithheldTransaction via the child worker (basically, just runs this.CalculateActualDueDate for all TypeJurs)
            bool returnValue = this.CalculateActualDueDate(liability);

            //Check to see if the holiday or weekend due date adjustments are turned on.
            EPaymentFrequency epay = Main.GetEPaymentFrequencyInformationFor(liability.TJ, liability.Frequency);

            // Flags only choose which explanation sentences get appended after the loop; they do
            // not affect the date itself.
            bool adjustedDueDateForHoliday = false;
            bool adjustedDueDateForWeekend = false;
            bool adjustedDueDateForWeekendMoveBack = false;

            //If the paymentdate is a holiday AND we have holiday adjustments turned on
            while (true)
            {
                //Holidays
                if (Main.GetHolidaysFor(liability.TJ).Contains(liability.DueDate) && epay.DueHolidayAdjustment == "Next")
                {
                    adjustedDueDateForHoliday = true;
                    liability.DueDate = liability.DueDate.AddDays(1);
                }
                //Saturday+Next
                else if (liability.DueDate.DayOfWeek == DayOfWeek.Saturday && epay.DueSaturdayAdjustment == "Next")
                {
                    adjustedDueDateForWeekend = true;
                    liability.DueDate = liability.DueDate.AddDays(1);
                }
                //Sunday+Next
                else if (liability.DueDate.DayOfWeek == DayOfWeek.Sunday && epay.DueSundayAdjustment == "Next")
                {
                    // The Sunday flag produces the same explanation text as the Saturday one; it
                    // is kept separate only so both paths append one weekend sentence, never two.
                    adjustedDueDateForWeekendMoveBack = true;
                    liability.DueDate = liability.DueDate.AddDays(1);
                }
                else
                {
                    break;
                }
            }

            if (adjustedDueDateForHoliday == true)
            {
                liability.ExplanationDueDate += @"  This due date has been adjusted because of a holiday.";
            }

            if (adjustedDueDateForWeekend == true)
            {
                liability.ExplanationDueDate += @"  This due date has been adjusted because of a weekend.";
            }
            else if (adjustedDueDateForWeekendMoveBack == true)
            {
                liability.ExplanationDueDate += @"  This due date has been adjusted because of a weekend.";
            }

            //At this point, we now have a valid "DueDate"
            DateTime tempDueDate = liability.DueDate.Date.AddHours(11);
            // "Eastern Standard Time" is the Windows zone id covering both EST and EDT, so the
            // offset follows daylight saving automatically; an unknown id would throw.
            liability.DueDate = TimeZoneInfo.ConvertTimeToUtc(tempDueDate, TimeZoneInfo.FindSystemTimeZoneById("Eastern Standard Time"));

            if (alsoAdjustToGetDueToSyvetix == true)
            {
                //Due to the deadline of 11AM, we must bring the effective due date back one system-day.
                liability.DueDate = DTGetPreviousBankingDay(liability.DueDate, liability.TJ);

                // These two type/jurs need one further banking day of lead time, so their
                // effective deadline is two banking days before the agency date.
                List<TypeJur> tjToMoveDownTwoDays = new List<TypeJur>();
                tjToMoveDownTwoDays.Add(new TypeJur("Unemployment", "US-OR"));
                tjToMoveDownTwoDays.Add(new TypeJur("Unemployment", "US-TX"));

                // Contains relies on TypeJur equality; matching by value instead of by reference
                // depends on how TypeJur defines Equals.
                if (tjToMoveDownTwoDays.Contains(liability.TJ))
                {
                    liability.DueDate = DTGetPreviousBankingDay(liability.DueDate, liability.TJ);
                }

                //Now append the explanation so the user will know the rule we're playing under.


                liability.ExplanationDueDate += "  You must submit payment to Syvetix by 11AM EST the day before the payment is due to the government agency.";
            }

            // Rebuilds the end date from its own components, dropping any sub-second part and
            // resetting Kind to Unspecified.
            liability.ReportingPeriodEndDate = new DateTime(
                liability.ReportingPeriodEndDate.Year,
                liability.ReportingPeriodEndDate.Month,
                liability.ReportingPeriodEndDate.Day,
                liability.ReportingPeriodEndDate.Hour,
                liability.ReportingPeriodEndDate.Minute,
                liability.ReportingPeriodEndDate.Second);

            return returnValue;
        }

        /// <summary>
        /// This takes all of the transaction in the taxLiabilityTransactions list and returns a PaymentSchedule.
        /// </summary>
        /// <param name="taxLiabilityTransactions">The transactions to create a schedule for</param>
        /// <param name="paymentFrequencyOverride">Overrides the payment frequency decision logic and just fills the dates 
        /// with the specified payment frequency.</param>
        /// <param name="desiredTimeZone">The timezone with which to convert the results to.  XTmpAgency.ReportingTZ works well for this.</param>
        /// <returns>A completed payment schedule</returns>
        /// <exception cref="Exception">Throws exception when an invalid paymentFrequency is specified.</exception>
        public PaymentSchedule CreatePaymentSchedule(List<PaymentLiabilityTransaction> taxLiabilityTransactions, string paymentFrequencyOverride, TypeJur tj, TimeZoneInfo desiredTimeZone)
        {
            // Wraps each raw liability in a TaxWithheldTransaction for the given tj, then
            // delegates to the main overload.
            List<TaxWithheldTransaction> myTransactions = new List<TaxWithheldTransaction>();
            foreach (PaymentLiabilityTransaction liabilityTransaction in taxLiabilityTransactions)
            {
                TaxWithheldTransaction newTransaction = new TaxWithheldTransaction(tj, liabilityTransaction.Amount, liabilityTransaction.CheckDate, liabilityTransaction.Balance, liabilityTransaction.TaxBase, liabilityTransaction.SpecialLiabilityIndicator);
                myTransactions.Add(newTransaction);
            }
            return CreatePaymentSchedule(myTransactions, paymentFrequencyOverride, desiredTimeZone);
        }

        /// <summary>
        /// This takes all of the transaction in the taxLiabilityTransactions list and returns a PaymentSchedule.
        /// </summary>
        /// <param name="taxLiabilityTransactions">The transactions to create a schedule for</param>
        /// <param name="paymentFrequencyOverride">Overrides the payment frequency decision logic and just fills the dates 
        /// with the specified payment frequency.</param>
        /// <param name="desiredTimeZone">The timezone with which to convert the results to.  XTmpAgency.ReportingTZ works well for this.</param>
        /// <returns>A completed payment schedule</returns>
        /// <exception cref="Exception">Throws exception when an invalid paymentFrequency is specified.</exception>
        public PaymentSchedule CreatePaymentSchedule(List<TaxWithheldTransaction> taxLiabilityTransactions, string paymentFrequencyOverride, TimeZoneInfo desiredTimeZone)
        {
            // MaxValue is a sentinel for "no unlocked liability seen yet". If none is unlocked,
            // the roll-forward pass below never fires because no TransactionDate is less than
            // MaxValue with DueDate greater than MaxValue.
            DateTime earliestDueDate = DateTime.MaxValue;
            DateTime earliestTransactionDate = DateTime.MaxValue;
            // Starts at MaxValue, not MinValue; it is always reset together with earliestDueDate
            // before the "later than" test can matter.
            DateTime latestTransactionDate = DateTime.MaxValue;
            string appropriateSiteName = "SyvetixOnline.com";
            bool alsoAdjustToGetDueToSyvetix = true;

            // For this payroll source, payment goes straight to the agency, so no cutoff pull-back
            // is applied and the user-facing site name differs.
            if (payrollViewer.PayrollViewerID == PayrollSources.GSCDataSource)
            {
                appropriateSiteName = "the Syvetix Center";
                alsoAdjustToGetDueToSyvetix = false;
            }

            foreach (TaxWithheldTransaction taxLiabilityTransaction in taxLiabilityTransactions)
            {
                
                TaxWithheldTransaction alternativeCalculation = null;
                // "Unsure", empty and null all mean no frequency was chosen, so the worker derives
                // one itself.
                if (paymentFrequencyOverride == "Unsure" || paymentFrequencyOverride == String.Empty || paymentFrequencyOverride == null)
                {

                    this.DetermineFrequencyForLiability(taxLiabilityTransaction);
                    // Throws if the derived frequency is null or not in the allowed list for this
                    // type/jur, stopping the whole schedule.
                    this.VerifyFrequencyIsValid(taxLiabilityTransaction.Frequency, taxLiabilityTransaction.TJ);
                    taxLiabilityTransaction.ExplanationFrequency = String.Format(
                        "You did not choose a payment frequency when you set up {0} to track this tax liability.  We have estimated your frequency based on your liabilites as follows:<br>{1}",
                        appropriateSiteName,
                        taxLiabilityTransaction.ExplanationFrequency);
                    bool isUnlocked = this.CalculateActualDueDateWithHolidayAndWeekendAdjustments(taxLiabilityTransaction, alsoAdjustToGetDueToSyvetix);
                    
                    // Tracks the earliest due date among unlocked liabilities, plus the earliest
                    // and latest transaction dates sharing it. A new earliest due date resets both
                    // transaction bounds to its own date.
                    if (isUnlocked == true)
                    {
                        if (taxLiabilityTransaction.DueDate < earliestDueDate)
                        {
                            earliestDueDate = taxLiabilityTransaction.DueDate;
                            earliestTransactionDate = taxLiabilityTransaction.TransactionDate;
                            latestTransactionDate = taxLiabilityTransaction.TransactionDate;
                        }

                        // Ties on the earliest due date widen the transaction-date window in
                        // either direction.
                        if(taxLiabilityTransaction.TransactionDate < earliestTransactionDate && taxLiabilityTransaction.DueDate == earliestDueDate)
                        {
                            earliestTransactionDate = taxLiabilityTransaction.TransactionDate;
                        }

                        if(taxLiabilityTransaction.TransactionDate > latestTransactionDate && taxLiabilityTransaction.DueDate == earliestDueDate)
                        {
                            latestTransactionDate = taxLiabilityTransaction.TransactionDate;
                        }
                    }

                    


                }
                else
                {
                    // An explicit frequency must be one listed for this type/jur; otherwise the
                    // whole call throws.
                    if (this.GetPossibleFrequencies(taxLiabilityTransaction.TJ).Contains(paymentFrequencyOverride) == false)
                    {
                        throw new Exception("The specified payment frequency for " + taxLiabilityTransaction.TJ.ToString() + " was not valid for this worker (" + paymentFrequencyOverride + ").");
                    }
                    else
                    {
                        taxLiabilityTransaction.Frequency = paymentFrequencyOverride;
                        taxLiabilityTransaction.ExplanationFrequency = String.Format(
                            "You chose a payment frequency of '{0}' when you set up {1} to track this tax liability.", 
                            paymentFrequencyOverride,
                            appropriateSiteName);
                        bool isUnlocked = this.CalculateActualDueDateWithHolidayAndWeekendAdjustments(taxLiabilityTransaction, alsoAdjustToGetDueToSyvetix);

                        //Calculate this Transaction's dates
                        if (isUnlocked == true)
                        {

                            if (taxLiabilityTransaction.DueDate < earliestDueDate)
                            {
                                earliestDueDate = taxLiabilityTransaction.DueDate;
                                earliestTransactionDate = taxLiabilityTransaction.TransactionDate;
                                latestTransactionDate = taxLiabilityTransaction.TransactionDate;
                            }

                            if (taxLiabilityTransaction.TransactionDate < earliestTransactionDate && taxLiabilityTransaction.DueDate == earliestDueDate)
                            {
                                earliestTransactionDate = taxLiabilityTransaction.TransactionDate;
                            }

                            if (taxLiabilityTransaction.TransactionDate > latestTransactionDate && taxLiabilityTransaction.DueDate == earliestDueDate)
                            {
                                latestTransactionDate = taxLiabilityTransaction.TransactionDate;
                            }
                        }
                        // The clone lets the worker's own frequency choice run without touching
                        // the liability the user's frequency was applied to, so the two due dates
                        // can be compared.
                        alternativeCalculation = (TaxWithheldTransaction)taxLiabilityTransaction.Clone();
                        this.DetermineFrequencyForLiability(alternativeCalculation);
                        // This validates the user's frequency on the original liability, not the
                        // frequency just derived on the clone.
                        this.VerifyFrequencyIsValid(taxLiabilityTransaction.Frequency, taxLiabilityTransaction.TJ);
                        // Its isUnlocked result is ignored; the clone only feeds the comparison
                        // and the warning text.
                        this.CalculateActualDueDateWithHolidayAndWeekendAdjustments(alternativeCalculation, alsoAdjustToGetDueToSyvetix);

                       //Only show the warning if the alternative calculation would actually
                       //yield a differen results.  The trick here is to ignore the reportingdateranges and
                       //just check the due date... if the frequencies match then they'll be the same
                       //anyway.
                        if (alternativeCalculation.DueDate < taxLiabilityTransaction.DueDate)
                        {
                            //If the alternative calculation returns a more aggressive schedule then
                            //we'll show an ominous warning.

                            taxLiabilityTransaction.Warning = String.Format(
                                "Although you specified that your payment frequency was '{0}' when you set up {4} to track this tax liability, you perhaps should be paying on a '{1}' basis.  If so, this would mean that your payment would be due on {2}.  Here's our reasoning for this:  {3}",
                                taxLiabilityTransaction.Frequency,
                                alternativeCalculation.Frequency,
                                alternativeCalculation.DueDate.ToShortDateString(),
                                alternativeCalculation.ExplanationFrequency,
                                appropriateSiteName);
                        }
                    }
                }
            }

            // Any liability accrued before the latest transaction tied to the earliest due date,
            // yet due later than it, is pulled in to that earliest date. For example, with
            // earliest due 10 Jan covering a 6 Jan check, a 3 Jan check due 15 Jan moves to 10
            // Jan.
            foreach (TaxWithheldTransaction taxLiabilityTransaction in taxLiabilityTransactions)
            {
                //This trick only works cross-week-endings.  If something was accrued later in the week than
                //the soon-required payment, we just let it accrue normally, deferring the earlier
                //due-date to some later point in time.
                if (taxLiabilityTransaction.TransactionDate < latestTransactionDate && taxLiabilityTransaction.DueDate > earliestDueDate)
                {

                    // Both explanations are rewritten to wrap the original text, so the
                    // explanation and due date must be updated before DueDate is overwritten
                    // below.
                    taxLiabilityTransaction.ExplanationFrequency = "This payment's frequency was not used in determining its due date.  It was rolled into a later liability that had an earlier due date.  The original payment frequency for this transaction is below: <br><i>" + taxLiabilityTransaction.ExplanationFrequency + "</i>";
                    // Reads DueDate before it is replaced on the next line so the old date shows
                    // in the message.
                    taxLiabilityTransaction.ExplanationDueDate = "This payment has been rolled into a later liability that had an earlier due date and required that the balance of your tax be paid on that date.  The due date has been changed from " + taxLiabilityTransaction.DueDate.ToShortDateString() + " to " + earliestDueDate.ToShortDateString() + ".  The original due-date logic is as follows:<br><i>" + taxLiabilityTransaction.ExplanationDueDate + "<i>";

                    taxLiabilityTransaction.DueDate = earliestDueDate;
                }
            }

            //Create a dictionary that maps DateTime Due Dates to the List of Transactions with that DueDate
            Dictionary<DateTime, List<TaxWithheldTransaction>> transactionDict = new Dictionary<DateTime, List<TaxWithheldTransaction>>();

            foreach (TaxWithheldTransaction taxLiabilityTransaction in taxLiabilityTransactions)
            {
                if (!transactionDict.ContainsKey(taxLiabilityTransaction.DueDate))
                {
                    transactionDict[taxLiabilityTransaction.DueDate] = new List<TaxWithheldTransaction>();
                }
                transactionDict[taxLiabilityTransaction.DueDate].Add(taxLiabilityTransaction);
            }

            //Create the payment schedule that we return at the end; fill it with EPaymentDeadline objects
            PaymentSchedule returnValue = new PaymentSchedule();

            foreach (DateTime dueDate in transactionDict.Keys)
            {
                // Each distinct due date becomes one deadline shown in desiredTimeZone, holding
                // every liability due at that instant.
                EPaymentDeadline curDeadline = new EPaymentDeadline(dueDate, desiredTimeZone);
                curDeadline.PayrollSource = payrollViewer.PayrollViewerID;
                foreach (TaxWithheldTransaction transaction in transactionDict[dueDate])
                {
                    curDeadline.underlyingTransactions.Add(transaction);
                }
                returnValue.Add(curDeadline);
            }

            // The dictionary's key order is not defined, so the list is sorted here; the ordering
            // comes from EPaymentDeadline's comparison.
            returnValue.Sort();

            return returnValue;
        }


        #region Create Reporting Periods

        //The following functions assume today is Saturday, November 5, 2011.

        /// <summary>
        /// Gets a liability from <b>TJ</b> accrued from the first day of the current month to the first day of the next month.
        /// (i.e. a liability across the current month from the first day until today)
        /// </summary>
        /// <param name="transaction">(Usually DateTime.Now)</param>
        /// <param name="TJ">The Type/Jurisdiction combination you want get the liabilities from.</param>
        /// <returns></returns>
        protected decimal GetMonthLiability(DateTime transaction, TypeJur TJ)
        {
            //FirstOfCurMonth = November 1, 2011 (as a system datetime)
            //FirstofNextMonth = December 1, 2011 (as a system datetime)

            return payrollViewer.GetPaymentLiability(TJ, DTGetFirstDayOfMonth(transaction), DTGetFirstDayOfNextMonth(transaction));
        }

        /// <summary>
        /// Gets a liability from <b>TJ</b> accrued from the first day of the current month to today.
        /// (i.e. a liability across the current month from the first day until today)
        /// </summary>
        /// <param name="transaction">(Usually DateTime.Now)</param>
        /// <param name="TJ">The Type/Jurisdiction combination you want get the liabilities from.</param>
        /// <returns></returns>
        protected decimal GetMTDLiability(DateTime transaction, TypeJur TJ)
        {
            //FirstOfCurMonth = November 1, 2011 (as a system datetime)
            //transaction.Date = November 5, 2011
            //transaction.Date.AddDays(1) = November 6, 2011

            return payrollViewer.GetPaymentLiability(TJ, DTGetFirstDayOfMonth(transaction), transaction.Date.AddDays(1));
        }

        /// <summary>
        /// Gets a liability from <b>TJ</b> accrued from the first day of the current calendar year to today.
        /// (i.e. a liability across the current calendar year up to today)
        /// </summary>
        /// <param name="transaction">(Usually DateTime.Now)</param>
        /// <param name="TJ">The Type/Jurisdiction combination you want get the liabilities from.</param>
        /// <returns></returns>
        protected decimal GetYTDLiability(DateTime transaction, TypeJur TJ)
        {
            //FirstOfCalendarYear = January 1, 2011 (as a system datetime)
            //transaction.Date = November 5, 2011
            //transaction.Date.AddDays(1) = November 6, 2011

            return payrollViewer.GetPaymentLiability(TJ, new DateTime(transaction.Year, 1, 1), transaction.Date.AddDays(1));
        }

        /// <summary>
        /// Gets a liability from <b>TJ</b> accrued for the whole last month
        /// </summary>
        /// <param name="transaction">(Usually DateTime.Now)</param>
        /// <param name="TJ">The Type/Jurisdiction combination you want get the liabilities from.</param>
        protected decimal GetLastMonthLiability(DateTime transaction, TypeJur TJ)
        {
            // Current and previous month starts bound last month. For example, 5 Nov 2011 gives 1
            // Oct to 1 Nov.
            DateTime FirstOfCurMonth = DTGetDayOfMonth(transaction, 1);
            DateTime FirstOfLastMonth = FirstOfCurMonth.AddMonths(-1);

            return payrollViewer.GetPaymentLiability(TJ, FirstOfLastMonth, FirstOfCurMonth);
        }

        /// <summary>
        /// Gets a liability from <b>TJ</b> accrued for the last calendar quarter
        /// </summary>
        /// <param name="transaction">(Usually DateTime.Now)</param>
        /// <param name="TJ">The Type/Jurisdiction combination you want get the liabilities from.</param>
        protected decimal GetLastQtrLiability(DateTime transaction, TypeJur TJ)
        {
            //Quarter:  September 1 -> November 30, 2011 (as system datetimes)
            //This quarter:  December 1 -> February 29, 2011 (as system datetimes)
            
            DateTime FirstOfThisQuarter = DTGetFirstDayOfQuarter(transaction);      //Dec 1
            // Stepping back one day from this quarter's start lands inside the previous quarter,
            // whatever the quarter boundaries are.
            DateTime FirstOfLastQuarter = DTGetFirstDayOfQuarter(FirstOfThisQuarter.AddDays(-1));       //Sept 1

            return payrollViewer.GetPaymentLiability(TJ, FirstOfLastQuarter, FirstOfThisQuarter);
        }

        /// <summary>
        /// Gets the total liability accrued in the last calendar quarterly timeframe 
        /// (i.e. last Jan 1 - Dec 31).  If you call this function in October 2011, it will
        /// return Jan. 1, 2010 - Dec. 31 2010.
        /// </summary>
        /// <param name="transaction">(Usually DateTime.Now)</param>
        /// <param name="TJ">The Type/Jurisdiction combination you want get the liabilities from.</param>
        protected decimal GetLastCalendarYearLiability(DateTime transaction, TypeJur TJ)
        {
            //Example:  They call this 6 Nov 2011
            //Last calendar year:  Jan 1, 2010 - Dec 31, 2010

            return payrollViewer.GetPaymentLiability(TJ, new DateTime(transaction.AddYears(-1).Year, 1, 1),
                new DateTime(transaction.Year, 1, 1));
        }

        /// <summary>
        /// Gets the total liability accrued in the last 12 months
        /// </summary>
        /// <param name="transaction">(Usually DateTime.Now)</param>
        /// <param name="TJ">The Type/Jurisdiction combination you want get the liabilities from.</param>
        protected decimal GetLast12MonthLiability(DateTime transaction, TypeJur TJ)
        {
            //Example:  Today is Saturday Nov 5, 2011
            //Accrue over last year:  Nov 5, 2010 - Nov 6, 2011

            return payrollViewer.GetPaymentLiability(TJ, transaction.Date.AddYears(-1),
                transaction.Date.AddDays(1));
        }

        /// <summary>
        /// Gets my specified liability for the federal 'lookback' period (currently hard coded
        /// to be two years from this past June 30)
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="TJ"></param>
        /// <returns></returns>
        protected decimal GetMyLiabilityAcrossFederalLookBackPeriod(DateTime transaction, TypeJur TJ)
        {
            DateTime start;
            DateTime end;
            // The lookback window comes from DTGetFederalLookBack; this method sums TJ over that
            // window.
            this.DTGetFederalLookBack(transaction, out start, out end);

            return payrollViewer.GetPaymentLiability(TJ, start, end);
        }

        /// <summary>
        /// Gets the federal liability for the customer for the lookback period.
        /// </summary>
        /// <param name="transaction"></param>
        /// <returns></returns>
        protected decimal GetFederalLiabilityAcrossFederalLookBackPeriod(DateTime transaction)
        {
            DateTime start;
            DateTime end;
            this.DTGetFederalLookBack(transaction, out start, out end);

            return payrollViewer.GetPaymentLiability(new TypeJur("Withholding", "US"),
                start, end);
        }

        public string GetFederalPaymentFrequency()
        {
            // The viewer's value is a name with underscores; they are turned into hyphens to match
            // frequency strings such as "Semi-Weekly".
            return payrollViewer.GetFederalUSPaymentFrequency().ToString().Replace("_", "-");
        }

        public decimal GetFederalNextDueAmount()
        {
            return payrollViewer.GetFederalUSNextDueAmount();
        }


        /// <summary>
        /// Fills the reportingPeriod and DueDate (and explanation) of the specified transaction and worker.
        /// 
        /// This uses the standard one-day rule (the $100,000 should be paid next-day rule).
        /// </summary>
        /// <param name="liabilityTransaction"></param>
        /// <returns></returns>
        public bool FillWithFedDueDate(TaxWithheldTransaction liabilityTransaction, bool ignoreOneDayRule = false)
        {
            // "Next-Day" is no longer a valid frequency; the next-day case is handled by the
            // $100,000 check below.
            if (liabilityTransaction.Frequency == "Next-Day")
            {
                throw new Exception("Nobody should be using next-day anymore; it's been turned into a rule instead of a frequency.");
            }
            else if (liabilityTransaction.Frequency == "Semi-Weekly")
            {
                // Semi-weekly splits the week into Wed–Fri and Sat–Tue; the reporting period is
                // whichever block contains the transaction day.
                if (liabilityTransaction.TransactionDate.DayOfWeek == DayOfWeek.Wednesday ||
                    liabilityTransaction.TransactionDate.DayOfWeek == DayOfWeek.Thursday ||
                    liabilityTransaction.TransactionDate.DayOfWeek == DayOfWeek.Friday)
                {
                    liabilityTransaction.ReportingPeriodStartDate = DTGetPreviousDayOfWeek(
                        liabilityTransaction.TransactionDate,
                        DayOfWeek.Wednesday, true);
                    liabilityTransaction.ReportingPeriodEndDate = DTGetNextDayOfWeek(
                        liabilityTransaction.TransactionDate,
                        DayOfWeek.Friday, true);
                }
                else
                {
                    liabilityTransaction.ReportingPeriodStartDate = DTGetPreviousDayOfWeek(
                        liabilityTransaction.TransactionDate,
                        DayOfWeek.Saturday, true);
                    liabilityTransaction.ReportingPeriodEndDate = DTGetNextDayOfWeek(
                        liabilityTransaction.TransactionDate,
                        DayOfWeek.Tuesday, true);
                }
            }
            else if (liabilityTransaction.Frequency == "Monthly")
            {
                FillWithMonthlyReportingPeriodDates(liabilityTransaction);
            }
            else if (liabilityTransaction.Frequency == "Quarterly")
            {
                FillWithQuarterlyReportingPeriodDates(liabilityTransaction);
            }

            // Due dates are set in a second pass over the same frequency values; any frequency not
            // handled here, including "Semi-Monthly", reaches the throw below.
            if (liabilityTransaction.Frequency == "Semi-Weekly")
            {
                if (liabilityTransaction.TransactionDate.DayOfWeek == DayOfWeek.Wednesday ||
                    liabilityTransaction.TransactionDate.DayOfWeek == DayOfWeek.Thursday ||
                    liabilityTransaction.TransactionDate.DayOfWeek == DayOfWeek.Friday)
                {

                    liabilityTransaction.ExplanationDueDate = "This liability comes from wages paid on a " + liabilityTransaction.TransactionDate.DayOfWeek.ToString() +
                        ".  Under the Semi-Weekly deposit schedule you must deposit taxes for wages paid on Wednesday, Thursday, and/or Friday by the following Wednesday.";
                    // Wed–Fri paydays are due the following Wednesday; passing false appears to
                    // exclude the transaction day itself, so a Wednesday payday gives the next
                    // week's Wednesday.
                    liabilityTransaction.DueDate = DTGetNextDayOfWeek(liabilityTransaction.TransactionDate, DayOfWeek.Wednesday, false);
                }
                else
                {
                    liabilityTransaction.ExplanationDueDate = "This liability comes from wages paid on a " + liabilityTransaction.TransactionDate.DayOfWeek.ToString() +
                        ".  Under the Semi-Weekly deposit schedule you must deposit taxes for wages paid on Saturday, Sunday, Monday, and/or Tuesday by the following Friday.";
                    liabilityTransaction.DueDate = DTGetNextDayOfWeek(liabilityTransaction.TransactionDate, DayOfWeek.Friday, false);
                }
            }
            else if (liabilityTransaction.Frequency == "Monthly")
            {
                // Monthly liabilities are due on the 15th of the month after the payday. For
                // example, 20 Mar gives 15 Apr.
                liabilityTransaction.DueDate = DTGetDayOfNextMonth(liabilityTransaction.TransactionDate, 15);

                liabilityTransaction.ExplanationDueDate = @"Under the monthly deposit schedule, deposit employment taxes on payments made during a month by the 15th day of the following month.";
            }
            else if (liabilityTransaction.Frequency == "Quarterly")
            {
                liabilityTransaction.ExplanationDueDate = "Under the Quarterly deposit schedule your taxes are due the same date as the federal 941.";
                // Quarterly liabilities are due on the last day of the month after the quarter
                // ends. For example, 10 Feb gives 30 Apr.
                liabilityTransaction.DueDate = DTGetLastDayOfMonthAfterQuarter(liabilityTransaction.TransactionDate);
            }
            else
            {
                throw new Exception("Could not determine federal due date and thus could not fill this due date.");
            }

            //We should check if the rule $100,000 next-day rule requires that we change the due date.
            //We only check this for semi-weekly and monthly filers.
            if (ignoreOneDayRule == false)
            {
                // Runs after the normal due date is set so that, when the rule applies, it
                // overrides it.
                bool nextDayIsRequired = this.GetIsFederalNextDayDueDateRequired(liabilityTransaction);

                if (nextDayIsRequired == true)
                {
                    //This reporting period end date for this liability is the reporting date
                    //The due date is the next calendar day

                    liabilityTransaction.ReportingPeriodEndDate = liabilityTransaction.TransactionDate;
                    // The due date becomes the next banking day after the payday, and the
                    // reporting period end shrinks to the payday itself.
                    liabilityTransaction.DueDate = DTAddBankingDays(liabilityTransaction.TransactionDate, 1, liabilityTransaction.TJ);
                    liabilityTransaction.ExplanationDueDate = @"Even though your normal payment schedule is '" + liabilityTransaction.Frequency + @"', you have accumulated a withholding tax balance of " + liabilityTransaction.Balance.ToString("c") + @".  Since that amount over $100,000 you must remit the balance next-day.";

                }
            }

            //If we filled a semi-weekly or monthly reporting period, double check to make sure it doesn't wrap a quarter.
            if (liabilityTransaction.Frequency == "Semi-Weekly")
            {
                int startQuarter = DTGetQuarter(liabilityTransaction.ReportingPeriodStartDate);
                int endQuarter = DTGetQuarter(liabilityTransaction.ReportingPeriodEndDate);
                if (startQuarter != endQuarter)
                {
                    //This wraps a quarter; probably because it is a late in the month (say Feb 27 -> Mac 1).
                    //We must trim this reporting period to honor the fact that liabilities from Q1 are Q1 employment
                    //taxes

                    if (liabilityTransaction.TransactionDate.Month == liabilityTransaction.ReportingPeriodStartDate.Month)
                    {
                        //If the Paid On Date is in the same month as the reporting period start date, then that period's
                        //fine; just trim the end one

                        liabilityTransaction.ReportingPeriodEndDate = DTGetLastDayOfMonth(liabilityTransaction.ReportingPeriodStartDate);
                    }
                    else
                    {
                        //Otherwise it must be the end of the reporting period that's incorrect or the two are somehow not
                        //related.  Either way, fix the beginning period.

                        liabilityTransaction.ReportingPeriodStartDate = DTGetFirstDayOfMonth(liabilityTransaction.ReportingPeriodEndDate);
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Determines if the rule requiring you to remit taxes on the next day because you've collected $100,000
        /// had altered your due date for the currentLiabilityTransaction.
        /// </summary>
        /// <param name="currentLiabilityTransaction"></param>
        /// <returns></returns>
        private bool GetIsFederalNextDayDueDateRequired(TaxWithheldTransaction currentLiabilityTransaction)
        {
            // The $100,000 next-day rule is checked only for semi-weekly and monthly filers; every
            // other frequency returns false.
            if (currentLiabilityTransaction.Frequency != "Semi-Weekly" && currentLiabilityTransaction.Frequency != "Monthly")
            {
                return false;
            }
            
            decimal runningTotal = 0;
            DateTime workingReportingPeriodStart = DateTime.MinValue;
            DateTime workingReportingPeriodEnd = DateTime.MinValue;
            int liabilityQuarter = -1;
            //We make a query to all liability transactions in between the start and end dates
            foreach (Syvetix.EFP.DeadlineCalculator.BasicLiability liability in payrollViewer.GetPaymentLiabilitiesGroupedByDate(new TypeJur("Withholding", "US"), currentLiabilityTransaction.ReportingPeriodStartDate, currentLiabilityTransaction.ReportingPeriodEndDate))
            {
                //We don't care about piecing together  liabilities after the paycheckdate of our current
                //liabilityTransaction... some could have been skipped and this is just the set of liabilities
                //associated to a due date, so there could be future liabilities
                if (liability.CheckDate > currentLiabilityTransaction.TransactionDate)
                {
                    // Later checks cannot affect whether this payday was inside a triggering
                    // window.
                    break;
                }

                int newLiabilityQuarter = DTGetQuarter(liability.CheckDate);
                if (liabilityQuarter == -1)
                {
                    liabilityQuarter = newLiabilityQuarter;
                }
                // Totals never carry across a quarter boundary; the first check of a new quarter
                // starts a fresh window.
                if (newLiabilityQuarter != liabilityQuarter)
                {
                    //We're about to test the first liability from a new quarter; we must have failed in the quarter
                    //above because we're still in this look, so reset the $100,000 test.

                    liabilityQuarter = newLiabilityQuarter;
                    workingReportingPeriodStart = DateTime.MinValue;
                    workingReportingPeriodEnd = DateTime.MinValue;
                    runningTotal = 0;
                }

                //If we haven't defined the reporting period's start date, then this is the first
                //paycheck in this reporting period.  Set the reporting period's start date to
                //this paycheck's date
                if (workingReportingPeriodStart == DateTime.MinValue)
                {
                    workingReportingPeriodStart = liability.CheckDate.Date;
                }
                workingReportingPeriodEnd = liability.CheckDate.Date;
                runningTotal += liability.LiabilityAmount;

                //Once we accrue more than $100,000, we check to see if the workingReportingPeriodStart
                //and workingReportingPeriodEnd (their paydates) encompas currentLiabilityTransactions.
                //If so, we must return that the rule applied.  If not, we move back to step one.
                if (runningTotal > 100000)
                {
                    //If this is still possibly the same reporting quarter, test if the taxes
                    //withheld on the due date of the current transaction fall inside of the
                    //accumulationPeriod that triggered the >$100,000 rule.
                    if (currentLiabilityTransaction.TransactionDate.Date >= workingReportingPeriodStart.Date && currentLiabilityTransaction.TransactionDate.Date <= workingReportingPeriodEnd.Date)
                    {
                        return true;
                    }
                    else
                    {
                        //This will reset us also
                        workingReportingPeriodStart = DateTime.MinValue;
                        workingReportingPeriodEnd = DateTime.MinValue;
                        runningTotal = 0;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Used to calculate the average quarterly withholding over the last four quarters.
        /// 
        /// It counts back up to four quarters from the start of the current quarter, finds all liabilities
        /// from there up to the start of the current quarter, and divides that sum by the number of quarters counted.
        /// 
        /// In the event that you don't have four quarters, it will count how many quarters you have through counting back,
        /// and then divide by that number (thereby finding the average liability over those quarters).
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="TJ"></param>
        /// <returns></returns>
        protected decimal GetAverageQtrLiabilityOver12Months(DateTime transaction, TypeJur TJ, out string explanationString)
        {
            //Working variables
            DateTime currentQuarterStart = DTGetFirstDayOfQuarter(transaction);
            int numberOfQuartersWithDataInThem = 0;
            const int maxQuaters = 4;

            // Quarters are counted back only while the earlier quarter start is no more than 14
            // days before the first accrual, leaving room for a biweekly first payroll.
            DateTime firstLiability = payrollViewer.GetFirstDateCompanyAccruedLiability(TJ).Date;
            //We try to get a full four quarters, but we grab as many as we can.
            while (numberOfQuartersWithDataInThem < maxQuaters && currentQuarterStart.AddMonths(-3) >= firstLiability.AddDays(-14))
            {
                currentQuarterStart = currentQuarterStart.AddMonths(-3);
                numberOfQuartersWithDataInThem++;
            }

            if (numberOfQuartersWithDataInThem == 0)
            {
                explanationString = @"You have not yet been accruing tax liability for a full quarter (your first accrual was on " + firstLiability.ToShortDateString() + @").  Syvetix will assume an average quarterly liability of $0.";
                return 0;
            }

            // The sum covers the counted quarters only, from the rewound start to the day before
            // the current quarter begins, so it is divided by the same count.
            decimal allLiabilities = payrollViewer.GetPaymentLiability(TJ, currentQuarterStart, DTGetFirstDayOfQuarter(transaction).AddDays(-1));

            decimal avgLiability = allLiabilities / numberOfQuartersWithDataInThem;

            explanationString = "You have withheld an average of " + avgLiability.ToString("c") + " per quarter over the last 12 months.";

            return avgLiability;
        }

        /// <summary>
        /// Used to calculate the maximum quarterly withholding over the last four quarters.
        /// 
        /// It goes back in three month increments, starting up to four quarters before the current
        /// quarter, calling GetPaymentLiability() each time, comparing that result to the "max" variable,
        /// reassigning max if the new value is greater.
        /// 
        /// When it's done, the result is the max.
        /// 
        /// In the event that you don't have four quarters, it will count how many quarters you have through counting back,
        /// and then return the max quarter.
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="TJ"></param>
        /// <returns></returns>
        protected decimal GetMaximumQtrlyLiabilityOver12Months(DateTime transaction, TypeJur TJ, out string explanationString)
        {
            //Get start of current quarter
            DateTime CurQuarterStart = DTGetFirstDayOfQuarter(transaction);
            DateTime CurQuarterEnd = DTGetLastDayOfQuarter(transaction);
            int numberOfQuartersWithDataInThem = 0;
            const int maxQuaters = 4;

            DateTime firstLiability = payrollViewer.GetFirstDateCompanyAccruedLiability(TJ).Date;
            //We try to get a full four quarters, but we grab as many as we can. (-14 is because bi-weekly means we'll be off by two)
            while (numberOfQuartersWithDataInThem < maxQuaters && CurQuarterStart.AddMonths(-3) >= firstLiability.AddDays(-14))
            {
                CurQuarterStart = CurQuarterStart.AddMonths(-3);
                numberOfQuartersWithDataInThem++;
            }

            if (numberOfQuartersWithDataInThem == 0)
            {
                explanationString = @"You have not yet been accruing tax liability for a full quarter (your first accrual was on " + firstLiability.ToShortDateString() + @").  Syvetix will assume an average quarterly liability of $0.";
                return 0;
            }


            //The maximum we've recorded in the last 12 months, and the quarter it was in
            decimal MaxLiability = new decimal(0);
            DateTime maxQuarterStart = CurQuarterStart;

            //Working variables
            DateTime StartMonth = DateTime.Now;
            DateTime EndMonth = DateTime.Now;

            //Get first quarter.
            EndMonth = CurQuarterStart.AddMonths(3);
            EndMonth = EndMonth.AddDays(-1);

            // Walks quarter by quarter from the rewound start while each quarter end is before
            // three months past the transaction, so the current quarter is included.
            while (EndMonth < transaction.AddMonths(3))
            {
                decimal workerLiability = payrollViewer.GetPaymentLiability(TJ, CurQuarterStart, EndMonth);
                if (workerLiability > MaxLiability)
                {
                    MaxLiability = workerLiability;
                    maxQuarterStart = CurQuarterStart;
                }

                CurQuarterStart = CurQuarterStart.AddMonths(3);

                EndMonth = CurQuarterStart.AddMonths(3);
                EndMonth = EndMonth.AddDays(-1);
            }

            // The dates shown are those of the quarter holding the maximum.
            explanationString = @"Over the past 12 months, the most liability you're accrued in any given quarter was " + MaxLiability.ToString("c") + " (" + maxQuarterStart.ToShortDateString() + " - " + maxQuarterStart.AddMonths(3).AddDays(-1).ToShortDateString() + ").";
            return MaxLiability;
        }


        /// <summary>
        /// Used to calculate the maximum monthly withholding over the last year.
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="TJ"></param>
        /// <returns></returns>
        protected decimal GetMaximumMnthlyLiabilityOver12Months(DateTime transaction, TypeJur TJ, out string explanationString)
        {
            //Get start of current month
            DateTime CurMonth = DTGetFirstDayOfMonth(transaction);
            int numberOfMonthsWithDataInThem = 0;
            const int maxMonths = 12;

            DateTime firstLiability = payrollViewer.GetFirstDateCompanyAccruedLiability(TJ).Date;

            //We try to get a full twelve months of data, but we grab as many as we can.  Technically we do 11 because we want to sub 30 days off a few times to account for
            //bi-weekly being off by 14 days which is left over from gscdotfile years.  We could technically remove this.
            while(numberOfMonthsWithDataInThem < maxMonths && CurMonth.AddMonths(-1) > firstLiability.AddDays(-10))
            {
                CurMonth = CurMonth.AddMonths(-1);
                numberOfMonthsWithDataInThem++;
            }

            if (numberOfMonthsWithDataInThem == 0)
            {
                explanationString = @"You have not yet been accruing tax liability for a full month (your first accrual was " + firstLiability.ToShortDateString() + @").  Syvetix will assume an average monthly liability of $0.";
                return 0;
            }


            //The maximum we've recorded in the last 12 months
            decimal MaxLiability = new decimal(0);
            
            //Working variables
            DateTime StartMonth = DateTime.Now;
            DateTime EndMonth = DateTime.Now;

            EndMonth = CurMonth.AddMonths(1);

            // Each range runs from one first of the month to the next; the loop continues until
            // the end passes 31 days beyond the transaction, so the current month is included.
            for (; EndMonth < transaction.AddDays(31); EndMonth = EndMonth.AddMonths(1))
            {
                decimal workerLiability = payrollViewer.GetPaymentLiability(TJ, CurMonth, EndMonth);
                if (workerLiability > MaxLiability)
                {
                    MaxLiability = workerLiability;
                }

                //Advance CurMonth by one month
                CurMonth = CurMonth.AddMonths(1);
            }

            // As in the quarterly version, the dates shown are from past the final month, not the
            // one holding the maximum.
            explanationString = @"Over the past 12 months, the most liability you're accrued in any given month was " + MaxLiability.ToString("c") + " (" + CurMonth.ToShortDateString() + " - " + EndMonth.ToShortDateString() + ").";
            return MaxLiability;
        }

        /// <summary>
        /// Returns the maximum monthly liability for within the last quarter.
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="TJ"></param>
        /// <returns></returns>
        protected decimal GetMaximumMonthlyLiabilityForLastQuarter(DateTime transaction, TypeJur TJ)
        {
            //Get start of current quarter
            DateTime startOfCurrentQuarter = DTGetFirstDayOfQuarter(transaction);
            DateTime yesterday = startOfCurrentQuarter.AddDays(-1);
            DateTime startOfLastQuarter = DTGetFirstDayOfQuarter(yesterday);

            //The maximum we've recorded in the last quarter
            decimal MaxLiability = new decimal(0);

            for (int i = 0; i < 3; i++)
            {
                // Month + i stays within 1–12 because quarter starts are in months 1, 4, 7 or 10,
                // assuming DTGetFirstDayOfQuarter uses calendar quarters. Ranges end on the last
                // day of each month, unlike the first-of-next-month ends used elsewhere.
                decimal workerLiability = payrollViewer.GetPaymentLiability(TJ, new DateTime(startOfLastQuarter.Year, startOfLastQuarter.Month+i, 1), new DateTime(startOfLastQuarter.Year, startOfLastQuarter.Month+i, DateTime.DaysInMonth(startOfLastQuarter.Year, startOfLastQuarter.Month+i)));
                if (workerLiability > MaxLiability)
                {
                    MaxLiability = workerLiability;
                }
            }
            
            return MaxLiability;
        }

        /// <summary>
        /// Returns whether or not it has ever dealt with a withholding tax liability over fifty dollars ($50.00) during the previous
        /// calendar year.  i.e. if the transaction was sent today (2012-01-03) it would call this for the worker
        /// HasHadAMonthlyLiabilityOver50DollarsDuringLastCalendarYear(TransactionDate=2012-01-03, TJ="Withholding", Syvetix.EFP.DeadlineCalculator.PayrollViewer.IPayrollViewer),
        /// and the method would return true if there was a monthly liability over fifty dollars from 2011-01-01 
        /// to 2011-12-31.
        /// </summary>
        /// <param name="transaction">Contains the tax liability transaction for the current filing.</param>
        /// <param name="TJ">The type-jurisdiction to filter the calculation on</param>
        /// <returns></returns>
        protected bool HasHadAMonthlyLiabilityOver50DollarsDuringLastCalendarYear(DateTime transaction, TypeJur TJ)
        {
            int lastCalendarYear = transaction.Year - 1;
            // Returns on the first month of the prior calendar year at or above $50, so later
            // months are not queried.
            for (int i = 1; i <= 12; i++)
            {
                //First day of each month
                DateTime firstDayOfMonth = new DateTime(lastCalendarYear, i, 1);
                //Last day of each month
                DateTime lastDayOfMonth = new DateTime(lastCalendarYear, i,DateTime.DaysInMonth(lastCalendarYear, i));
                decimal workerLiability = payrollViewer.GetPaymentLiability(TJ, firstDayOfMonth , lastDayOfMonth);

                //If there was a liability over $50 for a specific month, return true.
                if (workerLiability >= 50)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// This function takes into account reporting period gaps and will only average over the months
        /// for which there is liability and not over the months that the user didn't have a reporting
        /// period.  We don't need to worry about the case of someone having two months of a twelve
        /// because we make sure that equivalent reporting periods are within 14 days of each other.
        /// </summary>
        /// <param name="transaction">Contains the tax liability transaction for the current filing.</param>
        /// <param name="TJ">The type-jurisdiction to filter the calculation on</param>
        /// <returns></returns>
        protected decimal GetAverageMnthlyLiabilityOver12Months(DateTime transaction, TypeJur TJ, out string explanationString)
        {
            //Get start of current month
            DateTime CurMonth = DTGetFirstDayOfMonth(transaction);

            // This fixed copy of the current month start becomes the end bound, so the total
            // covers only the completed months counted back.
            DateTime FirstOfCurMonth = DTGetFirstDayOfMonth(transaction);

            int numberOfMonthsWithDataInThem = 0;
            const int maxMonths = 12;

            DateTime firstLiability = payrollViewer.GetFirstDateCompanyAccruedLiability(TJ).Date;
            //We try to get a full twelve months of data, but we grab as many as we can.  Technically we do 11 because we want to sub 30 days off a few times to account for
            //bi-weekly being off by 14 days which is left over from gscdotfile years.  We could technically remove this.
            while (numberOfMonthsWithDataInThem < maxMonths && CurMonth.AddMonths(-1) > firstLiability.AddDays(-10))
            {
                CurMonth = CurMonth.AddMonths(-1);
                numberOfMonthsWithDataInThem++;
            }

            if (numberOfMonthsWithDataInThem == 0)
            {
                Logger.WriteToLog("GetAverageMnthlyLiabilityOver12Months found that they had not yet been filing for over a month; with nothing to average, we'll be returing a 0 liability.");
                explanationString = @"You have not yet been accruing tax liability for a full month (your first accrual was " + firstLiability.ToShortDateString() + @").  Syvetix will assume an average monthly liability of $0.";
                return 0;
            }

            // Covers the rewound start up to the first of the current month. For example, 12
            // months counted from 5 Nov 2011 spans 1 Nov 2010 to 1 Nov 2011, divided by 12.
            decimal totalLiability = payrollViewer.GetPaymentLiability(TJ, CurMonth, FirstOfCurMonth);

            decimal avgLiability = totalLiability / numberOfMonthsWithDataInThem;

            explanationString = @"You have withheld an average of " + avgLiability.ToString("c") + " per month over the last 12 months.";


            return avgLiability;
        }

        protected void GetTimesThisLiabilityWasAccrued(TypeJur TJ, out DateTime earliestTime, out DateTime latestTime)
        {
            // Times are returned as the viewer gives them, without truncating to the date as the
            // averaging methods do.
            earliestTime = payrollViewer.GetFirstDateCompanyAccruedLiability(TJ);
            latestTime = payrollViewer.GetLatestDateCompanyAccruedLiability(TJ);
            Logger.WriteToLog(@"GetTimesThisLiabilityWasAccrued returning " + earliestTime.ToString() + " for the earliest and " + latestTime.ToString() + " for the latest.");
        }

        /// <summary>
        /// Gets a liability from <b>TJ</b> accrued from January 1st to December 31 of the current calendar YEAR.
        /// (i.e. a liability across the current month from the first day until today)
        /// </summary>
        /// <param name="transaction">(Usually DateTime.Now)</param>
        /// <param name="TJ">The Type/Jurisdiction combination you want get the liabilities from.</param>
        /// <returns></returns>
        protected decimal GetYearLiability(DateTime transaction, List<int> allRelevantAccounts, TypeJur TJ, SqlConnection con)
        {
            //FirstOfYear = January 1, 2011 (as a system datetime)

            return payrollViewer.GetPaymentLiability(TJ, new DateTime(transaction.Year, 1, 1), new DateTime(transaction.Year + 1, 1, 1));
        }

        /// <summary>
        /// Gets a liability from <b>TJ</b> accrued from the first day of the current quarter to the first day of the next quarter.
        /// (i.e. a liability across the current month from the first day until today)
        /// </summary>
        /// <param name="transaction">(Usually DateTime.Now)</param>
        /// <param name="TJ">The Type/Jurisdiction combination you want get the liabilities from.</param>
        /// <returns></returns>
        protected decimal GetQtrLiability(DateTime transaction, TypeJur TJ)
        {
            //FirstOfCurQuarter = November 1, 2011 (as a system datetime)
            //FirstOfNextQuarter = December 1, 2011 (as a system datetime)

            return payrollViewer.GetPaymentLiability(TJ, DTGetFirstDayOfQuarter(transaction), DTGetFirstDayOfNextQuarter(transaction));
        }

        /// <summary>
        /// Gets a liability from <b>TJ</b> accrued from the first day of the current quarter to today
        /// (i.e. a liability across the current quarter from the first day until today)
        /// </summary>
        /// <param name="transaction">(Usually DateTime.Now)</param>
        /// <param name="TJ">The Type/Jurisdiction combination you want get the liabilities from.</param>
        /// <returns></returns>
        protected decimal GetQTDLiability(DateTime transaction, TypeJur TJ)
        {
            //FirstOfCurQuarter = November 1, 2011 (as a system datetime)
            //transaction.Date = November 5, 2011
            //transaction.Date.AddDays(1) = November 6, 2011

            return payrollViewer.GetPaymentLiability(TJ, DTGetFirstDayOfQuarter(transaction), transaction.Date.AddDays(1));
        }

        #endregion Get Reporting Periods


        //REFLECTION-CALLED SECTION
        /// <summary>
        /// Loads one instance of every PaymentWorker subclass found in the executing assembly.
        /// </summary>
        public static void ReflectLoadPaymentWorkers()
        {
            // Replaced before filling, so it must run only under the lock in GetPaymentWorkerBase.
            // A second call would replace the existing workers.
            allPaymentWorkers = new List<PaymentWorker>();
            //Find every type in this assembly that extends PaymentWorker
            foreach (Type type in Assembly.GetExecutingAssembly().GetTypes())
            {
                // IsSubclassOf includes indirect subclasses; each must be concrete with a public
                // parameterless constructor, or CreateInstance fails or returns null.
                if (type.IsSubclassOf(typeof(PaymentWorker)))
                {
                    //Create a new instance of the worker and add it to the list
                    PaymentWorker newWorker = (PaymentWorker)type.Assembly.CreateInstance(type.FullName);
                    allPaymentWorkers.Add(newWorker);
                }
            }
            return;
        }

        /// <summary>
        /// Throws rather than returning a flag, so an invalid frequency stops schedule creation.
        /// </summary>
        protected void VerifyFrequencyIsValid(string frequency, TypeJur tj)
        {
            if (frequency == null)
            {
                throw new Exception("The worker for " + tj.ToString() + " was unable to determine the frequency for filing.");
            }

            if (this.GetPossibleFrequencies(tj).Contains(frequency) == false)
            {
                throw new Exception("The " + tj.ToString() + " worker returned a frequency I was unaware of (" + frequency + ").");
            }
        }


        /// <summary>
        /// Fills the reporting period of the transaction with the calendar year of its TransactionDate.
        /// </summary>
        /// <param name="liabilityTransaction"></param>
        protected void FillWithAnnualReportingPeriodDates(TaxWithheldTransaction liabilityTransaction)
        {
            liabilityTransaction.ReportingPeriodStartDate = DTGetFirstDayOfYear(liabilityTransaction.TransactionDate);
            liabilityTransaction.ReportingPeriodEndDate = DTGetLastDayOfYear(liabilityTransaction.TransactionDate);
        }
        protected void FillWithSemiAnnualReportingPeriodDates(TaxWithheldTransaction liabilityTransaction)
        {
            // January to June fall in the first half; July onward falls in 1 Jul to 31 Dec.
            if (liabilityTransaction.TransactionDate.Month < 7)
            {
                liabilityTransaction.ReportingPeriodStartDate = DTGetFirstDayOfYear(liabilityTransaction.TransactionDate);
                liabilityTransaction.ReportingPeriodEndDate = new DateTime(liabilityTransaction.TransactionDate.Year, 6, 30);
            }
            else
            {
                liabilityTransaction.ReportingPeriodStartDate = new DateTime(liabilityTransaction.TransactionDate.Year, 7, 1);
                liabilityTransaction.ReportingPeriodEndDate = DTGetLastDayOfYear(liabilityTransaction.TransactionDate);
            }
        }
        protected void FillWithQuarterlyReportingPeriodDates(TaxWithheldTransaction liabilityTransaction)
        {
            liabilityTransaction.ReportingPeriodStartDate = DTGetFirstDayOfQuarter(liabilityTransaction.TransactionDate);
            liabilityTransaction.ReportingPeriodEndDate = DTGetLastDayOfQuarter(liabilityTransaction.TransactionDate);
        }
        protected void FillWithMonthlyReportingPeriodDates(TaxWithheldTransaction liabilityTransaction)
        {
            liabilityTransaction.ReportingPeriodStartDate = DTGetFirstDayOfMonth(liabilityTransaction.TransactionDate);
            liabilityTransaction.ReportingPeriodEndDate = DTGetLastDayOfMonth(liabilityTransaction.TransactionDate);
        }
        protected void FillWithSemiMonthlyReportingPeriodDates(TaxWithheldTransaction liabilityTransaction)
        {
            // Day 1–15 falls in the first half; day 16 to month end falls in the second.
            if (liabilityTransaction.TransactionDate.Day < 16)
            {
                liabilityTransaction.ReportingPeriodStartDate = DTGetFirstDayOfMonth(liabilityTransaction.TransactionDate);
                liabilityTransaction.ReportingPeriodEndDate = DTGetDayOfMonth(liabilityTransaction.TransactionDate, 15);
            }
            else
            {
                liabilityTransaction.ReportingPeriodStartDate = DTGetDayOfMonth(liabilityTransaction.TransactionDate, 16);
                liabilityTransaction.ReportingPeriodEndDate = DTGetLastDayOfMonth(liabilityTransaction.TransactionDate);
            }
        }

    }
}
