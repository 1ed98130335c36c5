/*
 * Runs the deadline calculator for one sample company whose payroll is five withholding
 * liabilities in US, US-OR and US-MO, dated 20 and 6 days before today. ExamplePayrollViewer
 * supplies those rows and fixed answers through the refresh hooks of CachingPayrollViewer. Main
 * first sets the Atlas data source on AtlasUtils. It then prints the upcoming and past-due
 * deadlines, the active tracking statuses, and one Oregon withholding due date calculated from a
 * fixed date.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Syvetix.EFP.DeadlineCalculator;
using Syvetix.EFP.DeadlineCalculator.PayrollViewer;

namespace Syvetix.EFP.DeadlineCalculator.Example
{
    /// <summary>
    /// A caller's payroll viewer: the company's liabilities, here a few rows instead of its payroll database.
    /// </summary>
    class ExamplePayrollViewer : CachingPayrollViewer
    {
        readonly List<BasicLiability> rows;

        /// <summary>
        /// OrderBy with no comparer uses BasicLiability's default ordering, and ToList runs it at
        /// once, so the rows must be comparable or the constructor throws.
        /// </summary>
        public ExamplePayrollViewer(params BasicLiability[] rows) { this.rows = rows.OrderBy(r => r).ToList(); }

        public override PayrollSources PayrollViewerID { get { return PayrollSources.SyvetixOnlineDatabase; } }
        /// <summary>
        /// Init ignores its arguments, and every answer below is fixed, so the viewer needs no
        /// setup.
        /// </summary>
        public override void Init(string[] initargs, IDeadlineTrackerInfo deadlineTrackerInfo) { }
        public override FederalUSPaymentFrequencies GetFederalUSPaymentFrequency() { return FederalUSPaymentFrequencies.Monthly; }
        public override decimal GetFederalUSNextDueAmount() { return 0; }
        public override void RefreshCorporateResidencyCache() { _countryResidencyCache = "US"; _stateResidencyCache = "OR"; }
        public override void RefreshHireDatesCache() { _hireDatesCache = new List<DateTime>(); }
        public override void RefreshLiabilitiesCache()
        {
            // The same sorted list object becomes the cache, not a copy, so the viewer and its
            // base class share it.
            _liabilitiesCache = rows;
            // Rows are grouped by their PK value, and each group keeps the constructor's sort
            // order because GroupBy preserves element order.
            _liabilitiesPerTypeJurCache = rows.GroupBy(r => r.PK).ToDictionary(g => g.Key, g => g.ToList());
        }
    }

    static class Program
    {
        static void Main()
        {
            // Atlas data from the EFP web service (EFP_SERVICE_DATA_FILE names the stand-in's file).
            AtlasUtils.SetAtlasDataInterface(new AtlasDataWebService());
            var company = new CloudDeadlineTrackerInfo(1, "ACME");
            // Rebuilding from ticks keeps today's date at midnight but drops the Local kind, which
            // gives a DateTime of unspecified kind.
            DateTime today = new DateTime(DateTime.Today.Ticks);
            var payroll = new ExamplePayrollViewer(
                new BasicLiability(today.AddDays(-20), "US", "Withholding", 1850.00m, 12000m),
                new BasicLiability(today.AddDays(-6), "US", "Withholding", 1910.50m, 12400m),
                new BasicLiability(today.AddDays(-20), "US-OR", "Withholding", 610.25m, 12000m),
                new BasicLiability(today.AddDays(-6), "US-OR", "Withholding", 633.10m, 12400m),
                new BasicLiability(today.AddDays(-6), "US-MO", "Withholding", 88.00m, 2100m));
            // FindSystemTimeZoneById throws TimeZoneNotFoundException when the system has no zone
            // under this ID.
            TimeZoneInfo eastern = TimeZoneInfo.FindSystemTimeZoneById("Eastern Standard Time");

            Console.WriteLine("Upcoming deadlines (next 60 days and past due):");
            foreach (IEFPDeadline deadline in Syvetix.EFP.DeadlineCalculator.Main.GetUpcomingEFPDeadlines(60, true, payroll, company, eastern))
                Console.WriteLine("  " + deadline.BriefDescription);

            Console.WriteLine("Tracking statuses:");
            foreach (TJTrackingStatus status in Syvetix.EFP.DeadlineCalculator.Main.GetTJTrackingStatuses(payroll, company).EverythingActiveInThisWorkspace)
                Console.WriteLine("  " + status.TJShort + ": " + status.TrackingStatus);

            // This call takes no payroll viewer, so the liability rows above are not passed to it;
            // reported-through Sep 30, 2026 is given directly.
            FilingWorkerCalculations dmf = DmfEfpDeadlineUtils.CalculateDueDate(new TypeJur("Withholding", "US-OR"), new DateTime(2026, 9, 30), "Monthly", true);
            Console.WriteLine("DMF due date: " + dmf + " (UTC)");
        }
    }
}
