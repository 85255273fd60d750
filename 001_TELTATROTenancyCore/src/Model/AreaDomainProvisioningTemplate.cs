namespace TELTATRO.Tenancy.Core.Model
{
	/// <summary>
	/// Settings for one Area and Domain combination, held in
	/// ProvisioningConfiguration.AreaDomainTemplates. Both tag arrays start empty rather than null.
	/// DataStoreAdminConnectionString is the server-level kind of string that
	/// ITenantDatabaseCreator.CreateDatabase expects. DataStoreConnectionStringTemplate is for
	/// reaching a new tenant database by name.
	/// </summary>
	public class AreaDomainProvisioningTemplate
	{
		/// <summary>
		/// For local tenant state persistence - unrelated to TELTATRO.TenantRegistryDatabase.EventStoreConfiguration.Name
		/// </summary>
		public string EventStoreName { get; set; }
		/// <summary>
		/// Event store configuration type for the tenant - in Tenant Registry DB tenant.event_store_configuration (e.g., "mssql", "postgresql")
		/// </summary>
		public string EventStoreType { get; set; }
		/// <summary>
		/// Event store connection string (e.g., "localhost\SQLEXPRESS")
		/// </summary>
		public string EventStoreConnectionString { get; set; }
		/// <summary>
		/// Event store tags for the tenant's event store
		/// </summary>
		public string[] EventStoreTags { get; set; } = [];

		/// <summary>
		/// For local tenant state persistence - unrelated to TELTATRO.TenantRegistryDatabase.DataStoreConfiguration.Name
		/// </summary>
		public string DataStoreName { get; set; }
		/// <summary>
		/// Data store type for the tenant - in Tenant Registry DB as tenant.data_store_configuration.type (e.g., "mssql", "postgresql") 
		/// </summary>
		public string DataStoreType { get; set; }
		/// <summary>
		/// Admin connection string for the tenant data store
		/// </summary>
		public string DataStoreAdminConnectionString { get; set; }
		/// <summary>
		/// Data store connection string template for NEW tenant data stores (e.g., "Server=localhost,1433;Database={{DatabaseName}};User Id=xxx;Password=xxx;current_schema=tenant;Application Name=Tenant.${database_name};TrustServerCertificate=True")
		/// </summary>
		public string DataStoreConnectionStringTemplate { get; set; }
		/// <summary>
		/// Data store tags to identify the new data store (e.g., "purpose=tenant-data")
		/// </summary>
		public string[] DataStoreTags { get; set; } = [];

		/// <summary>
		/// Name of queue on which to send ApplyTenantSchema commands for the data-store-capability database that will be newly-created
		/// </summary>
		public string SchemaProvisioningQueueName { get; set; }
	}
}
