/*
 * Holds a single nullable text value of up to 50 characters, exposed as Column1 and filled by LINQ
 * to SQL through the _Column1 field; the setter stores only a differing value.
 */
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Data;
using System.Linq.Expressions;
using Syvetix.EFP.DeadlineCalculator.Data.Atlas;

namespace Syvetix.EFP.DeadlineCalculator.Data.Atlas
{
	public class GetLocalJurisdictionNameFromLocalJurisdictionResult
	{
		private string _Column1;
		
		public GetLocalJurisdictionNameFromLocalJurisdictionResult()
		{
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="", Storage="_Column1", DbType="VarChar(50)")]
		public string Column1
		{
			get
			{
				return this._Column1;
			}
			set
			{
				if ((this._Column1 != value))
				{
					this._Column1 = value;
				}
			}
		}
	}
}
