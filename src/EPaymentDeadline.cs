/*
 * Represents one electronic tax payment that is due, built from a list of withheld-tax
 * transactions and rendered as plain and HTML text. Type, jurisdiction, amount and descriptions
 * all derive from underlyingTransactions. The first entry supplies type and jurisdiction, the last
 * supplies the payroll date in the title, and the amount is their sum. Friendly payment name,
 * agency and voucher come from the AtlasUtils tables on first read. The due date is held in UTC
 * and converted to desiredTimeZone for display, so that zone must come through a constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using Syvetix.EFP.DeadlineCalculator.PayrollViewer;

namespace Syvetix.EFP.DeadlineCalculator
{
	[Serializable]
	public class EPaymentDeadline : IEFPDeadline, IComparable<EPaymentDeadline>
	{

		/// <summary>
		/// Used only in DueDateString: GSCDataSource shows the date alone, while any other source
		/// adds the time and a zone abbreviation.
		/// </summary>
		public PayrollSources PayrollSource;



	    /// <summary>
	    /// Filled by callers after construction. Most derived properties need at least one entry,
	    /// since Type and Jurisdiction read the first one.
	    /// </summary>
	    public List<TaxWithheldTransaction> underlyingTransactions;
		public EPaymentDeadline()
		{
			underlyingTransactions = new List<TaxWithheldTransaction>();
		}
        /// <summary>
        /// Left null by the parameterless constructor; DueDateString then fails because
        /// ConvertTimeFromUtc rejects a null zone.
        /// </summary>
        TimeZoneInfo desiredTimeZone;
        private string friendlyPaymentName;
        public string FriendlyPaymentName
        {
            get
            {
                // A null cached name triggers the lookup, so if the lookup itself yields null it
                // is repeated on every read.
                if (friendlyPaymentName == null) { FillAtlasStuff(); }
                return friendlyPaymentName;
            }
        }

        /// <summary>
        /// Fills friendlyPaymentName, agencyName and voucherName in one pass. The information row
        /// must match both the first transaction's jurisdiction and its type, and SingleOrDefault
        /// throws if more than one row matches. The voucher comes from the first frequency row
        /// whose Frequency equals the first transaction's. If the key or a matching row is absent,
        /// voucherName keeps its earlier value.
        /// </summary>
        private void FillAtlasStuff()
        {
            var gottenRow = AtlasUtils.AtlasEPaymentInformations.Where(row => row.Jurisdiction == FirstUnderlyingPayment.TJ.Jurisdiction && row.Type == FirstUnderlyingPayment.TJ.Type).SingleOrDefault();
            friendlyPaymentName = gottenRow.FriendlyPaymentName;
            agencyName = gottenRow.Agency;
            if (AtlasUtils.EPay_PaymentFrequencies.ContainsKey(FirstUnderlyingPayment.TJ))
            {
                foreach (var row in AtlasUtils.EPay_PaymentFrequencies[FirstUnderlyingPayment.TJ])
                {
                    if (row.Frequency == FirstUnderlyingPayment.Frequency)
                    {
                        VoucherName = row.VoucherName;
                        break;
                    }
                }
            }
        }

        private string agencyName;
        public string AgencyName
        {
            get
            {
                if (agencyName == null) { FillAtlasStuff(); }
                return agencyName;
            }
            
        }

        public string FriendlyName { get { return FriendlyPaymentName; } }
        /// <summary>
        /// For 1500 owed under a US culture this reads Type + " Liability of $1,500.00". " (name)"
        /// is appended only when VoucherName is non-empty, and reading VoucherName may run the
        /// Atlas lookup.
        /// </summary>
        public string AmountAndFriendlyName { get { return Type + " Liability of " + AmountDue.ToString("c") + (VoucherName != null && VoucherName != "" ? " (" + VoucherName + ")" : ""); } }


        private string voucherName;
        public string VoucherName
        {
            get
            {
                // The lazy check keys on agencyName, not voucherName, so once the lookup has run a
                // null voucher is returned without repeating it.
                if (agencyName == null) { FillAtlasStuff(); }
                return voucherName;
            }
            set { voucherName = value; }
        }
        public string FriendlyLinkType { get; set; }
        /// <summary>
        /// Returns the fixed text "Pay Tax" while FriendlyLinkType is null; setting this property
        /// writes FriendlyLinkType.
        /// </summary>
        public string LinkNameForDisplay 
        {
            get
            {
                if (FriendlyLinkType != null) { return FriendlyLinkType; }
                return "Pay Tax";
            }
            set { FriendlyLinkType = value; }
        }
        public string JurisdictionAbbreviation { get { return Main.GetJurisdictionRowForJurisdictionID(TJ.Jurisdiction).Abbreviation; } }
        public string JurisdictionName { get { return Main.GetJurisdictionRowForJurisdictionID(TJ.Jurisdiction).Name; } }
        public string AmountString { get { return AmountDue.ToString("c"); } }
        public string TypeString { get { return TJ.Type.ToString(); } }
        public string BriefDescription
        {
            get
            {
                return JurisdictionName + " " + AmountAndFriendlyName + " must be paid by " + DueDateString + ".";
            }
        }
        
        public string DueDateString
        {
            get 
            {
                // Throws if DueDateUTC has Kind Local, because ConvertTimeFromUtc accepts only UTC
                // or unspecified times.
                var localTimeConverted = TimeZoneInfo.ConvertTimeFromUtc(DueDateUTC, desiredTimeZone);
                if (PayrollSource == PayrollSources.GSCDataSource) { return localTimeConverted.ToShortDateString(); }
                return  localTimeConverted.ToShortDateString() + " " + localTimeConverted.ToShortTimeString() + " " + Main.GetTimeZoneAbreviation(desiredTimeZone);
            }
        }
		public TypeJur TJ { get { return new TypeJur(Type, Jurisdiction); } }
		public string FullJurTypeString { get { return Jurisdiction.ToString() + " " + Type.ToString(); } }

        /// <summary>
        /// Every "201" substring in both dates is replaced by "1", so a four-digit year beginning
        /// 201 shrinks to two digits. The payroll date comes from the last transaction.
        /// </summary>
        public string HTMLFriendlyTitle { get { return "You owe " + AmountDue.ToString("c") + " by " + DueDateString.Replace("201", "1") + " for payroll run through " + LastUnderlyingPayment.TransactionDate.ToShortDateString().Replace("201", "1") + ".";} }

        public string HTMLTableExplanation
        {
            get
            {
                StringBuilder answer = new StringBuilder();
                answer.Append("<table >");
                
                foreach (var underlyingTransaction in underlyingTransactions)
                {
		            answer.Append("<tr><td colspan=3>&nbsp;</td></tr>");
		
                    var typeString = " was withheld from ";
                    // Case-insensitive test: a Type containing "withholding" reads "was withheld
                    // from", and any other Type reads "was accrued from".
                    if (!Type.ToLower().Contains("withholding")) { typeString = " was accrued from ";}
                    typeString =  typeString + "taxable wages of " + underlyingTransaction.TaxBase.ToString("c") + " on ";
                    answer.Append("<tr><td width=0px></td><td colspan=2>" + underlyingTransaction.Amount.ToString("c") + typeString + underlyingTransaction.TransactionDate.ToShortDateString() + " and is due on " + underlyingTransaction.DueDate.ToShortDateString() + ".</td></tr>");
                    // The literal {0} stays in the returned string; this property never fills it.
                    answer.Append("<tr><td width=0px></td><td colspan=2>{0}</td></tr>");
                    answer.Append("<tr><td colspan=3>&nbsp;</td>");
					if (underlyingTransaction.Warning != null) {
						 answer.Append("<tr><td width=0px></td><td><font color=Red>" + underlyingTransaction.Warning + "</font></td></tr>"); 
					}
					answer.Append("<tr><td width=20px></td><td colspan=2>");
					answer.Append("<ul>");
                    answer.Append("<li>" + underlyingTransaction.ExplanationFrequency + "</li>");
					// Splits the due-date explanation into two bullet points where the "You must
					// submit payment to Syvetix" sentence begins; the match is exact and
					// case-sensitive.
					answer.Append("<li>" + underlyingTransaction.ExplanationDueDate.Replace("You must submit payment to Syvetix", "</li><li>You must submit payment to Syvetix") + "</li>");
					answer.Append("</ul>");
					answer.Append("</td></tr>");
				}
                answer.Append("</table>");
                return answer.ToString();

            }
        }
        public string HTMLListExplanation
        {
            get
            {
                StringBuilder answer = new StringBuilder();
                answer.Append("<ul><br>");
                foreach (var underlyingTransaction in underlyingTransactions)
                {
					// Unlike the table form, this wording always says "accrued", whatever the
					// Type.
					answer.Append("<li>" + underlyingTransaction.Amount.ToString("c") + " was accrued from pay on " + underlyingTransaction.TransactionDate.ToShortDateString() + " and is due on " + underlyingTransaction.DueDate.ToShortDateString() + ".");
					answer.Append("<table>");
					if (underlyingTransaction.Warning != null) {
						answer.Append("<tr><td width=20px></td><td><font color=Red><i>" + underlyingTransaction.Warning + "</i></font></td></tr>");
					}
					answer.Append("<tr><td width=20px></td><td><i>" + underlyingTransaction.ExplanationFrequency + "</i></td></tr>");
					answer.Append("<tr><td width=20px></td><td><i>" + underlyingTransaction.ExplanationDueDate + "</i></td></tr>");
					answer.Append("</table>");
				}
				answer.Append("</li><br>");
				answer.Append("</ul>");
				return answer.ToString();

			}
		}
        public DateTime DueDateUTC { get { return dueDateUTC; } set {dueDateUTC = value; } }
        /// <summary>
        /// Sum of all transaction amounts, and 0 when the list is empty; for example, 100.25 and
        /// 49.75 give 150.00.
        /// </summary>
        public decimal AmountDue { get 
        {
            decimal totalTax = 0;
            foreach (var ut in underlyingTransactions)
            {
                totalTax += ut.Amount;
            } 
            return totalTax;
            } 
        }

        private DateTime dueDateUTC;
		/// <summary>
		/// Reads FirstUnderlyingPayment, which is null for an empty list, so this property and Type
		/// throw NullReferenceException until a transaction is added.
		/// </summary>
		public string Jurisdiction { get { return FirstUnderlyingPayment.TJ.Jurisdiction; } }
		public string Type { get { return FirstUnderlyingPayment.TJ.Type; } }
		public EPaymentDeadline(TimeZoneInfo desiredTimeZone) : this() { this.desiredTimeZone = desiredTimeZone; }
        public TaxWithheldTransaction FirstUnderlyingPayment { get { if (underlyingTransactions.Count == 0) { return null; } return underlyingTransactions[0]; } }
        public TaxWithheldTransaction LastUnderlyingPayment { get { if (underlyingTransactions.Count == 0) { return null; } return underlyingTransactions[underlyingTransactions.Count-1]; } }

		public EPaymentDeadline(DateTime DueDate, TimeZoneInfo desiredTimeZone) : this() { DueDateUTC = DueDate; this.desiredTimeZone = desiredTimeZone; }
		
		
		public bool HasWarnings
		{
			get 
			{
				foreach (var payrollItemTransaction in underlyingTransactions)
				{
					if (payrollItemTransaction.Warning != null) { return true; }
				}
				return false;
			}
		}

        /// <summary>
        /// Orders deadlines by UTC due date alone, so a sort puts the earliest first. Equal dates
        /// compare as 0 regardless of amount or type.
        /// </summary>
        public int CompareTo(EPaymentDeadline other)
        {
            return DueDateUTC.CompareTo(other.DueDateUTC);
        }
    }
}
