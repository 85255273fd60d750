using TELTATRO.Common.Tenancy;

namespace TELTATRO.Tenancy.DataAccess.Queries;

/// <summary>
/// Reads a tenant's event store configurations, optionally only those carrying a tag.
/// </summary>
public interface IEventStoreQueries
{
    Task<EventStoreConfiguration[]> GetEventStores(string tenantCode, string? tag = null);
}
