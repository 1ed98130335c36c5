/*
 * Sets the payment frequency and due date for Pennsylvania withholding (Withholding / US-PA). The
 * frequency comes from four bands of the average quarterly liability over 12 months.
 * CalculateActualDueDate then builds dates per frequency. Semi-Weekly groups wages into
 * Wednesday–Friday and Saturday–Tuesday windows, each clipped so it does not cross a quarter.
 * Semi-Monthly takes its due date from the period end that FillWithSemiMonthlyReportingPeriodDates
 * sets, so that call must come first.
 */
using System;

namespace Syvetix.EFP.DeadlineCalculator.PaymentWorkers
{
    public class PAW2PaymentWorker : PaymentWorker
    {
        public override bool SupportsTJ(TypeJur tj)
        {
            return tj == new TypeJur("Withholding", "US-PA");
        }

        public override void DetermineFrequencyForLiability(TaxWithheldTransaction liability)
        {
            string explanation;
            // The value compared below is the average quarterly liability returned with its
            // explanation text.
            decimal avgCashWithholdableCompensation = GetAverageQtrLiabilityOver12Months(liability.TransactionDate, liability.TJ, out explanation);
            // The bands are checked in this order: under $300 Quarterly, under $1,000 Monthly,
            // then $5,000 or more before $1,000 or more. So $6,000 gives Semi-Weekly and $2,000
            // gives Semi-Monthly; testing $1,000 first would catch both. The final throw cannot be
            // reached by any decimal value.
            if (avgCashWithholdableCompensation < 300)
            {
                liability.ExplanationFrequency = explanation + "  When the aggregate amount required to be withheld for each quarter is estimated to be less than $300, the employer shall remit Quarterly.";
                liability.Frequency = "Quarterly";
            }
            else if (avgCashWithholdableCompensation < 1000)
            {
                liability.ExplanationFrequency = explanation + "  When the aggregate amount required to be withheld for each quarter is estimated to be $300 or more but less than $1,000, the employer shall remit Monthly.";
                liability.Frequency = "Monthly";
            }
            else if (avgCashWithholdableCompensation >= 5000)
            {
                liability.ExplanationFrequency = explanation + "  When the aggregate amount required to be withheld for each quarter is estimated to be $5,000 or more, the employer shall remit Semi-Weekly.";
                liability.Frequency = "Semi-Weekly";
            }
            else if (avgCashWithholdableCompensation >= 1000)
            {
                liability.ExplanationFrequency = explanation + "  When the aggregate amount required to be withheld for each quarter is estimated to be $1,000 or more, the employer shall remit Semi-Monthly.";
                liability.Frequency = "Semi-Monthly";
            }
            else
                throw new Exception("I was unable to determine the frequency for this payment.");
        }

        protected override bool CalculateActualDueDate(TaxWithheldTransaction liabilityTransaction)
        {
            switch (liabilityTransaction.Frequency)
            {
                case "Quarterly":
                    liabilityTransaction.ExplanationDueDate = "Quarterly payments must be made on the last day of the month after the quarter end.";
                    liabilityTransaction.DueDate = DTGetLastDayOfMonthAfterQuarter(liabilityTransaction.TransactionDate);
                    FillWithQuarterlyReportingPeriodDates(liabilityTransaction);
                    break;

                case "Monthly":
                    liabilityTransaction.ExplanationDueDate = "Monthly payments must be made on the 15th day of the succeeding month for January to November and by January 31st for the month of December.";
                    // December is the exception: its liability is due January 31 of the next year
                    // rather than January 15. A November liability is due December 15.
                    if (liabilityTransaction.TransactionDate.Month == 12)
                        liabilityTransaction.DueDate = new DateTime(liabilityTransaction.TransactionDate.Year + 1, 1, 31);
                    else
                        liabilityTransaction.DueDate = DTGetDayOfNextMonth(liabilityTransaction.TransactionDate, 15);
                    FillWithMonthlyReportingPeriodDates(liabilityTransaction);
                    break;

                case "Semi-Weekly":
                    // Wednesday, Thursday and Friday paydays form one window, due the following
                    // Wednesday. Saturday through Tuesday paydays form the other, due the
                    // following Friday.
                    if (liabilityTransaction.TransactionDate.DayOfWeek == DayOfWeek.Wednesday || liabilityTransaction.TransactionDate.DayOfWeek == DayOfWeek.Thursday || liabilityTransaction.TransactionDate.DayOfWeek == DayOfWeek.Friday)
                    {
                        liabilityTransaction.ReportingPeriodStartDate = DTGetPreviousDayOfWeek(liabilityTransaction.TransactionDate, DayOfWeek.Wednesday);
                        liabilityTransaction.ReportingPeriodEndDate = DTGetNextDayOfWeek(liabilityTransaction.TransactionDate, DayOfWeek.Friday);
                        liabilityTransaction.ExplanationDueDate = "This liability comes from wages paid on a " + liabilityTransaction.TransactionDate.DayOfWeek + ".  Under the Semi-Weekly deposit schedule you must deposit taxes for wages paid on Wednesday, Thursday, and/or Friday by the following Wednesday.";
                        liabilityTransaction.DueDate = DTGetNextDayOfWeek(liabilityTransaction.TransactionDate, DayOfWeek.Wednesday, false);
                    }
                    else
                    {
                        liabilityTransaction.ReportingPeriodStartDate = DTGetPreviousDayOfWeek(liabilityTransaction.TransactionDate, DayOfWeek.Saturday);
                        liabilityTransaction.ReportingPeriodEndDate = DTGetNextDayOfWeek(liabilityTransaction.TransactionDate, DayOfWeek.Tuesday);
                        liabilityTransaction.ExplanationDueDate = "This liability comes from wages paid on a " + liabilityTransaction.TransactionDate.DayOfWeek + ".  Under the Semi-Weekly deposit schedule you must deposit taxes for wages paid on Saturday, Sunday, Monday, and/or Tuesday by the following Friday.";
                        liabilityTransaction.DueDate = DTGetNextDayOfWeek(liabilityTransaction.TransactionDate, DayOfWeek.Friday, false);
                    }
                    // When a window spans two quarters, it is cut back to the month holding the
                    // transaction. A Monday that falls on March 31 gives a Saturday March 29 to
                    // Tuesday April 1 window; the start month matches, so the end becomes March
                    // 31.
                    if (DTGetQuarter(liabilityTransaction.ReportingPeriodStartDate) != DTGetQuarter(liabilityTransaction.ReportingPeriodEndDate))
                    {
                        // If the transaction's month matches neither end, which cannot happen for
                        // a window of at most four days, both dates stay unchanged.
                        if (liabilityTransaction.TransactionDate.Month == liabilityTransaction.ReportingPeriodStartDate.Month)
                            liabilityTransaction.ReportingPeriodEndDate = DTGetLastDayOfMonth(liabilityTransaction.ReportingPeriodStartDate);
                        else if (liabilityTransaction.TransactionDate.Month == liabilityTransaction.ReportingPeriodEndDate.Month)
                            liabilityTransaction.ReportingPeriodStartDate = DTGetFirstDayOfMonth(liabilityTransaction.ReportingPeriodEndDate);
                    }
                    break;

                case "Semi-Monthly":
                    liabilityTransaction.ExplanationDueDate = "Semi-Monthly payments must be made within 3 banking days after the close of each semi-monthly period.  Semi-monthly periods end on the 15th and on the last day of each month.";
                    // Must run before the next line, which reads the ReportingPeriodEndDate this
                    // call sets. A period ending on the 15th is then due three banking days later
                    // for this TJ.
                    FillWithSemiMonthlyReportingPeriodDates(liabilityTransaction);
                    liabilityTransaction.DueDate = DTAddBankingDays(liabilityTransaction.ReportingPeriodEndDate, 3, liabilityTransaction.TJ);
                    break;

                default:
                    throw new Exception("I was unable to determine the due date for this payment.");
            }

            return true;
        }
    }
}
