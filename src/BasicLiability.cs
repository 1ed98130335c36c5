/*
 * Represents one payroll liability entry keyed by a TypeJur, a check date, a liability amount and
 * subject wages. Equality and hashing look only at jurisdiction, type and check date. Ordering
 * runs by date, then TypeJur, then wages, then amount. Payroll viewers use that ordering to
 * binary-search sorted lists with probe entries, and use + to merge rows that share a date and
 * TypeJur.
 */
using System;
using System.Linq;

namespace Syvetix.EFP.DeadlineCalculator
{
    public class BasicLiability : IEquatable<BasicLiability>, IEquatable<TypeJur>, IComparable<BasicLiability>, IComparable<DateTime>
    {
        #region Properties
        public TypeJur PK { get; set; }
        public DateTime CheckDate { get; set; }
        /// <summary>
        /// Yields null when PK is unset instead of throwing, so probe entries built without a key
        /// can still be compared.
        /// </summary>
        public string Jurisdiction { get { return PK != null ? PK.Jurisdiction : null; } }
        public string Type { get { return PK != null ? PK.Type : null; } }
        public decimal LiabilityAmount { get; set; }
        public decimal SubjectWages { get; set; }
        #endregion
        #region Constructors
        public BasicLiability()
        {
        }
        public BasicLiability(TypeJur pk, DateTime checkDate, decimal liabilityAmount, decimal subjectWages)
        {
            PK = pk;
            CheckDate = checkDate;
            LiabilityAmount = liabilityAmount;
            SubjectWages = subjectWages;
        }
        public BasicLiability(DateTime date, string jurisdiction, string type, decimal liabilityAmount, decimal subjectWages)
        {
            CheckDate = date;
            PK = new TypeJur(type, jurisdiction);
            LiabilityAmount = liabilityAmount;
            SubjectWages = subjectWages;
        }
        #endregion
        #region Operators
        /// <summary>
        /// Merges two entries with the same date, jurisdiction and type: amounts add and wages take
        /// the larger value. For example, 100 with wages 1,000 plus 50 with wages 1,200 gives 150
        /// with wages 1,200. The result is a new object keyed and dated from the left operand, and
        /// mismatched keys throw.
        /// </summary>
        public static BasicLiability operator +(BasicLiability liability1, BasicLiability liability2)
        {
            if (liability1.Equals(liability2))
            {
                return (new BasicLiability(liability1.CheckDate, liability1.Jurisdiction, liability1.Type, liability1.LiabilityAmount + liability2.LiabilityAmount, Math.Max(liability1.SubjectWages, liability2.SubjectWages)));
            }
            else
                throw new Exception("You cannot add to Liabilities together unless their Date, Jurisdiction, Type, and SubType match.");
        }
        /// <summary>
        /// Two nulls are equal and a single null is not; otherwise Equals decides, ignoring amounts
        /// and wages.
        /// </summary>
        public static bool operator ==(BasicLiability liability1, BasicLiability liability2)
        {
            if (object.ReferenceEquals(liability1, null))
                return (object.ReferenceEquals(liability2, null));
            if (object.ReferenceEquals(liability2, null))
                return false;
            return (liability1.Equals(liability2));
        }
        public static bool operator !=(BasicLiability liability1, BasicLiability liability2)
        {
            return (!(liability1 == liability2));
        }
        #endregion
        #region Methods
        /// <summary>
        /// Both bounds are inclusive, so an entry dated exactly on beginDate or endDate counts.
        /// </summary>
        public bool IsBetween(DateTime beginDate, DateTime endDate)
        {
            return (beginDate <= CheckDate && CheckDate <= endDate);
        }
        #endregion
        #region IEquatable<BasicLiability> Members
        /// <summary>
        /// A TypeJur argument is compared on jurisdiction and type only, a BasicLiability also on
        /// check date, and anything else is unequal.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is TypeJur)
            {
                return (Equals((TypeJur)obj));
            }
            else if (obj is BasicLiability)
            {
                return (Equals((BasicLiability)obj));
            }
            return false;
        }
        public override string ToString()
        {
            return (string.Format("J:{0} T:{1} D:{2} L:{3} W:{4}", Jurisdiction ?? "(null)", Type ?? "(null)", CheckDate.ToShortDateString(), LiabilityAmount.ToString("c"), SubjectWages.ToString("c")));
        }
        public override int GetHashCode()
        {
            // Built from the fields Equals compares, so equal entries share a hash code.
            return (string.Format("J:{0} T:{1} D:{2}", Jurisdiction, Type, CheckDate.Ticks).GetHashCode());
        }
        public bool Equals(BasicLiability other)
        {
            return (Jurisdiction == other.Jurisdiction
                && Type == other.Type
                && CheckDate == other.CheckDate);
        }
        #endregion
        #region IEquatable<TypeJur> Members

        public bool Equals(TypeJur other)
        {
            return (Jurisdiction == other.Jurisdiction
                && Type == other.Type);
        }

        #endregion
        #region IComparable<BasicLiability> Members

        /// <summary>
        /// Orders by check date first, so a list sorted with this method is chronological; ties
        /// fall back to PK's own ordering, then wages, then amount. The lowest-value probes built
        /// by the payroll viewers depend on wages coming before amount here.
        /// </summary>
        public int CompareTo(BasicLiability other)
        {
            if (CheckDate != other.CheckDate)
                return (CheckDate.CompareTo(other.CheckDate));
            if (PK.CompareTo(other.PK) != 0)
                return (PK.CompareTo(other.PK));
            if (SubjectWages != other.SubjectWages)
                return (SubjectWages.CompareTo(other.SubjectWages));
            return (LiabilityAmount.CompareTo(other.LiabilityAmount));
        }

        #endregion
        #region IComparable<DateTime> Members

        public int CompareTo(DateTime other)
        {
            // Wraps the date in a probe entry with null jurisdiction and type and amounts of -1;
            // when the dates differ, the result is plain date order.
            return (this.CompareTo(new BasicLiability(other, null, null, -1, -1)));
        }

        #endregion

    }
}
