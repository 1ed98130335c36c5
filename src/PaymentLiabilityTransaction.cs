/*
 * Carries one payment or liability transaction as public fields: its TypeJur, check date, amount,
 * balance, tax base and a special-liability flag.
 */
using System;

namespace Syvetix.EFP.DeadlineCalculator
{
    public class PaymentLiabilityTransaction
    {
        public TypeJur PK;
        public DateTime CheckDate;
        public decimal Amount;
        public decimal Balance;
        public decimal TaxBase;
        public bool SpecialLiabilityIndicator;

        /// <summary>
        /// The special-liability flag defaults to false when omitted.
        /// </summary>
        public PaymentLiabilityTransaction(TypeJur pk, DateTime checkDate, decimal amount, decimal balance, decimal taxBase, bool specialLiabilityIndicator = false)
        {
            PK = pk;
            CheckDate = checkDate;
            Amount = amount;
            Balance = balance;
            TaxBase = taxBase;
            SpecialLiabilityIndicator = specialLiabilityIndicator;
        }
    }
}
