/*
 * Holds one result row describing an e-filing: its integer id, jurisdiction, type, an optional
 * form name and a default frequency. LINQ to SQL fills it through the private fields named in each
 * ColumnAttribute Storage, and each setter stores only a value that differs from the current one.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Data;
using System.Linq.Expressions;
using Syvetix.EFP.DeadlineCalculator.Data.Atlas;

namespace Syvetix.EFP.DeadlineCalculator.Data.Atlas
{
	public class GetEFilingsResult
	{	
		private int _AtlasEFilingID;
		
		private string _Jurisdiction;
		
		private string _Type;
		
		/// <summary>
		/// This is the only column here without NOT NULL, so FormName may be null while the other
		/// strings are always set when read from the database.
		/// </summary>
		private string _FormName;
		
		/// <summary>
		/// Allows up to 500 characters, the widest column in the row.
		/// </summary>
		private string _DefaultFrequency;
		
		public GetEFilingsResult()
		{
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AtlasEFilingID", DbType="Int NOT NULL")]
		public int AtlasEFilingID
		{
			get
			{
				return this._AtlasEFilingID;
			}
			set
			{
				if ((this._AtlasEFilingID != value))
				{
					this._AtlasEFilingID = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Jurisdiction", DbType="VarChar(100) NOT NULL", CanBeNull=false)]
		public string Jurisdiction
		{
			get
			{
				return this._Jurisdiction;
			}
			set
			{
				if ((this._Jurisdiction != value))
				{
					this._Jurisdiction = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Type", DbType="VarChar(50) NOT NULL", CanBeNull=false)]
		public string Type
		{
			get
			{
				return this._Type;
			}
			set
			{
				if ((this._Type != value))
				{
					this._Type = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FormName", DbType="VarChar(300)")]
		public string FormName
		{
			get
			{
				return this._FormName;
			}
			set
			{
				if ((this._FormName != value))
				{
					this._FormName = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DefaultFrequency", DbType="VarChar(500) NOT NULL", CanBeNull=false)]
		public string DefaultFrequency
		{
			get
			{
				return this._DefaultFrequency;
			}
			set
			{
				if ((this._DefaultFrequency != value))
				{
					this._DefaultFrequency = value;
				}
			}
		}
	}
}
