#pragma warning disable 1591

namespace Syvetix.EFP.DeadlineCalculator.Data.Atlas
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.EFPSpecStatus")]
	public partial class EFPSpecStatus
	{
		
		private int _AtlasEfilingID;
		
		private int _EFPSpecID;
		
		private System.Nullable<int> _GSCSpecID;
		
		private string _Name;
		
		private string _Jurisdiction;
		
		private string _Type;
		
		private System.Nullable<System.DateTime> _LastPTSUpdateTimeUTC;
		
		private System.Nullable<System.DateTime> _LastGSCUpdateTimeUTC;

		private System.Nullable<System.DateTime> _LastWorkSpaceCheckUTC;
		
		private string _LastWorkSpaceResult;
		
		private System.Nullable<int> _LastWorkSpaceID;
		
		private System.Nullable<int> _LastWorkSpaceFileHistID;
		
		private System.Nullable<System.DateTime> _LastStaticCheckUTC;
		
		private string _LastStaticResult;

		private System.Nullable<bool> _ValidateNow;
		
		#region Extensibility Method Definitions
		partial void OnCreated();
		partial void OnAtlasEfilingIDChanging(int value);
		partial void OnAtlasEfilingIDChanged();
		partial void OnEFPSpecIDChanging(int value);
		partial void OnEFPSpecIDChanged();
		partial void OnGSCSpecIDChanging(System.Nullable<int> value);
		partial void OnGSCSpecIDChanged();
		partial void OnNameChanging(string value);
		partial void OnNameChanged();
		partial void OnJurisdictionChanging(string value);
		partial void OnJurisdictionChanged();
		partial void OnTypeChanging(string value);
		partial void OnTypeChanged();
		partial void OnLastPTSUpdateTimeUTCChanging(System.Nullable<System.DateTime> value);
		partial void OnLastPTSUpdateTimeUTCChanged();
		partial void OnLastGSCUpdateTimeUTCChanging(System.Nullable<System.DateTime> value);
		partial void OnLastGSCUpdateTimeUTCChanged();
		partial void OnLastWorkSpaceCheckUTCChanging(System.Nullable<System.DateTime> value);
		partial void OnLastWorkSpaceCheckUTCChanged();
		partial void OnLastWorkSpaceResultChanging(string value);
		partial void OnLastWorkSpaceResultChanged();
		partial void OnLastWorkSpaceIDChanging(System.Nullable<int> value);
		partial void OnLastWorkSpaceIDChanged();
		partial void OnLastWorkSpaceFileHistIDChanging(System.Nullable<int> value);
		partial void OnLastWorkSpaceFileHistIDChanged();
		partial void OnLastStaticCheckUTCChanging(System.Nullable<System.DateTime> value);
		partial void OnLastStaticCheckUTCChanged();
		partial void OnLastStaticResultChanging(string value);
		partial void OnLastStaticResultChanged();
		partial void OnValidateNowChanging(System.Nullable<bool> value);
		partial void OnValidateNowChanged();
		#endregion
		
		public EFPSpecStatus()
		{
			OnCreated();
		}
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AtlasEfilingID", DbType="Int NOT NULL")]
		public int AtlasEfilingID
		{
			get
			{
				return this._AtlasEfilingID;
			}
			set
			{
				if ((this._AtlasEfilingID != value))
				{
					this.OnAtlasEfilingIDChanging(value);
					this._AtlasEfilingID = value;
					this.OnAtlasEfilingIDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_EFPSpecID", DbType="Int NOT NULL")]
		public int EFPSpecID
		{
			get
			{
				return this._EFPSpecID;
			}
			set
			{
				if ((this._EFPSpecID != value))
				{
					this.OnEFPSpecIDChanging(value);
					this._EFPSpecID = value;
					this.OnEFPSpecIDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_GSCSpecID", DbType="Int")]
		public System.Nullable<int> GSCSpecID
		{
			get
			{
				return this._GSCSpecID;
			}
			set
			{
				if ((this._GSCSpecID != value))
				{
					this.OnGSCSpecIDChanging(value);
					this._GSCSpecID = value;
					this.OnGSCSpecIDChanged();
				}
			}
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
					this.OnNameChanging(value);
					this._Name = value;
					this.OnNameChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Jurisdiction", DbType="VarChar(100)")]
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
					this.OnJurisdictionChanging(value);
					this._Jurisdiction = value;
					this.OnJurisdictionChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Type", DbType="VarChar(50)")]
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
					this.OnTypeChanging(value);
					this._Type = value;
					this.OnTypeChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_LastPTSUpdateTimeUTC", DbType="DateTime")]
		public System.Nullable<System.DateTime> LastPTSUpdateTimeUTC
		{
			get
			{
				return this._LastPTSUpdateTimeUTC;
			}
			set
			{
				if ((this._LastPTSUpdateTimeUTC != value))
				{
					this.OnLastPTSUpdateTimeUTCChanging(value);
					this._LastPTSUpdateTimeUTC = value;
					this.OnLastPTSUpdateTimeUTCChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_LastGSCUpdateTimeUTC", DbType="DateTime")]
		public System.Nullable<System.DateTime> LastGSCUpdateTimeUTC
		{
			get
			{
				return this._LastGSCUpdateTimeUTC;
			}
			set
			{
				if ((this._LastGSCUpdateTimeUTC != value))
				{
					this.OnLastGSCUpdateTimeUTCChanging(value);
					this._LastGSCUpdateTimeUTC = value;
					this.OnLastGSCUpdateTimeUTCChanged();
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_LastWorkSpaceCheckUTC", DbType="DateTime")]
		public System.Nullable<System.DateTime> LastWorkSpaceCheckUTC
		{
			get
			{
				return this._LastWorkSpaceCheckUTC;
			}
			set
			{
				if ((this._LastWorkSpaceCheckUTC != value))
				{
					this.OnLastWorkSpaceCheckUTCChanging(value);
					this._LastWorkSpaceCheckUTC = value;
					this.OnLastWorkSpaceCheckUTCChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_LastWorkSpaceResult", DbType="VarChar(MAX)")]
		public string LastWorkSpaceResult
		{
			get
			{
				return this._LastWorkSpaceResult;
			}
			set
			{
				if ((this._LastWorkSpaceResult != value))
				{
					this.OnLastWorkSpaceResultChanging(value);
					this._LastWorkSpaceResult = value;
					this.OnLastWorkSpaceResultChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_LastWorkSpaceID", DbType="Int")]
		public System.Nullable<int> LastWorkSpaceID
		{
			get
			{
				return this._LastWorkSpaceID;
			}
			set
			{
				if ((this._LastWorkSpaceID != value))
				{
					this.OnLastWorkSpaceIDChanging(value);
					this._LastWorkSpaceID = value;
					this.OnLastWorkSpaceIDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_LastWorkSpaceFileHistID", DbType="Int")]
		public System.Nullable<int> LastWorkSpaceFileHistID
		{
			get
			{
				return this._LastWorkSpaceFileHistID;
			}
			set
			{
				if ((this._LastWorkSpaceFileHistID != value))
				{
					this.OnLastWorkSpaceFileHistIDChanging(value);
					this._LastWorkSpaceFileHistID = value;
					this.OnLastWorkSpaceFileHistIDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_LastStaticCheckUTC", DbType="DateTime")]
		public System.Nullable<System.DateTime> LastStaticCheckUTC
		{
			get
			{
				return this._LastStaticCheckUTC;
			}
			set
			{
				if ((this._LastStaticCheckUTC != value))
				{
					this.OnLastStaticCheckUTCChanging(value);
					this._LastStaticCheckUTC = value;
					this.OnLastStaticCheckUTCChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_LastStaticResult", DbType="VarChar(MAX)")]
		public string LastStaticResult
		{
			get
			{
				return this._LastStaticResult;
			}
			set
			{
				if ((this._LastStaticResult != value))
				{
					this.OnLastStaticResultChanging(value);
					this._LastStaticResult = value;
					this.OnLastStaticResultChanged();
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ValidateNow", DbType="Bit")]
		public System.Nullable<bool> ValidateNow
		{
			get
			{
				return this._ValidateNow;
			}
			set
			{
				if ((this._ValidateNow != value))
				{
					this.OnValidateNowChanging(value);
					this._ValidateNow = value;
					this.OnValidateNowChanged();
				}
			}
		}
	}

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.ManualEPaymentInstructions")]
	public partial class ManualEPaymentInstruction : INotifyPropertyChanging, INotifyPropertyChanged
	{
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _EPaymentInstructionID;
		
		private int _AtlasEPaymentID;
		
		private int _StepNumber;
		
		private string _InstructionHTML;
		
		#region Extensibility Method Definitions
		partial void OnLoaded();
		partial void OnValidate(System.Data.Linq.ChangeAction action);
		partial void OnCreated();
		partial void OnEPaymentInstructionIDChanging(int value);
		partial void OnEPaymentInstructionIDChanged();
		partial void OnAtlasEPaymentIDChanging(int value);
		partial void OnAtlasEPaymentIDChanged();
		partial void OnStepNumberChanging(int value);
		partial void OnStepNumberChanged();
		partial void OnInstructionHTMLChanging(string value);
		partial void OnInstructionHTMLChanged();
		#endregion
		
		public ManualEPaymentInstruction()
		{
			OnCreated();
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_EPaymentInstructionID", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		public int EPaymentInstructionID
		{
			get
			{
				return this._EPaymentInstructionID;
			}
			set
			{
				if ((this._EPaymentInstructionID != value))
				{
					this.OnEPaymentInstructionIDChanging(value);
					this.SendPropertyChanging();
					this._EPaymentInstructionID = value;
					this.SendPropertyChanged("EPaymentInstructionID");
					this.OnEPaymentInstructionIDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AtlasEPaymentID", DbType="Int NOT NULL")]
		public int AtlasEPaymentID
		{
			get
			{
				return this._AtlasEPaymentID;
			}
			set
			{
				if ((this._AtlasEPaymentID != value))
				{
					this.OnAtlasEPaymentIDChanging(value);
					this.SendPropertyChanging();
					this._AtlasEPaymentID = value;
					this.SendPropertyChanged("AtlasEPaymentID");
					this.OnAtlasEPaymentIDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_StepNumber", DbType="Int NOT NULL")]
		public int StepNumber
		{
			get
			{
				return this._StepNumber;
			}
			set
			{
				if ((this._StepNumber != value))
				{
					this.OnStepNumberChanging(value);
					this.SendPropertyChanging();
					this._StepNumber = value;
					this.SendPropertyChanged("StepNumber");
					this.OnStepNumberChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_InstructionHTML", DbType="VarChar(5000)")]
		public string InstructionHTML
		{
			get
			{
				return this._InstructionHTML;
			}
			set
			{
				if ((this._InstructionHTML != value))
				{
					this.OnInstructionHTMLChanging(value);
					this.SendPropertyChanging();
					this._InstructionHTML = value;
					this.SendPropertyChanged("InstructionHTML");
					this.OnInstructionHTMLChanged();
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.ManualEFilingInstructions")]
	public partial class ManualEFilingInstruction : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _EFilingInstructionID;
		
		private int _AtlasEFilingID;
		
		private int _StepNumber;
		
		private string _InstructionHTML;
		
		#region Extensibility Method Definitions
		partial void OnLoaded();
		partial void OnValidate(System.Data.Linq.ChangeAction action);
		partial void OnCreated();
		partial void OnEFilingInstructionIDChanging(int value);
		partial void OnEFilingInstructionIDChanged();
		partial void OnAtlasEFilingIDChanging(int value);
		partial void OnAtlasEFilingIDChanged();
		partial void OnStepNumberChanging(int value);
		partial void OnStepNumberChanged();
		partial void OnInstructionHTMLChanging(string value);
		partial void OnInstructionHTMLChanged();
		#endregion
		
		public ManualEFilingInstruction()
		{
			OnCreated();
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_EFilingInstructionID", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		public int EFilingInstructionID
		{
			get
			{
				return this._EFilingInstructionID;
			}
			set
			{
				if ((this._EFilingInstructionID != value))
				{
					this.OnEFilingInstructionIDChanging(value);
					this.SendPropertyChanging();
					this._EFilingInstructionID = value;
					this.SendPropertyChanged("EFilingInstructionID");
					this.OnEFilingInstructionIDChanged();
				}
			}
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
					this.OnAtlasEFilingIDChanging(value);
					this.SendPropertyChanging();
					this._AtlasEFilingID = value;
					this.SendPropertyChanged("AtlasEFilingID");
					this.OnAtlasEFilingIDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_StepNumber", DbType="Int NOT NULL")]
		public int StepNumber
		{
			get
			{
				return this._StepNumber;
			}
			set
			{
				if ((this._StepNumber != value))
				{
					this.OnStepNumberChanging(value);
					this.SendPropertyChanging();
					this._StepNumber = value;
					this.SendPropertyChanged("StepNumber");
					this.OnStepNumberChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_InstructionHTML", DbType="VarChar(5000)")]
		public string InstructionHTML
		{
			get
			{
				return this._InstructionHTML;
			}
			set
			{
				if ((this._InstructionHTML != value))
				{
					this.OnInstructionHTMLChanging(value);
					this.SendPropertyChanging();
					this._InstructionHTML = value;
					this.SendPropertyChanged("InstructionHTML");
					this.OnInstructionHTMLChanged();
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.ReportingJurisdictionMapping")]
	public partial class ReportingJurisdictionMapping : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private string _Jurisdiction;
		
		private string _ReportingJurisdiction;
		
		private string _PSDCode;
		
		#region Extensibility Method Definitions
		partial void OnLoaded();
		partial void OnValidate(System.Data.Linq.ChangeAction action);
		partial void OnCreated();
		partial void OnJurisdictionChanging(string value);
		partial void OnJurisdictionChanged();
		partial void OnReportingJurisdictionChanging(string value);
		partial void OnReportingJurisdictionChanged();
		partial void OnPSDCodeChanging(string value);
		partial void OnPSDCodeChanged();
		#endregion
		
		public ReportingJurisdictionMapping()
		{
			OnCreated();
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Jurisdiction", DbType="VarChar(100) NOT NULL", CanBeNull=false, IsPrimaryKey=true)]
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
					this.OnJurisdictionChanging(value);
					this.SendPropertyChanging();
					this._Jurisdiction = value;
					this.SendPropertyChanged("Jurisdiction");
					this.OnJurisdictionChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ReportingJurisdiction", DbType="VarChar(100) NOT NULL", CanBeNull=false)]
		public string ReportingJurisdiction
		{
			get
			{
				return this._ReportingJurisdiction;
			}
			set
			{
				if ((this._ReportingJurisdiction != value))
				{
					this.OnReportingJurisdictionChanging(value);
					this.SendPropertyChanging();
					this._ReportingJurisdiction = value;
					this.SendPropertyChanged("ReportingJurisdiction");
					this.OnReportingJurisdictionChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PSDCode", DbType="VarChar(6)")]
		public string PSDCode
		{
			get
			{
				return this._PSDCode;
			}
			set
			{
				if ((this._PSDCode != value))
				{
					this.OnPSDCodeChanging(value);
					this.SendPropertyChanging();
					this._PSDCode = value;
					this.SendPropertyChanged("PSDCode");
					this.OnPSDCodeChanged();
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.SpecFields")]
	public partial class SpecField : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private string _FieldType;
		
		private string _FieldName;
		
		#region Extensibility Method Definitions
		partial void OnLoaded();
		partial void OnValidate(System.Data.Linq.ChangeAction action);
		partial void OnCreated();
		partial void OnFieldTypeChanging(string value);
		partial void OnFieldTypeChanged();
		partial void OnFieldNameChanging(string value);
		partial void OnFieldNameChanged();
		#endregion
		
		public SpecField()
		{
			OnCreated();
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FieldType", DbType="VarChar(20) NOT NULL", CanBeNull=false, IsPrimaryKey=true)]
		public string FieldType
		{
			get
			{
				return this._FieldType;
			}
			set
			{
				if ((this._FieldType != value))
				{
					this.OnFieldTypeChanging(value);
					this.SendPropertyChanging();
					this._FieldType = value;
					this.SendPropertyChanged("FieldType");
					this.OnFieldTypeChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FieldName", DbType="VarChar(50) NOT NULL", CanBeNull=false, IsPrimaryKey=true)]
		public string FieldName
		{
			get
			{
				return this._FieldName;
			}
			set
			{
				if ((this._FieldName != value))
				{
					this.OnFieldNameChanging(value);
					this.SendPropertyChanging();
					this._FieldName = value;
					this.SendPropertyChanged("FieldName");
					this.OnFieldNameChanged();
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Form940ReductionRates")]
	public partial class Form940ReductionRate : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private string _State;
		
		private int _Year;
		
		private decimal _ReductionRate;
		
		#region Extensibility Method Definitions
		partial void OnLoaded();
		partial void OnValidate(System.Data.Linq.ChangeAction action);
		partial void OnCreated();
		partial void OnStateChanging(string value);
		partial void OnStateChanged();
		partial void OnYearChanging(int value);
		partial void OnYearChanged();
		partial void OnReductionRateChanging(decimal value);
		partial void OnReductionRateChanged();
		#endregion
		
		public Form940ReductionRate()
		{
			OnCreated();
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_State", DbType="VarChar(50) NOT NULL", CanBeNull=false, IsPrimaryKey=true)]
		public string State
		{
			get
			{
				return this._State;
			}
			set
			{
				if ((this._State != value))
				{
					this.OnStateChanging(value);
					this.SendPropertyChanging();
					this._State = value;
					this.SendPropertyChanged("State");
					this.OnStateChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Year", DbType="Int NOT NULL", IsPrimaryKey=true)]
		public int Year
		{
			get
			{
				return this._Year;
			}
			set
			{
				if ((this._Year != value))
				{
					this.OnYearChanging(value);
					this.SendPropertyChanging();
					this._Year = value;
					this.SendPropertyChanged("Year");
					this.OnYearChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ReductionRate", DbType="Decimal(5,3) NOT NULL")]
		public decimal ReductionRate
		{
			get
			{
				return this._ReductionRate;
			}
			set
			{
				if ((this._ReductionRate != value))
				{
					this.OnReductionRateChanging(value);
					this.SendPropertyChanging();
					this._ReductionRate = value;
					this.SendPropertyChanged("ReductionRate");
					this.OnReductionRateChanged();
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}
}
#pragma warning restore 1591
