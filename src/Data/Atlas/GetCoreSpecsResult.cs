/*
 * Holds one result row describing a spec: its id, name and creator type, two binary payloads, a
 * nullable primary flag and four NOT NULL build flags. LINQ to SQL fills the row by writing the
 * private fields named in each ColumnAttribute Storage, so the setters are reached only from other
 * code. Every setter stores a value only when it differs from the current one and raises no
 * notification.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Data;
using System.Linq.Expressions;
using Syvetix.EFP.DeadlineCalculator.Data.Atlas;

namespace Syvetix.EFP.DeadlineCalculator.Data.Atlas
{
	public class GetCoreSpecsResult
	{
		private int _SpecID;
		
		private string _Name;
		
		private string _CreatorType;
		
		/// <summary>
		/// Mapped to an Image column without NOT NULL, so it may be null when the row carries no
		/// data.
		/// </summary>
		private System.Data.Linq.Binary _File;
		
		private System.Data.Linq.Binary _PDFTemplate;
		
		/// <summary>
		/// Nullable because its Bit column allows NULL, while the four build flags below always
		/// arrive as true or false.
		/// </summary>
		private System.Nullable<bool> _IsPrimary;
		
		private bool _BuildForGO;
		
		private bool _BuildForDMF;
		
		private bool _BuildForGSC;
		
		private bool _BuildForADP;
		
		public GetCoreSpecsResult()
		{
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SpecID", DbType="Int NOT NULL")]
		public int SpecID
		{
			get
			{
				return this._SpecID;
			}
			set
			{
				if ((this._SpecID != value))
				{
					this._SpecID = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Name", DbType="VarChar(50) NOT NULL", CanBeNull=false)]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CreatorType", DbType="VarChar(50) NOT NULL", CanBeNull=false)]
		public string CreatorType
		{
			get
			{
				return this._CreatorType;
			}
			set
			{
				if ((this._CreatorType != value))
				{
					this._CreatorType = value;
				}
			}
		}
		
		/// <summary>
		/// The column name is written in brackets so that it is quoted as an identifier in the
		/// generated SQL.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="[File]", Storage="_File", DbType="Image")]
		public System.Data.Linq.Binary File
		{
			get
			{
				return this._File;
			}
			set
			{
				if ((this._File != value))
				{
					this._File = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PDFTemplate", DbType="Image")]
		public System.Data.Linq.Binary PDFTemplate
		{
			get
			{
				return this._PDFTemplate;
			}
			set
			{
				if ((this._PDFTemplate != value))
				{
					this._PDFTemplate = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IsPrimary", DbType="Bit")]
		public System.Nullable<bool> IsPrimary
		{
			get
			{
				return this._IsPrimary;
			}
			set
			{
				// The comparison is lifted over nullable values, so moving from null to false or
				// to true counts as a change and is stored.
				if ((this._IsPrimary != value))
				{
					this._IsPrimary = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_BuildForGO", DbType="Bit NOT NULL")]
		public bool BuildForGO
		{
			get
			{
				return this._BuildForGO;
			}
			set
			{
				if ((this._BuildForGO != value))
				{
					this._BuildForGO = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_BuildForDMF", DbType="Bit NOT NULL")]
		public bool BuildForDMF
		{
			get
			{
				return this._BuildForDMF;
			}
			set
			{
				if ((this._BuildForDMF != value))
				{
					this._BuildForDMF = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_BuildForGSC", DbType="Bit NOT NULL")]
		public bool BuildForGSC
		{
			get
			{
				return this._BuildForGSC;
			}
			set
			{
				if ((this._BuildForGSC != value))
				{
					this._BuildForGSC = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_BuildForADP", DbType="Bit NOT NULL")]
		public bool BuildForADP
		{
			get
			{
				return this._BuildForADP;
			}
			set
			{
				if ((this._BuildForADP != value))
				{
					this._BuildForADP = value;
				}
			}
		}
	}
}
