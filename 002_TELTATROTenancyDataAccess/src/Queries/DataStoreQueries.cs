/*
 * Reads a tenant's data store configurations from the Tenancy service through the injected
 * HttpClient. It builds an escaped path, optionally adds a tag filter, passes the response to
 * EnsureSuccessStatusCodeOrThrowServiceException and deserializes a JSON array.
 */
using System.Net.Http.Json;
using TELTATRO.Common.ErrorHandling;
using TELTATRO.Common.Tenancy;

namespace TELTATRO.Tenancy.DataAccess.Queries;

/// <summary>
/// HTTP calls to a Tenancy service to retrieve data stores for a tenant.
/// Uses path-based routes: ActiveTenants/{tenantCode}/DataStoreConfigurations
/// </summary>
internal class DataStoreQueries : IDataStoreQueries
{
    private readonly HttpClient _apiClient;

    public DataStoreQueries(HttpClient apiClient)
    {
        _apiClient = apiClient;
    }

    public async Task<DataStoreConfiguration[]> GetDataStores(string tenantCode, string? tag = null)
    {
        // Route: ActiveTenants/{tenant}/DataStoreConfigurations
        string primaryPath = $"ActiveTenants/{Uri.EscapeDataString(tenantCode)}/DataStoreConfigurations";
        // A null or empty tag drops the query string entirely; otherwise it is escaped, so tenant
        // "a/b" with tag "x&y" becomes ActiveTenants/a%2Fb/DataStoreConfigurations?tag=x%26y.
        string pathAndQuery = string.IsNullOrEmpty(tag) ? primaryPath : $"{primaryPath}?tag={Uri.EscapeDataString(tag)}";

        var response = await _apiClient.GetAsync(pathAndQuery);
        await response.EnsureSuccessStatusCodeOrThrowServiceException();

        // A JSON null body deserializes to null, which is turned into an empty array so callers
        // never receive null.
        return await response.Content.ReadFromJsonAsync<DataStoreConfiguration[]>() 
               ?? Array.Empty<DataStoreConfiguration>();
    }
}
