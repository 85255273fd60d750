/*
 * Reads a tenant's event store configurations from the Tenancy service. It builds an escaped path,
 * adds an optional tag filter, passes the response to
 * EnsureSuccessStatusCodeOrThrowServiceException and deserializes a JSON array.
 */
using System.Net.Http.Json;
using TELTATRO.Common.ErrorHandling;
using TELTATRO.Common.Tenancy;

namespace TELTATRO.Tenancy.DataAccess.Queries;

/// <summary>
/// HTTP calls to a Tenancy service to retrieve event stores for a tenant.
/// Uses path-based routes: ActiveTenants/{tenantCode}/EventStoreConfigurations
/// </summary>
internal class EventStoreQueries : IEventStoreQueries
{
    private readonly HttpClient _apiClient;

    public EventStoreQueries(HttpClient apiClient)
    {
        _apiClient = apiClient;
    }

    public async Task<EventStoreConfiguration[]> GetEventStores(string tenantCode, string? tag = null)
    {
        string primaryPath = $"ActiveTenants/{Uri.EscapeDataString(tenantCode)}/EventStoreConfigurations";
        // A null or empty tag omits the query string; otherwise the escaped tag is appended, so "x
        // y" is sent as tag=x%20y.
        string pathAndQuery = string.IsNullOrEmpty(tag) ? primaryPath : $"{primaryPath}?tag={Uri.EscapeDataString(tag)}";

        var response = await _apiClient.GetAsync(pathAndQuery);
        await response.EnsureSuccessStatusCodeOrThrowServiceException();

        // A JSON null body becomes an empty array, so callers can iterate the result without a
        // null check.
        return await response.Content.ReadFromJsonAsync<EventStoreConfiguration[]>() 
               ?? Array.Empty<EventStoreConfiguration>();
    }
}
