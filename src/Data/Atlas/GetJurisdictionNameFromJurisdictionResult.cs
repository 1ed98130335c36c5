/*
 * Holds a single nullable text value, Name, of up to 50 characters, filled by LINQ to SQL through
 * the _Name field; the setter stores only a differing value.
 */
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Data;
using System.Linq.Expressions;
using Syvetix.EFP.DeadlineCalculator.Data.Atlas;

namespace Syvetix.EFP.DeadlineCalculator.Data.Atlas
{
	public class GetJurisdictionNameFromJurisdictionResult
	{
		private string _Name;
		
		public GetJurisdictionNameFromJurisdictionResult()
		{
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Name", DbType="VarChar(50)")]
		public string Name
		{
			get
			{
				return this._Name;
			}
			set
			{
				if ((this._Name != value))
				{
					this._Name = value;
				}
			}
		}
	}
}
