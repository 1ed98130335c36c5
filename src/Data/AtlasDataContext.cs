namespace Syvetix.EFP.DeadlineCalculator.Data
{
	using System.Data.Linq;
	using Mapping = System.Data.Linq.Mapping;
	using System.Data;
	using Syvetix.EFP.DeadlineCalculator.Data.Atlas;
	using System.Reflection;
	using System.Linq.Expressions;
	
	
	[global::System.Data.Linq.Mapping.DatabaseAttribute(Name="Atlas")]
	public class AtlasDataContext : System.Data.Linq.DataContext
	{
		
		/// <summary>
		/// This is static so that every context shares one attribute mapping source. The mapping
		/// built from the entity attributes is then reused instead of being rebuilt for each new
		/// context.
		/// </summary>
		private static System.Data.Linq.Mapping.MappingSource mappingSource = new System.Data.Linq.Mapping.AttributeMappingSource();
		
		/// <summary>
		/// The connection string comes from application settings, so every context made this way
		/// follows the configured AtlasConnectionString.
		/// </summary>
		public AtlasDataContext() : 
				base(Syvetix.EFP.DeadlineCalculator.Properties.Settings.Default.AtlasConnectionString, mappingSource) 
		{
		}
		
		public AtlasDataContext(string connection) : 
				base(connection, mappingSource) 
		{
		}
		
		/// <summary>
		/// A connection passed in stays owned by the caller. If it is already open, the context
		/// leaves it open when it is done.
		/// </summary>
		public AtlasDataContext(System.Data.IDbConnection connection) : 
				base(connection, mappingSource) 
		{
		}
		
		/// <summary>
		/// This mappingSource parameter hides the static field. This overload and the next one
		/// therefore use the caller's mapping instead of the shared one.
		/// </summary>
		public AtlasDataContext(string connection, System.Data.Linq.Mapping.MappingSource mappingSource) : 
				base(connection, mappingSource) 
		{
		}
		
		public AtlasDataContext(System.Data.IDbConnection connection, System.Data.Linq.Mapping.MappingSource mappingSource) : 
				base(connection, mappingSource) 
		{
		}
		
		/// <summary>
		/// Each table property returns this context's Table for the entity. Nothing is sent to the
		/// database until a query built on it is enumerated.
		/// </summary>
		public System.Data.Linq.Table<Syvetix.EFP.DeadlineCalculator.Data.Atlas.ACHEPayment> ACHEPayments
		{
			get
			{
				return this.GetTable<Syvetix.EFP.DeadlineCalculator.Data.Atlas.ACHEPayment>();
			}
		}
		
		public System.Data.Linq.Table<Syvetix.EFP.DeadlineCalculator.Data.Atlas.Type> Types
		{
			get
			{
				return this.GetTable<Syvetix.EFP.DeadlineCalculator.Data.Atlas.Type>();
			}
		}
		
		public System.Data.Linq.Table<Syvetix.EFP.DeadlineCalculator.Data.Atlas.CheckEPayment> CheckEPayments
		{
			get
			{
				return this.GetTable<Syvetix.EFP.DeadlineCalculator.Data.Atlas.CheckEPayment>();
			}
		}
		
		public System.Data.Linq.Table<Syvetix.EFP.DeadlineCalculator.Data.Atlas.Country> Countries
		{
			get
			{
				return this.GetTable<Syvetix.EFP.DeadlineCalculator.Data.Atlas.Country>();
			}
		}
		
		public System.Data.Linq.Table<Syvetix.EFP.DeadlineCalculator.Data.Atlas.EFTEPayment> EFTEPayments
		{
			get
			{
				return this.GetTable<Syvetix.EFP.DeadlineCalculator.Data.Atlas.EFTEPayment>();
			}
		}
		
		public System.Data.Linq.Table<Syvetix.EFP.DeadlineCalculator.Data.Atlas.EPaymentHoliday> EPaymentHolidays
		{
			get
			{
				return this.GetTable<Syvetix.EFP.DeadlineCalculator.Data.Atlas.EPaymentHoliday>();
			}
		}
		
		public System.Data.Linq.Table<Syvetix.EFP.DeadlineCalculator.Data.Atlas.JurisdictionType> JurisdictionTypes
		{
			get
			{
				return this.GetTable<Syvetix.EFP.DeadlineCalculator.Data.Atlas.JurisdictionType>();
			}
		}
		
		public System.Data.Linq.Table<Syvetix.EFP.DeadlineCalculator.Data.Atlas.RoutingNumber> RoutingNumbers
		{
			get
			{
				return this.GetTable<Syvetix.EFP.DeadlineCalculator.Data.Atlas.RoutingNumber>();
			}
		}
		
		public System.Data.Linq.Table<Syvetix.EFP.DeadlineCalculator.Data.Atlas.State> States
		{
			get
			{
				return this.GetTable<Syvetix.EFP.DeadlineCalculator.Data.Atlas.State>();
			}
		}
		
		public System.Data.Linq.Table<Syvetix.EFP.DeadlineCalculator.Data.Atlas.Timezone> Timezones
		{
			get
			{
				return this.GetTable<Syvetix.EFP.DeadlineCalculator.Data.Atlas.Timezone>();
			}
		}
		
		public System.Data.Linq.Table<Syvetix.EFP.DeadlineCalculator.Data.Atlas.EFilingParameter> EFilingParameters
		{
			get
			{
				return this.GetTable<Syvetix.EFP.DeadlineCalculator.Data.Atlas.EFilingParameter>();
			}
		}
		
		public System.Data.Linq.Table<Syvetix.EFP.DeadlineCalculator.Data.Atlas.USState> USStates
		{
			get
			{
				return this.GetTable<Syvetix.EFP.DeadlineCalculator.Data.Atlas.USState>();
			}
		}
		
		public System.Data.Linq.Table<Syvetix.EFP.DeadlineCalculator.Data.Atlas.EPaymentParameter> EPaymentParameters
		{
			get
			{
				return this.GetTable<Syvetix.EFP.DeadlineCalculator.Data.Atlas.EPaymentParameter>();
			}
		}
		
		public System.Data.Linq.Table<Syvetix.EFP.DeadlineCalculator.Data.Atlas.TEST_EParameter> TEST_EParameters
		{
			get
			{
				return this.GetTable<Syvetix.EFP.DeadlineCalculator.Data.Atlas.TEST_EParameter>();
			}
		}
		
		public System.Data.Linq.Table<Syvetix.EFP.DeadlineCalculator.Data.Atlas.EPaymentFrequency> EPaymentFrequencies
		{
			get
			{
				return this.GetTable<Syvetix.EFP.DeadlineCalculator.Data.Atlas.EPaymentFrequency>();
			}
		}
		
		public System.Data.Linq.Table<Syvetix.EFP.DeadlineCalculator.Data.Atlas.ScriptParameter> ScriptParameters
		{
			get
			{
				return this.GetTable<Syvetix.EFP.DeadlineCalculator.Data.Atlas.ScriptParameter>();
			}
		}
		
		public System.Data.Linq.Table<Syvetix.EFP.DeadlineCalculator.Data.Atlas.ScriptParameterInfo> ScriptParameterInfos
		{
			get
			{
				return this.GetTable<Syvetix.EFP.DeadlineCalculator.Data.Atlas.ScriptParameterInfo>();
			}
		}
		
		public System.Data.Linq.Table<Syvetix.EFP.DeadlineCalculator.Data.Atlas.Script> Scripts
		{
			get
			{
				return this.GetTable<Syvetix.EFP.DeadlineCalculator.Data.Atlas.Script>();
			}
		}
		
		public System.Data.Linq.Table<Syvetix.EFP.DeadlineCalculator.Data.Atlas.UnemploymentWageBase> UnemploymentWageBases
		{
			get
			{
				return this.GetTable<Syvetix.EFP.DeadlineCalculator.Data.Atlas.UnemploymentWageBase>();
			}
		}
		
		public System.Data.Linq.Table<Syvetix.EFP.DeadlineCalculator.Data.Atlas.LiabilitySubType> LiabilitySubTypes
		{
			get
			{
				return this.GetTable<Syvetix.EFP.DeadlineCalculator.Data.Atlas.LiabilitySubType>();
			}
		}
		
		public System.Data.Linq.Table<Syvetix.EFP.DeadlineCalculator.Data.Atlas.Reference> References
		{
			get
			{
				return this.GetTable<Syvetix.EFP.DeadlineCalculator.Data.Atlas.Reference>();
			}
		}
		
		/// <summary>
		/// XMLSearchResult is exposed as a table here and is also the row type of the three search
		/// procedures. Its column mappings have to fit both the table and the procedure output.
		/// </summary>
		public System.Data.Linq.Table<Syvetix.EFP.DeadlineCalculator.Data.Atlas.XMLSearchResult> XMLSearchResults
		{
			get
			{
				return this.GetTable<Syvetix.EFP.DeadlineCalculator.Data.Atlas.XMLSearchResult>();
			}
		}
		
		public System.Data.Linq.Table<Syvetix.EFP.DeadlineCalculator.Data.Atlas.ScriptSubmissionField> ScriptSubmissionFields
		{
			get
			{
				return this.GetTable<Syvetix.EFP.DeadlineCalculator.Data.Atlas.ScriptSubmissionField>();
			}
		}
		
		public System.Data.Linq.Table<Syvetix.EFP.DeadlineCalculator.Data.Atlas.ReferenceInfo> ReferenceInfos
		{
			get
			{
				return this.GetTable<Syvetix.EFP.DeadlineCalculator.Data.Atlas.ReferenceInfo>();
			}
		}
		
		public System.Data.Linq.Table<Syvetix.EFP.DeadlineCalculator.Data.Atlas.EFilingTestingReport> EFilingTestingReports
		{
			get
			{
				return this.GetTable<Syvetix.EFP.DeadlineCalculator.Data.Atlas.EFilingTestingReport>();
			}
		}
		
		public System.Data.Linq.Table<Syvetix.EFP.DeadlineCalculator.Data.Atlas.PDFTemplate> PDFTemplates
		{
			get
			{
				return this.GetTable<Syvetix.EFP.DeadlineCalculator.Data.Atlas.PDFTemplate>();
			}
		}
		
		public System.Data.Linq.Table<Syvetix.EFP.DeadlineCalculator.Data.Atlas.PDFTemplateSpecMapping> PDFTemplateSpecMappings
		{
			get
			{
				return this.GetTable<Syvetix.EFP.DeadlineCalculator.Data.Atlas.PDFTemplateSpecMapping>();
			}
		}
		
		/// <summary>
		/// LatestScript is exposed as a table and is also the row type returned by
		/// GetScriptsForTypeJur, so its mapping has to fit both.
		/// </summary>
		public System.Data.Linq.Table<Syvetix.EFP.DeadlineCalculator.Data.Atlas.LatestScript> LatestScripts
		{
			get
			{
				return this.GetTable<Syvetix.EFP.DeadlineCalculator.Data.Atlas.LatestScript>();
			}
		}
		
		public System.Data.Linq.Table<Syvetix.EFP.DeadlineCalculator.Data.Atlas.WebAutoVerification> WebAutoVerifications
		{
			get
			{
				return this.GetTable<Syvetix.EFP.DeadlineCalculator.Data.Atlas.WebAutoVerification>();
			}
		}
		
		/// <summary>
		/// The property and the entity type share the name Jurisdictions, so the type is written
		/// fully qualified.
		/// </summary>
		public System.Data.Linq.Table<Syvetix.EFP.DeadlineCalculator.Data.Atlas.Jurisdictions> Jurisdictions
		{
			get
			{
				return this.GetTable<Syvetix.EFP.DeadlineCalculator.Data.Atlas.Jurisdictions>();
			}
		}
		
		/// <summary>
		/// GetAvailableJurisdictionsNotMappedResult is exposed as a table and is also the row type
		/// of GetAvailableJurisdictionsNotMapped, so its mapping has to fit both.
		/// </summary>
		public System.Data.Linq.Table<Syvetix.EFP.DeadlineCalculator.Data.Atlas.GetAvailableJurisdictionsNotMappedResult> GetAvailableJurisdictionsNotMappedResults
		{
			get
			{
				return this.GetTable<Syvetix.EFP.DeadlineCalculator.Data.Atlas.GetAvailableJurisdictionsNotMappedResult>();
			}
		}
		
		public System.Data.Linq.Table<Syvetix.EFP.DeadlineCalculator.Data.Atlas.EFPSpecValidation> EFPSpecValidations
		{
			get
			{
				return this.GetTable<Syvetix.EFP.DeadlineCalculator.Data.Atlas.EFPSpecValidation>();
			}
		}
		
		/// <summary>
		/// The property has the same name as its entity type. Writing the type fully qualified
		/// keeps the two apart inside this class.
		/// </summary>
		public System.Data.Linq.Table<Syvetix.EFP.DeadlineCalculator.Data.Atlas.EFPSpecStatus> EFPSpecStatus
		{
			get
			{
				return this.GetTable<Syvetix.EFP.DeadlineCalculator.Data.Atlas.EFPSpecStatus>();
			}
		}
		
		public System.Data.Linq.Table<Syvetix.EFP.DeadlineCalculator.Data.Atlas.ManualEPaymentInstruction> ManualEPaymentInstructions
		{
			get
			{
				return this.GetTable<Syvetix.EFP.DeadlineCalculator.Data.Atlas.ManualEPaymentInstruction>();
			}
		}
		
		public System.Data.Linq.Table<Syvetix.EFP.DeadlineCalculator.Data.Atlas.ManualEFilingInstruction> ManualEFilingInstructions
		{
			get
			{
				return this.GetTable<Syvetix.EFP.DeadlineCalculator.Data.Atlas.ManualEFilingInstruction>();
			}
		}
		
		public System.Data.Linq.Table<Syvetix.EFP.DeadlineCalculator.Data.Atlas.ReportingJurisdictionMapping> ReportingJurisdictionMappings
		{
			get
			{
				return this.GetTable<Syvetix.EFP.DeadlineCalculator.Data.Atlas.ReportingJurisdictionMapping>();
			}
		}
		
		public System.Data.Linq.Table<Syvetix.EFP.DeadlineCalculator.Data.Atlas.SpecField> SpecFields
		{
			get
			{
				return this.GetTable<Syvetix.EFP.DeadlineCalculator.Data.Atlas.SpecField>();
			}
		}
		
		public System.Data.Linq.Table<Syvetix.EFP.DeadlineCalculator.Data.Atlas.Form940ReductionRate> Form940ReductionRates
		{
			get
			{
				return this.GetTable<Syvetix.EFP.DeadlineCalculator.Data.Atlas.Form940ReductionRate>();
			}
		}
		
		public System.Data.Linq.Table<Syvetix.EFP.DeadlineCalculator.Data.Atlas.JurisdictionsNonLocal> JurisdictionsNonLocals
		{
			get
			{
				return this.GetTable<Syvetix.EFP.DeadlineCalculator.Data.Atlas.JurisdictionsNonLocal>();
			}
		}
		
		public System.Data.Linq.Table<Syvetix.EFP.DeadlineCalculator.Data.Atlas.EParameter> EParameters
		{
			get
			{
				return this.GetTable<Syvetix.EFP.DeadlineCalculator.Data.Atlas.EParameter>();
			}
		}
		
		public System.Data.Linq.Table<Syvetix.EFP.DeadlineCalculator.Data.Atlas.EParameterEnum> EParameterEnums
		{
			get
			{
				return this.GetTable<Syvetix.EFP.DeadlineCalculator.Data.Atlas.EParameterEnum>();
			}
		}
		
		public System.Data.Linq.Table<Syvetix.EFP.DeadlineCalculator.Data.Atlas.EPayment> EPayments
		{
			get
			{
				return this.GetTable<Syvetix.EFP.DeadlineCalculator.Data.Atlas.EPayment>();
			}
		}
		
		public System.Data.Linq.Table<Syvetix.EFP.DeadlineCalculator.Data.Atlas.SnailMailEFiling> SnailMailEFilings
		{
			get
			{
				return this.GetTable<Syvetix.EFP.DeadlineCalculator.Data.Atlas.SnailMailEFiling>();
			}
		}
		
		public System.Data.Linq.Table<Syvetix.EFP.DeadlineCalculator.Data.Atlas.SnailMailEPayment> SnailMailEPayments
		{
			get
			{
				return this.GetTable<Syvetix.EFP.DeadlineCalculator.Data.Atlas.SnailMailEPayment>();
			}
		}
		
		public System.Data.Linq.Table<Syvetix.EFP.DeadlineCalculator.Data.Atlas.XSDValidation> XSDValidations
		{
			get
			{
				return this.GetTable<Syvetix.EFP.DeadlineCalculator.Data.Atlas.XSDValidation>();
			}
		}
		
		public System.Data.Linq.Table<Syvetix.EFP.DeadlineCalculator.Data.Atlas.Ten99BoxMapping> Ten99BoxMappings
		{
			get
			{
				return this.GetTable<Syvetix.EFP.DeadlineCalculator.Data.Atlas.Ten99BoxMapping>();
			}
		}
		
		public System.Data.Linq.Table<Syvetix.EFP.DeadlineCalculator.Data.Atlas.LatestPDFSpec> LatestPDFSpecs
		{
			get
			{
				return this.GetTable<Syvetix.EFP.DeadlineCalculator.Data.Atlas.LatestPDFSpec>();
			}
		}
		
		public System.Data.Linq.Table<Syvetix.EFP.DeadlineCalculator.Data.Atlas.PDFSpec> PDFSpecs
		{
			get
			{
				return this.GetTable<Syvetix.EFP.DeadlineCalculator.Data.Atlas.PDFSpec>();
			}
		}
		
		public System.Data.Linq.Table<Syvetix.EFP.DeadlineCalculator.Data.Atlas.EFiling> EFilings
		{
			get
			{
				return this.GetTable<Syvetix.EFP.DeadlineCalculator.Data.Atlas.EFiling>();
			}
		}
		
		/// <summary>
		/// The property and the entity type share the name Agencies, so the type is written fully
		/// qualified.
		/// </summary>
		public System.Data.Linq.Table<Syvetix.EFP.DeadlineCalculator.Data.Atlas.Agencies> Agencies
		{
			get
			{
				return this.GetTable<Syvetix.EFP.DeadlineCalculator.Data.Atlas.Agencies>();
			}
		}
		
		public System.Data.Linq.Table<Syvetix.EFP.DeadlineCalculator.Data.Atlas.LatestSpec> LatestSpecs
		{
			get
			{
				return this.GetTable<Syvetix.EFP.DeadlineCalculator.Data.Atlas.LatestSpec>();
			}
		}
		
		public System.Data.Linq.Table<Syvetix.EFP.DeadlineCalculator.Data.Atlas.Spec> Specs
		{
			get
			{
				return this.GetTable<Syvetix.EFP.DeadlineCalculator.Data.Atlas.Spec>();
			}
		}
		
		public System.Data.Linq.Table<Syvetix.EFP.DeadlineCalculator.Data.Atlas.GSCSupportedTJsWithClassification> GSCSupportedTJsWithClassifications
		{
			get
			{
				return this.GetTable<Syvetix.EFP.DeadlineCalculator.Data.Atlas.GSCSupportedTJsWithClassification>();
			}
		}
		
		/// <summary>
		/// The parameter attribute has no Name, so the SQL parameter name comes from the C#
		/// parameter name. Renaming search renames the parameter sent to dbo.SearchForScripts2, and
		/// the same holds for every unnamed parameter below.
		/// </summary>
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.SearchForScripts2")]
		public ISingleResult<XMLSearchResult> SearchForScripts2([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="VarChar(100)")] string search)
		{
			// ExecuteMethodCall reads the FunctionAttribute and ParameterAttributes from the
			// MethodInfo it is given, so GetCurrentMethod has to be called inside the mapped
			// method itself. Moved into a shared helper, it would look up the helper's attributes
			// instead. Arguments are matched to parameters by position, so they must stay in
			// declaration order.
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), search);
			// The result reads the procedure's rows forward only. It can be enumerated just once,
			// and rows are fetched only as they are enumerated, so it has to be consumed before
			// the context is disposed.
			return ((ISingleResult<XMLSearchResult>)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.SearchForSpecs2")]
		public ISingleResult<XMLSearchResult> SearchForSpecs2([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="VarChar(100)")] string search)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), search);
			return ((ISingleResult<XMLSearchResult>)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.DeleteEFilingTestingReports")]
		public int DeleteEFilingTestingReports([global::System.Data.Linq.Mapping.ParameterAttribute(Name="WorkspaceID", DbType="Int")] System.Nullable<int> workspaceID, [global::System.Data.Linq.Mapping.ParameterAttribute(Name="AtlasEFilingID", DbType="Int")] System.Nullable<int> atlasEFilingID)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), workspaceID, atlasEFilingID);
			// The int is the procedure's return value, not a count of deleted rows. A null ID is
			// sent as a database NULL, and what the procedure then deletes is decided on the
			// server.
			return ((int)(result.ReturnValue));
		}
		
		/// <summary>
		/// These parameters carry explicit Names, so the C# names can change without touching the
		/// procedure call. The order still has to match the arguments passed below.
		/// </summary>
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.GetEFilings")]
		public ISingleResult<GetEFilingsResult> GetEFilings([global::System.Data.Linq.Mapping.ParameterAttribute(Name="DefaultFrequency", DbType="VarChar(50)")] string defaultFrequency, [global::System.Data.Linq.Mapping.ParameterAttribute(Name="Type", DbType="VarChar(50)")] string type, [global::System.Data.Linq.Mapping.ParameterAttribute(Name="Jurisdiction", DbType="VarChar(50)")] string jurisdiction)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), defaultFrequency, type, jurisdiction);
			return ((ISingleResult<GetEFilingsResult>)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.SearchForPDFSpecs2")]
		public ISingleResult<XMLSearchResult> SearchForPDFSpecs2([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="VarChar(100)")] string search)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), search);
			return ((ISingleResult<XMLSearchResult>)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.GetScriptsForTypeJur")]
		public ISingleResult<LatestScript> GetScriptsForTypeJur([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="VarChar(50)")] string type, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="VarChar(100)")] string jurisdiction)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), type, jurisdiction);
			return ((ISingleResult<LatestScript>)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.GetAvailableJurisdictionsNotMapped")]
		public ISingleResult<GetAvailableJurisdictionsNotMappedResult> GetAvailableJurisdictionsNotMapped([global::System.Data.Linq.Mapping.ParameterAttribute(Name="ReportingJurisdiction", DbType="VarChar(50)")] string reportingJurisdiction)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), reportingJurisdiction);
			return ((ISingleResult<GetAvailableJurisdictionsNotMappedResult>)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.GetLocalJurisdictionNameFromLocalJurisdiction")]
		public ISingleResult<GetLocalJurisdictionNameFromLocalJurisdictionResult> GetLocalJurisdictionNameFromLocalJurisdiction([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="VarChar(100)")] string localJurisdiction)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), localJurisdiction);
			return ((ISingleResult<GetLocalJurisdictionNameFromLocalJurisdictionResult>)(result.ReturnValue));
		}
		
		/// <summary>
		/// The C# parameter is named localJurisdiction, and with no Name on its attribute that
		/// becomes the SQL parameter name. It therefore has to match what
		/// dbo.GetJurisdictionNameFromJurisdiction declares, whatever the method name suggests.
		/// </summary>
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.GetJurisdictionNameFromJurisdiction")]
		public ISingleResult<GetJurisdictionNameFromJurisdictionResult> GetJurisdictionNameFromJurisdiction([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="VarChar(100)")] string localJurisdiction)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), localJurisdiction);
			return ((ISingleResult<GetJurisdictionNameFromJurisdictionResult>)(result.ReturnValue));
		}
		
		/// <summary>
		/// A null epaymentID is sent to the procedure as NULL rather than rejected here.
		/// </summary>
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.GetConvenienceFee")]
		public ISingleResult<GetConvenienceFeeResult> GetConvenienceFee([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> epaymentID)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), epaymentID);
			return ((ISingleResult<GetConvenienceFeeResult>)(result.ReturnValue));
		}
		
		/// <summary>
		/// Jurisdiction is declared as VarChar(5) here, unlike the 50- and 100-character
		/// jurisdiction parameters of the other procedures.
		/// </summary>
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.GetStateEINRegEx")]
		public ISingleResult<GetStateEINRegExResult> GetStateEINRegEx([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="VarChar(5)")] string jurisdiction, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="VarChar(50)")] string type)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), jurisdiction, type);
			return ((ISingleResult<GetStateEINRegExResult>)(result.ReturnValue));
		}
		
		/// <summary>
		/// Null atlasID is passed through as NULL. The two string arguments go by position as
		/// filing or payment type and then source workspace type, so they must not be swapped.
		/// </summary>
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.GetCoreSpecs")]
		public ISingleResult<GetCoreSpecsResult> GetCoreSpecs([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> atlasID, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="VarChar(50)")] string filingPaymentType, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="VarChar(50)")] string sourceWorkspaceType)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), atlasID, filingPaymentType, sourceWorkspaceType);
			return ((ISingleResult<GetCoreSpecsResult>)(result.ReturnValue));
		}
	}
}
