/*
 * Holds a single text value, Regex, of up to 100 characters and never null in the database; it is
 * kept as a plain string, and nothing here compiles or applies it.
 */
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Data;
using System.Linq.Expressions;
using Syvetix.EFP.DeadlineCalculator.Data.Atlas;

namespace Syvetix.EFP.DeadlineCalculator.Data.Atlas
{
	public class GetStateEINRegExResult
	{
		private string _Regex;
		
		public GetStateEINRegExResult()
		{
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Regex", DbType="VarChar(100) NOT NULL", CanBeNull=false)]
		public string Regex
		{
			get
			{
				return this._Regex;
			}
			set
			{
				if ((this._Regex != value))
				{
					this._Regex = value;
				}
			}
		}
	}
}
