/*
 * Holds one result row with two text columns, each VarChar(50) NOT NULL. LINQ to SQL fills the row
 * through the private fields named in each ColumnAttribute Storage, writing them directly rather
 * than calling the setters. The setters store a value only when it differs and raise no change
 * notification, so the class is a plain value holder.
 */
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Data;
using System.Linq.Expressions;
using Syvetix.EFP.DeadlineCalculator.Data.Atlas;

namespace Syvetix.EFP.DeadlineCalculator.Data.Atlas
{
	public class GetConvenienceFeeResult
	{
		private string _EFTConvenienceFee;
		
		private string _CreditCardConvenienceFee;
		
		public GetConvenienceFeeResult()
		{
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_EFTConvenienceFee", DbType="VarChar(50) NOT NULL", CanBeNull=false)]
		public string EFTConvenienceFee
		{
			get
			{
				return this._EFTConvenienceFee;
			}
			set
			{
				if ((this._EFTConvenienceFee != value))
				{
					this._EFTConvenienceFee = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CreditCardConvenienceFee", DbType="VarChar(50) NOT NULL", CanBeNull=false)]
		public string CreditCardConvenienceFee
		{
			get
			{
				return this._CreditCardConvenienceFee;
			}
			set
			{
				if ((this._CreditCardConvenienceFee != value))
				{
					this._CreditCardConvenienceFee = value;
				}
			}
		}
	}
}
