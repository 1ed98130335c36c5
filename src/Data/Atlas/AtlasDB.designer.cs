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

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.EFilings")]
	public partial class EFiling
	{
		
		private int _AtlasEFilingID;
		
		private string _Jurisdiction;
		
		private string _Type;
		
		private string _FormName;
		
		private string _FriendlyName;
		
		private string _Agency;
		
		private bool _Active;
		
		private string _InstructionURL;
		
		private string _DefaultFrequency;
		
		private string _OnlyNeededIfPaymentFrequencyIs;
		
		private string _DefaultSubmissionMethodID;
		
		private string _ZeroWagesRequirement;
		
		private string _DueHolidayAdjustment;
		
		private string _DueSaturdayAdjustment;
		
		private string _DueSundayAdjustment;
		
		private System.Nullable<int> _OldSpecID;
		
		private string _Form;
		
		private System.Nullable<bool> _EFileDueSameDayAsPaperFile;
		
		private string _MustFileElectronicallyIf;
		
		private System.Nullable<System.DateTime> _StateDueDate;
		
		private System.Nullable<bool> _EmployeeDetailIncluded;
		
		private string _SpecURL;
		
		private bool _TheirServiceIsDown;
		
		private System.Nullable<int> _AssociatedEPaymentID;
		
		private System.Nullable<int> _HoursToWaitUntilAcknowledge;
		
		private bool _OnlyMarriedOnThirdMonth;
		
		private string _OnlyMarriedWhenPaymentFrequencyIs;
		
		private bool _RefuseLateFiles;
		
		private string _SubmissionURL;
		
		private System.Nullable<int> _TestSnapshotID;
		
		private bool _ZeroWageFilingRequired;
		
		private bool _HasAcknowledger;
		
		private string _Notes;
		
		private bool _ADPOnly;
		
		private string _DMFFriendlyName;
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AtlasEFilingID", IsPrimaryKey=true)]
		public int AtlasEFilingID
		{
			get
			{
				return this._AtlasEFilingID;
			}
			set
			{
				this._AtlasEFilingID = value;
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Jurisdiction")]
		public string Jurisdiction
		{
			get
			{
				return this._Jurisdiction;
			}
			set
			{
				this._Jurisdiction = value;
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Type")]
		public string Type
		{
			get
			{
				return this._Type;
			}
			set
			{
				this._Type = value;
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FormName")]
		public string FormName
		{
			get
			{
				return this._FormName;
			}
			set
			{
				this._FormName = value;
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FriendlyName")]
		public string FriendlyName
		{
			get
			{
				return this._FriendlyName;
			}
			set
			{
				this._FriendlyName = value;
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Agency")]
		public string Agency
		{
			get
			{
				return this._Agency;
			}
			set
			{
				this._Agency = value;
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Active")]
		public bool Active
		{
			get
			{
				return this._Active;
			}
			set
			{
				this._Active = value;
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_InstructionURL")]
		public string InstructionURL
		{
			get
			{
				return this._InstructionURL;
			}
			set
			{
				this._InstructionURL = value;
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DefaultFrequency")]
		public string DefaultFrequency
		{
			get
			{
				return this._DefaultFrequency;
			}
			set
			{
				this._DefaultFrequency = value;
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_OnlyNeededIfPaymentFrequencyIs")]
		public string OnlyNeededIfPaymentFrequencyIs
		{
			get
			{
				return this._OnlyNeededIfPaymentFrequencyIs;
			}
			set
			{
				this._OnlyNeededIfPaymentFrequencyIs = value;
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DefaultSubmissionMethodID")]
		public string DefaultSubmissionMethodID
		{
			get
			{
				return this._DefaultSubmissionMethodID;
			}
			set
			{
				this._DefaultSubmissionMethodID = value;
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ZeroWagesRequirement")]
		public string ZeroWagesRequirement
		{
			get
			{
				return this._ZeroWagesRequirement;
			}
			set
			{
				this._ZeroWagesRequirement = value;
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DueHolidayAdjustment")]
		public string DueHolidayAdjustment
		{
			get
			{
				return this._DueHolidayAdjustment;
			}
			set
			{
				this._DueHolidayAdjustment = value;
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DueSaturdayAdjustment")]
		public string DueSaturdayAdjustment
		{
			get
			{
				return this._DueSaturdayAdjustment;
			}
			set
			{
				this._DueSaturdayAdjustment = value;
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DueSundayAdjustment")]
		public string DueSundayAdjustment
		{
			get
			{
				return this._DueSundayAdjustment;
			}
			set
			{
				this._DueSundayAdjustment = value;
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_OldSpecID")]
		public System.Nullable<int> OldSpecID
		{
			get
			{
				return this._OldSpecID;
			}
			set
			{
				this._OldSpecID = value;
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Form")]
		public string Form
		{
			get
			{
				return this._Form;
			}
			set
			{
				this._Form = value;
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_EFileDueSameDayAsPaperFile")]
		public System.Nullable<bool> EFileDueSameDayAsPaperFile
		{
			get
			{
				return this._EFileDueSameDayAsPaperFile;
			}
			set
			{
				this._EFileDueSameDayAsPaperFile = value;
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MustFileElectronicallyIf")]
		public string MustFileElectronicallyIf
		{
			get
			{
				return this._MustFileElectronicallyIf;
			}
			set
			{
				this._MustFileElectronicallyIf = value;
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_StateDueDate")]
		public System.Nullable<System.DateTime> StateDueDate
		{
			get
			{
				return this._StateDueDate;
			}
			set
			{
				this._StateDueDate = value;
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_EmployeeDetailIncluded")]
		public System.Nullable<bool> EmployeeDetailIncluded
		{
			get
			{
				return this._EmployeeDetailIncluded;
			}
			set
			{
				this._EmployeeDetailIncluded = value;
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SpecURL")]
		public string SpecURL
		{
			get
			{
				return this._SpecURL;
			}
			set
			{
				this._SpecURL = value;
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TheirServiceIsDown")]
		public bool TheirServiceIsDown
		{
			get
			{
				return this._TheirServiceIsDown;
			}
			set
			{
				this._TheirServiceIsDown = value;
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AssociatedEPaymentID")]
		public System.Nullable<int> AssociatedEPaymentID
		{
			get
			{
				return this._AssociatedEPaymentID;
			}
			set
			{
				this._AssociatedEPaymentID = value;
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_HoursToWaitUntilAcknowledge")]
		public System.Nullable<int> HoursToWaitUntilAcknowledge
		{
			get
			{
				return this._HoursToWaitUntilAcknowledge;
			}
			set
			{
				this._HoursToWaitUntilAcknowledge = value;
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_OnlyMarriedOnThirdMonth")]
		public bool OnlyMarriedOnThirdMonth
		{
			get
			{
				return this._OnlyMarriedOnThirdMonth;
			}
			set
			{
				this._OnlyMarriedOnThirdMonth = value;
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_OnlyMarriedWhenPaymentFrequencyIs")]
		public string OnlyMarriedWhenPaymentFrequencyIs
		{
			get
			{
				return this._OnlyMarriedWhenPaymentFrequencyIs;
			}
			set
			{
				this._OnlyMarriedWhenPaymentFrequencyIs = value;
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_RefuseLateFiles")]
		public bool RefuseLateFiles
		{
			get
			{
				return this._RefuseLateFiles;
			}
			set
			{
				this._RefuseLateFiles = value;
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SubmissionURL")]
		public string SubmissionURL
		{
			get
			{
				return this._SubmissionURL;
			}
			set
			{
				this._SubmissionURL = value;
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TestSnapshotID")]
		public System.Nullable<int> TestSnapshotID
		{
			get
			{
				return this._TestSnapshotID;
			}
			set
			{
				this._TestSnapshotID = value;
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ZeroWageFilingRequired")]
		public bool ZeroWageFilingRequired
		{
			get
			{
				return this._ZeroWageFilingRequired;
			}
			set
			{
				this._ZeroWageFilingRequired = value;
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_HasAcknowledger")]
		public bool HasAcknowledger
		{
			get
			{
				return this._HasAcknowledger;
			}
			set
			{
				this._HasAcknowledger = value;
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Notes")]
		public string Notes
		{
			get
			{
				return this._Notes;
			}
			set
			{
				this._Notes = value;
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ADPOnly")]
		public bool ADPOnly
		{
			get
			{
				return this._ADPOnly;
			}
			set
			{
				this._ADPOnly = value;
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DMFFriendlyName")]
		public string DMFFriendlyName
		{
			get
			{
				return this._DMFFriendlyName;
			}
			set
			{
				this._DMFFriendlyName = value;
			}
		}
	}

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.EPayments")]
	public partial class EPayment
	{
		
		private int _AtlasEPaymentID;
		
		private string _Jurisdiction;
		
		private string _Type;
		
		private string _FriendlyPaymentName;
		
		private string _Agency;
		
		private bool _Active;
		
		private string _InstructionURL;
		
		private string _InstructionPageNumber;
		
		private string _DefaultSubmissionMethodID;
		
		private bool _TheirServiceIsDown;
		
		private System.Nullable<int> _AssociatedEFilingID;
		
		private bool _OnlyMarriedOnThirdMonth;
		
		private string _OnlyMarriedWhenPaymentFrequencyIs;
		
		private bool _OnlyMarriedForSequence;
		
		private System.Nullable<int> _HoursToWaitUntilAcknowledgement;
		
		private int _HoursToForSequence;
		
		private bool _OnePaymentPerPeriod;
		
		private bool _ManualCheckAllowed;
		
		private bool _EFTAllowed;
		
		private bool _CreditCardAllowed;
		
		private bool _CVVRequired;
		
		private string _EFTConvenienceFee;
		
		private string _CreditCardConvenienceFee;
		
		private decimal _ConvenienceFee;
		
		private bool _RefuseLatePayments;
		
		private System.Nullable<int> _TestSnapshotID;
		
		private bool _HasAcknowledger;
		
		private string _Notes;
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AtlasEPaymentID", IsPrimaryKey=true)]
		public int AtlasEPaymentID
		{
			get
			{
				return this._AtlasEPaymentID;
			}
			set
			{
				this._AtlasEPaymentID = value;
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Jurisdiction")]
		public string Jurisdiction
		{
			get
			{
				return this._Jurisdiction;
			}
			set
			{
				this._Jurisdiction = value;
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Type")]
		public string Type
		{
			get
			{
				return this._Type;
			}
			set
			{
				this._Type = value;
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FriendlyPaymentName")]
		public string FriendlyPaymentName
		{
			get
			{
				return this._FriendlyPaymentName;
			}
			set
			{
				this._FriendlyPaymentName = value;
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Agency")]
		public string Agency
		{
			get
			{
				return this._Agency;
			}
			set
			{
				this._Agency = value;
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Active")]
		public bool Active
		{
			get
			{
				return this._Active;
			}
			set
			{
				this._Active = value;
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_InstructionURL")]
		public string InstructionURL
		{
			get
			{
				return this._InstructionURL;
			}
			set
			{
				this._InstructionURL = value;
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_InstructionPageNumber")]
		public string InstructionPageNumber
		{
			get
			{
				return this._InstructionPageNumber;
			}
			set
			{
				this._InstructionPageNumber = value;
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DefaultSubmissionMethodID")]
		public string DefaultSubmissionMethodID
		{
			get
			{
				return this._DefaultSubmissionMethodID;
			}
			set
			{
				this._DefaultSubmissionMethodID = value;
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TheirServiceIsDown")]
		public bool TheirServiceIsDown
		{
			get
			{
				return this._TheirServiceIsDown;
			}
			set
			{
				this._TheirServiceIsDown = value;
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AssociatedEFilingID")]
		public System.Nullable<int> AssociatedEFilingID
		{
			get
			{
				return this._AssociatedEFilingID;
			}
			set
			{
				this._AssociatedEFilingID = value;
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_OnlyMarriedOnThirdMonth")]
		public bool OnlyMarriedOnThirdMonth
		{
			get
			{
				return this._OnlyMarriedOnThirdMonth;
			}
			set
			{
				this._OnlyMarriedOnThirdMonth = value;
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_OnlyMarriedWhenPaymentFrequencyIs")]
		public string OnlyMarriedWhenPaymentFrequencyIs
		{
			get
			{
				return this._OnlyMarriedWhenPaymentFrequencyIs;
			}
			set
			{
				this._OnlyMarriedWhenPaymentFrequencyIs = value;
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_OnlyMarriedForSequence")]
		public bool OnlyMarriedForSequence
		{
			get
			{
				return this._OnlyMarriedForSequence;
			}
			set
			{
				this._OnlyMarriedForSequence = value;
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_HoursToWaitUntilAcknowledgement")]
		public System.Nullable<int> HoursToWaitUntilAcknowledgement
		{
			get
			{
				return this._HoursToWaitUntilAcknowledgement;
			}
			set
			{
				this._HoursToWaitUntilAcknowledgement = value;
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_HoursToForSequence")]
		public int HoursToForSequence
		{
			get
			{
				return this._HoursToForSequence;
			}
			set
			{
				this._HoursToForSequence = value;
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_OnePaymentPerPeriod")]
		public bool OnePaymentPerPeriod
		{
			get
			{
				return this._OnePaymentPerPeriod;
			}
			set
			{
				this._OnePaymentPerPeriod = value;
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ManualCheckAllowed")]
		public bool ManualCheckAllowed
		{
			get
			{
				return this._ManualCheckAllowed;
			}
			set
			{
				this._ManualCheckAllowed = value;
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_EFTAllowed")]
		public bool EFTAllowed
		{
			get
			{
				return this._EFTAllowed;
			}
			set
			{
				this._EFTAllowed = value;
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CreditCardAllowed")]
		public bool CreditCardAllowed
		{
			get
			{
				return this._CreditCardAllowed;
			}
			set
			{
				this._CreditCardAllowed = value;
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CVVRequired")]
		public bool CVVRequired
		{
			get
			{
				return this._CVVRequired;
			}
			set
			{
				this._CVVRequired = value;
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_EFTConvenienceFee")]
		public string EFTConvenienceFee
		{
			get
			{
				return this._EFTConvenienceFee;
			}
			set
			{
				this._EFTConvenienceFee = value;
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CreditCardConvenienceFee")]
		public string CreditCardConvenienceFee
		{
			get
			{
				return this._CreditCardConvenienceFee;
			}
			set
			{
				this._CreditCardConvenienceFee = value;
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ConvenienceFee")]
		public decimal ConvenienceFee
		{
			get
			{
				return this._ConvenienceFee;
			}
			set
			{
				this._ConvenienceFee = value;
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_RefuseLatePayments")]
		public bool RefuseLatePayments
		{
			get
			{
				return this._RefuseLatePayments;
			}
			set
			{
				this._RefuseLatePayments = value;
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TestSnapshotID")]
		public System.Nullable<int> TestSnapshotID
		{
			get
			{
				return this._TestSnapshotID;
			}
			set
			{
				this._TestSnapshotID = value;
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_HasAcknowledger")]
		public bool HasAcknowledger
		{
			get
			{
				return this._HasAcknowledger;
			}
			set
			{
				this._HasAcknowledger = value;
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Notes")]
		public string Notes
		{
			get
			{
				return this._Notes;
			}
			set
			{
				this._Notes = value;
			}
		}
	}

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.EPaymentFrequencies")]
	public partial class EPaymentFrequency
	{
		
		private string _Jurisdiction;
		
		private string _Type;
		
		private string _Frequency;
		
		private System.Nullable<bool> _CheckNeedsVoucher;
		
		private string _VoucherName;
		
		private string _VoucherURL;
		
		private string _VoucherInstructions;
		
		private bool _CheckAllowed;
		
		private bool _EPayAllowed;
		
		private bool _ACHAllowed;
		
		private string _DueHolidayAdjustment;
		
		private string _DueSaturdayAdjustment;
		
		private string _DueSundayAdjustment;
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Jurisdiction")]
		public string Jurisdiction
		{
			get
			{
				return this._Jurisdiction;
			}
			set
			{
				this._Jurisdiction = value;
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Type")]
		public string Type
		{
			get
			{
				return this._Type;
			}
			set
			{
				this._Type = value;
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Frequency")]
		public string Frequency
		{
			get
			{
				return this._Frequency;
			}
			set
			{
				this._Frequency = value;
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CheckNeedsVoucher")]
		public System.Nullable<bool> CheckNeedsVoucher
		{
			get
			{
				return this._CheckNeedsVoucher;
			}
			set
			{
				this._CheckNeedsVoucher = value;
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_VoucherName")]
		public string VoucherName
		{
			get
			{
				return this._VoucherName;
			}
			set
			{
				this._VoucherName = value;
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_VoucherURL")]
		public string VoucherURL
		{
			get
			{
				return this._VoucherURL;
			}
			set
			{
				this._VoucherURL = value;
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_VoucherInstructions")]
		public string VoucherInstructions
		{
			get
			{
				return this._VoucherInstructions;
			}
			set
			{
				this._VoucherInstructions = value;
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CheckAllowed")]
		public bool CheckAllowed
		{
			get
			{
				return this._CheckAllowed;
			}
			set
			{
				this._CheckAllowed = value;
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_EPayAllowed")]
		public bool EPayAllowed
		{
			get
			{
				return this._EPayAllowed;
			}
			set
			{
				this._EPayAllowed = value;
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ACHAllowed")]
		public bool ACHAllowed
		{
			get
			{
				return this._ACHAllowed;
			}
			set
			{
				this._ACHAllowed = value;
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DueHolidayAdjustment")]
		public string DueHolidayAdjustment
		{
			get
			{
				return this._DueHolidayAdjustment;
			}
			set
			{
				this._DueHolidayAdjustment = value;
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DueSaturdayAdjustment")]
		public string DueSaturdayAdjustment
		{
			get
			{
				return this._DueSaturdayAdjustment;
			}
			set
			{
				this._DueSaturdayAdjustment = value;
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DueSundayAdjustment")]
		public string DueSundayAdjustment
		{
			get
			{
				return this._DueSundayAdjustment;
			}
			set
			{
				this._DueSundayAdjustment = value;
			}
		}
	}

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Agencies")]
	public partial class Agencies
	{
		
		private string _Agency;
		
		private string _Jurisdiction;
		
		private string _Phone;
		
		private string _Address1;
		
		private string _Address2;
		
		private string _Address3;
		
		private string _Address4;
		
		private string _WebsiteURL;
		
		private string _WebsiteName;
		
		private string _Email;
		
		private string _AgencyIconLink;
		
		private System.Nullable<bool> _AccountNumberRequired;
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Agency")]
		public string Agency
		{
			get
			{
				return this._Agency;
			}
			set
			{
				this._Agency = value;
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Jurisdiction")]
		public string Jurisdiction
		{
			get
			{
				return this._Jurisdiction;
			}
			set
			{
				this._Jurisdiction = value;
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Phone")]
		public string Phone
		{
			get
			{
				return this._Phone;
			}
			set
			{
				this._Phone = value;
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Address1")]
		public string Address1
		{
			get
			{
				return this._Address1;
			}
			set
			{
				this._Address1 = value;
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Address2")]
		public string Address2
		{
			get
			{
				return this._Address2;
			}
			set
			{
				this._Address2 = value;
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Address3")]
		public string Address3
		{
			get
			{
				return this._Address3;
			}
			set
			{
				this._Address3 = value;
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Address4")]
		public string Address4
		{
			get
			{
				return this._Address4;
			}
			set
			{
				this._Address4 = value;
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_WebsiteURL")]
		public string WebsiteURL
		{
			get
			{
				return this._WebsiteURL;
			}
			set
			{
				this._WebsiteURL = value;
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_WebsiteName")]
		public string WebsiteName
		{
			get
			{
				return this._WebsiteName;
			}
			set
			{
				this._WebsiteName = value;
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Email")]
		public string Email
		{
			get
			{
				return this._Email;
			}
			set
			{
				this._Email = value;
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AgencyIconLink")]
		public string AgencyIconLink
		{
			get
			{
				return this._AgencyIconLink;
			}
			set
			{
				this._AgencyIconLink = value;
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AccountNumberRequired")]
		public System.Nullable<bool> AccountNumberRequired
		{
			get
			{
				return this._AccountNumberRequired;
			}
			set
			{
				this._AccountNumberRequired = value;
			}
		}
	}

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Jurisdictions")]
	public partial class Jurisdictions
	{
		
		private string _Jurisdiction;
		
		private string _Name;
		
		private string _Abbreviation;
		
		private string _ParentJurisdiction;
		
		private string _JurisdictionType;
		
		private string _ReportedUnderJurisdiction;
		
		private System.Nullable<int> _ADPImplemented;
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Jurisdiction", IsPrimaryKey=true)]
		public string Jurisdiction
		{
			get
			{
				return this._Jurisdiction;
			}
			set
			{
				this._Jurisdiction = value;
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Name")]
		public string Name
		{
			get
			{
				return this._Name;
			}
			set
			{
				this._Name = value;
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Abbreviation")]
		public string Abbreviation
		{
			get
			{
				return this._Abbreviation;
			}
			set
			{
				this._Abbreviation = value;
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ParentJurisdiction")]
		public string ParentJurisdiction
		{
			get
			{
				return this._ParentJurisdiction;
			}
			set
			{
				this._ParentJurisdiction = value;
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_JurisdictionType")]
		public string JurisdictionType
		{
			get
			{
				return this._JurisdictionType;
			}
			set
			{
				this._JurisdictionType = value;
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ReportedUnderJurisdiction")]
		public string ReportedUnderJurisdiction
		{
			get
			{
				return this._ReportedUnderJurisdiction;
			}
			set
			{
				this._ReportedUnderJurisdiction = value;
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ADPImplemented")]
		public System.Nullable<int> ADPImplemented
		{
			get
			{
				return this._ADPImplemented;
			}
			set
			{
				this._ADPImplemented = value;
			}
		}
	}

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.EPaymentHolidays")]
	public partial class EPaymentHoliday
	{
		
		private System.DateTime _HolidayDate;
		
		private string _HolidayName;
		
		private string _JustForJurisdiction;
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_HolidayDate")]
		public System.DateTime HolidayDate
		{
			get
			{
				return this._HolidayDate;
			}
			set
			{
				this._HolidayDate = value;
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_HolidayName")]
		public string HolidayName
		{
			get
			{
				return this._HolidayName;
			}
			set
			{
				this._HolidayName = value;
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_JustForJurisdiction")]
		public string JustForJurisdiction
		{
			get
			{
				return this._JustForJurisdiction;
			}
			set
			{
				this._JustForJurisdiction = value;
			}
		}
	}

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.GSCSupportedTJsWithClassifications")]
	public partial class GSCSupportedTJsWithClassification
	{
		
		private string _Type;
		
		private string _Jurisdiction;
		
		private string _Classification;
		
		private string _OnlyNeededIfPaymentFrequencyIs;
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Type")]
		public string Type
		{
			get
			{
				return this._Type;
			}
			set
			{
				this._Type = value;
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Jurisdiction")]
		public string Jurisdiction
		{
			get
			{
				return this._Jurisdiction;
			}
			set
			{
				this._Jurisdiction = value;
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Classification")]
		public string Classification
		{
			get
			{
				return this._Classification;
			}
			set
			{
				this._Classification = value;
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_OnlyNeededIfPaymentFrequencyIs")]
		public string OnlyNeededIfPaymentFrequencyIs
		{
			get
			{
				return this._OnlyNeededIfPaymentFrequencyIs;
			}
			set
			{
				this._OnlyNeededIfPaymentFrequencyIs = value;
			}
		}
	}
}
#pragma warning restore 1591
