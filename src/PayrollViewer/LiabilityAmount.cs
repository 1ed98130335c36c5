/*
 * Wraps a decimal amount that formats as en-US currency and converts implicitly to a string or
 * decimal.
 */
using System.Globalization;

namespace Syvetix.EFP.DeadlineCalculator.PayrollViewer
{
    public class LiabilityAmount
    {
        public decimal Amount;
        public CultureInfo CurrencyCulture;
        public LiabilityAmount()
        {
            CurrencyCulture = new CultureInfo("en-US");
        }
        public LiabilityAmount(decimal amount) : this()
        {
            Amount = amount;
        }
        /// <summary>
        /// For example, 1234.5 formats as $1,234.50 under en-US.
        /// </summary>
        public override string ToString()
        {
            // Simply returns the amount, pre-formatted.
            return (Amount.ToString("c", CurrencyCulture));
        }
        /// <summary>
        /// Lets the amount be used where a string is expected, giving the formatted currency text.
        /// </summary>
        public static implicit operator string(LiabilityAmount la)
        {
            return (la.ToString());
        }
        public static implicit operator decimal(LiabilityAmount la)
        {
            return (la.Amount);
        }

    }
}
