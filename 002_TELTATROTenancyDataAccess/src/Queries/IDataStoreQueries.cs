using TELTATRO.Common.Tenancy;

namespace TELTATRO.Tenancy.DataAccess.Queries;

/// <summary>
/// Reads a tenant's data store configurations, optionally only those carrying a tag.
/// </summary>
public interface IDataStoreQueries
{
    Task<DataStoreConfiguration[]> GetDataStores(string tenantCode, string? tag = null);
}
