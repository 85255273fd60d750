namespace TELTATRO.Tenancy.DataAccess.Queries;

/// <summary>
/// Reads the names of a tenant's data stores.
/// </summary>
public interface ITenantConfigurationQueries
{
    Task<string?> GetDefaultDataStoreName(string tenantCode);
    Task<string[]> GetDataStoreNamesForTag(string tenantCode, string tag);
}
