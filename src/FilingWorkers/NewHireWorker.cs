using System;
using System.Linq;

namespace Syvetix.EFP.DeadlineCalculator.FilingWorkers
{
    /// <summary>
    /// Handles new-hire reports in any jurisdiction. The deadline comes from the first hire after
    /// the last report, not from a calendar period.
    /// </summary>
    class NewHireWorker : FilingWorker
    {
        private string[] typesSupported = new string[] { "New Hire" };

        public override bool SupportsTJ(TypeJur tj)
        {
            foreach (string type in typesSupported)
            {
                // The type match is case-insensitive here and in the check below.
                if (type.ToUpper() == tj.Type.ToUpper())
                    return true;
            }
            return false;
        }

        protected override FilingWorkerCalculations GetFilingWorkerCalculations(TypeJur tj, string frequencyOfPaymentAssociatedWithThisFiling, DateTime reportingDateOfMostRecentFiling, DateTime lastCheckDate)
        {
            // Uses today as the last report date when none is known, so only hires after today are
            // looked for.
            if (reportingDateOfMostRecentFiling == DateTime.MinValue)
                reportingDateOfMostRecentFiling = DateTime.Now; //If we have no idea when the last new hire report was, calculate based on today.

            FilingWorkerCalculations ret = new FilingWorkerCalculations();

            if (tj.Type.ToUpper() != "NEW HIRE")
                throw new Exception("New Hire filing worker trying to calculate information for not-new hire! Type given: " + tj.Type);

            //The unit of time / deadline will change from state to state, so let's query atlas quickly to get the default frequency.
            EFiling atlasFiling = Main.GetSpecificAtlasFilingInformationFor(tj, frequencyOfPaymentAssociatedWithThisFiling);
            if (atlasFiling == null)
                return null;

            DateTime firstNewHireDate = payrollViewer.GetDateOfFirstNewHireAfterLastReportingDate(reportingDateOfMostRecentFiling);

            // A missing hire shows up as MinValue, which means there is nothing to report.
            if (firstNewHireDate == DateTime.MinValue)
                return null; //If we have no new hire since the last one, return null.  There is no data to base a potential filing off of!

            ret.FilingFrequency = atlasFiling.DefaultFrequency;

            // The default frequency is read as text of the form "word N days", and the day count
            // comes from the second word.
            if (atlasFiling.DefaultFrequency.ToLower().Trim().Contains("days")) //"X Days"
            {
                string[] freq = atlasFiling.DefaultFrequency.Split(' ');
                int numDays;

                if (freq.Length > 1)
                {
                    if (int.TryParse(freq[1].Trim(), out numDays))
                        numDays = numDays - 1; //Bring the end of the window forward by one day, because this window started computing the day the person was hired, whereas most states 
                    //actually count the hire day so as to have a 7 day window instead of a 6 day window, and so on.
                    else
                        numDays = 6;
                }
                else
                    numDays = 6;

                // For example, a hire on March 3 with "within 7 days" gives numDays 6 and a due
                // date of March 9.
                ret.FilingDueDateUTC = firstNewHireDate.AddDays(numDays); //This is the deadline!

                ret.ReportingPeriodStart = reportingDateOfMostRecentFiling.AddDays(1);
                ret.ReportingPeriodEnd = firstNewHireDate;
                // Any window other than 6 days is named Semi-Monthly, whatever its length.
                ret.ReportingPeriodName = numDays == 6 ? "Weekly" : "Semi-Monthly";
            }
            else if (atlasFiling.DefaultFrequency == "Semi-Monthly") //Semi-Monthly
            {
                ret.ReportingPeriodStart = DTGetFirstDayOfSemiMonthlyPeriod(firstNewHireDate);
                ret.ReportingPeriodEnd = DTGetLastDayOfSemiMonthlyPeriod(firstNewHireDate);
                // The semi-monthly report is due 5 days after its half-month ends.
                ret.FilingDueDateUTC = ret.ReportingPeriodEnd.AddDays(5);
                ret.ReportingPeriodName = "Semi-Monthly";
            }
            else
                return null; //We can't do it!

            // The result takes its type and jurisdiction from the filing information, not from the
            // caller's tj.
            ret.TJ = new TypeJur(atlasFiling.Type, atlasFiling.Jurisdiction);

            return ret;
        }

    }
}
