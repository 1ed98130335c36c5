/*
 * Exposes a LINQ to SQL context over the database named Atlas: mapped tables come out as queryable
 * Table<T> properties, and stored procedures are wrapped as typed methods. Every constructor hands
 * the base class either the shared static attribute-based mapping source or one the caller
 * supplies. Table queries turn into SQL only when they are enumerated. Each procedure wrapper
 * passes its own MethodInfo to ExecuteMethodCall, which reads that method's Function and Parameter
 * attributes to build the command.
 */
namespace Syvetix.EFP.DeadlineCalculator.Data
{
	using System.Data.Linq;
	using Mapping = System.Data.Linq.Mapping;
	using System.Data;
	using Syvetix.EFP.DeadlineCalculator.Data.Atlas;
	using System.Reflection;
	using System.Linq.Expressions;
	
	
	/// <summary>
	/// The Name here is the database name the mapping model carries for this context.
	/// </summary>
	[global::System.Data.Linq.Mapping.DatabaseAttribute(Name="Atlas")]
	public class AtlasDataContext : System.Data.Linq.DataContext
	{
		
		/// <summary>
		/// One mapping source is shared by every instance that doesn't supply its own, so the model
		/// built from the entity and method attributes is reused across contexts.
		/// </summary>
		private static System.Data.Linq.Mapping.MappingSource mappingSource = new System.Data.Linq.Mapping.AttributeMappingSource();
		
		/// <summary>
		/// Takes the connection string from the application settings, so this overload depends on
		/// that setting being configured.
		/// </summary>
		public AtlasDataContext() : 
				base(Syvetix.EFP.DeadlineCalculator.Properties.Settings.Default.AtlasConnectionString, mappingSource) 
		{
		}
		
		/// <summary>
		/// DataContext accepts either a connection string or a database file path in this argument.
		/// </summary>
		public AtlasDataContext(string connection) : 
				base(connection, mappingSource) 
		{
		}
		
		/// <summary>
		/// Uses a connection the caller has already built; if it is closed, DataContext opens it
		/// for each operation and closes it again.
		/// </summary>
		public AtlasDataContext(System.Data.IDbConnection connection) : 
				base(connection, mappingSource) 
		{
		}
		
		/// <summary>
		/// A caller-supplied mapping source replaces the shared attribute one, so the mapping then
		/// comes from whatever that source describes.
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
		/// GetTable returns the same Table&lt;T&gt; instance on every call within one context, and
		/// nothing is queried until the table or a query built on it is enumerated.
		/// </summary>
		public System.Data.Linq.Table<Syvetix.EFP.DeadlineCalculator.Data.Atlas.EPaymentHoliday> EPaymentHolidays
		{
			get
			{
				// GetTable throws if the entity type has no mapping in this context's model.
				return this.GetTable<Syvetix.EFP.DeadlineCalculator.Data.Atlas.EPaymentHoliday>();
			}
		}
		
		public System.Data.Linq.Table<Syvetix.EFP.DeadlineCalculator.Data.Atlas.EPaymentFrequency> EPaymentFrequencies
		{
			get
			{
				return this.GetTable<Syvetix.EFP.DeadlineCalculator.Data.Atlas.EPaymentFrequency>();
			}
		}
		
		/// <summary>
		/// The property exposes the entity class Jurisdictions, a plural name, and it has to match
		/// that class exactly.
		/// </summary>
		public System.Data.Linq.Table<Syvetix.EFP.DeadlineCalculator.Data.Atlas.Jurisdictions> Jurisdictions
		{
			get
			{
				return this.GetTable<Syvetix.EFP.DeadlineCalculator.Data.Atlas.Jurisdictions>();
			}
		}
		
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
		
		public System.Data.Linq.Table<Syvetix.EFP.DeadlineCalculator.Data.Atlas.EPayment> EPayments
		{
			get
			{
				return this.GetTable<Syvetix.EFP.DeadlineCalculator.Data.Atlas.EPayment>();
			}
		}
		
		public System.Data.Linq.Table<Syvetix.EFP.DeadlineCalculator.Data.Atlas.EFiling> EFilings
		{
			get
			{
				return this.GetTable<Syvetix.EFP.DeadlineCalculator.Data.Atlas.EFiling>();
			}
		}
		
		public System.Data.Linq.Table<Syvetix.EFP.DeadlineCalculator.Data.Atlas.Agencies> Agencies
		{
			get
			{
				return this.GetTable<Syvetix.EFP.DeadlineCalculator.Data.Atlas.Agencies>();
			}
		}
		
		/// <summary>
		/// Like the other tables, this one is read through the context's change tracking unless
		/// tracking is turned off.
		/// </summary>
		public System.Data.Linq.Table<Syvetix.EFP.DeadlineCalculator.Data.Atlas.GSCSupportedTJsWithClassification> GSCSupportedTJsWithClassifications
		{
			get
			{
				return this.GetTable<Syvetix.EFP.DeadlineCalculator.Data.Atlas.GSCSupportedTJsWithClassification>();
			}
		}
		
		/// <summary>
		/// Returns the procedure's integer return code rather than any rows it produces.
		/// </summary>
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.DeleteEFilingTestingReports")]
		public int DeleteEFilingTestingReports([global::System.Data.Linq.Mapping.ParameterAttribute(Name="WorkspaceID", DbType="Int")] System.Nullable<int> workspaceID, [global::System.Data.Linq.Mapping.ParameterAttribute(Name="AtlasEFilingID", DbType="Int")] System.Nullable<int> atlasEFilingID)
		{
			// GetCurrentMethod passes this method so LINQ to SQL can read its FunctionAttribute
			// and ParameterAttributes, and the arguments must follow the declared parameter order,
			// workspaceID then atlasEFilingID.
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), workspaceID, atlasEFilingID);
			return ((int)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.GetEFilings")]
		public ISingleResult<GetEFilingsResult> GetEFilings([global::System.Data.Linq.Mapping.ParameterAttribute(Name="DefaultFrequency", DbType="VarChar(50)")] string defaultFrequency, [global::System.Data.Linq.Mapping.ParameterAttribute(Name="Type", DbType="VarChar(50)")] string type, [global::System.Data.Linq.Mapping.ParameterAttribute(Name="Jurisdiction", DbType="VarChar(50)")] string jurisdiction)
		{
			// The ISingleResult can be enumerated only once, and each row is materialized as a
			// GetEFilingsResult, so callers that need the rows twice must copy them into a list
			// first.
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), defaultFrequency, type, jurisdiction);
			return ((ISingleResult<GetEFilingsResult>)(result.ReturnValue));
		}
		
		/// <summary>
		/// The ParameterAttribute has no Name, so the SQL parameter name comes from the C#
		/// parameter name, localJurisdiction.
		/// </summary>
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.GetLocalJurisdictionNameFromLocalJurisdiction")]
		public ISingleResult<GetLocalJurisdictionNameFromLocalJurisdictionResult> GetLocalJurisdictionNameFromLocalJurisdiction([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="VarChar(100)")] string localJurisdiction)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), localJurisdiction);
			return ((ISingleResult<GetLocalJurisdictionNameFromLocalJurisdictionResult>)(result.ReturnValue));
		}
		
		/// <summary>
		/// The SQL parameter is sent as localJurisdiction because of the C# name, so renaming this
		/// argument changes what the procedure receives.
		/// </summary>
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.GetJurisdictionNameFromJurisdiction")]
		public ISingleResult<GetJurisdictionNameFromJurisdictionResult> GetJurisdictionNameFromJurisdiction([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="VarChar(100)")] string localJurisdiction)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), localJurisdiction);
			return ((ISingleResult<GetJurisdictionNameFromJurisdictionResult>)(result.ReturnValue));
		}
		
		/// <summary>
		/// A null epaymentID is passed to the procedure as a database null.
		/// </summary>
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.GetConvenienceFee")]
		public ISingleResult<GetConvenienceFeeResult> GetConvenienceFee([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> epaymentID)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), epaymentID);
			return ((ISingleResult<GetConvenienceFeeResult>)(result.ReturnValue));
		}
		
		/// <summary>
		/// The DbType values fix the SQL types sent, here VarChar(5) for jurisdiction and
		/// VarChar(50) for type.
		/// </summary>
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.GetStateEINRegEx")]
		public ISingleResult<GetStateEINRegExResult> GetStateEINRegEx([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="VarChar(5)")] string jurisdiction, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="VarChar(50)")] string type)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), jurisdiction, type);
			return ((ISingleResult<GetStateEINRegExResult>)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.GetCoreSpecs")]
		public ISingleResult<GetCoreSpecsResult> GetCoreSpecs([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> atlasID, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="VarChar(50)")] string filingPaymentType, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="VarChar(50)")] string sourceWorkspaceType)
		{
			// The three arguments go to the procedure in the declared order: atlasID,
			// filingPaymentType, sourceWorkspaceType.
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), atlasID, filingPaymentType, sourceWorkspaceType);
			return ((ISingleResult<GetCoreSpecsResult>)(result.ReturnValue));
		}
	}
}
