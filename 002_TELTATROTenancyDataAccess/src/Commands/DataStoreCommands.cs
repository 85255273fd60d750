/*
 * Sends data store configuration changes to the Tenancy service as JSON over the injected
 * HttpClient, whose base address and headers come from its registration. Each call returns nothing
 * and awaits EnsureSuccessStatusCodeOrThrowServiceException on the response, so status handling
 * lives in that helper.
 */
using System.Net.Http.Json;
using TELTATRO.Common.ErrorHandling;
using TELTATRO.Tenancy.DataAccess.Models;

namespace TELTATRO.Tenancy.DataAccess.Commands;

/// <summary>
/// HTTP calls to a Tenancy service to manage data store configurations.
/// Uses: DataStoreConfigurations/upsert and DataStoreConfigurations/remove.
/// </summary>
internal class DataStoreCommands : IDataStoreCommands
{
    private readonly HttpClient _apiClient;

    public DataStoreCommands(HttpClient apiClient)
    {
        _apiClient = apiClient;
    }

    public async Task UpsertDataStoreConfiguration(UpsertDataStoreConfigurationRequest request)
    {
        var response = await _apiClient.PostAsJsonAsync("DataStoreConfigurations/upsert", request);
        await response.EnsureSuccessStatusCodeOrThrowServiceException();
    }

    public async Task DeleteDataStoreConfiguration(DeleteDataStoreConfigurationRequest request)
    {
        // The DELETE request is built by hand because HttpClient has no delete overload that sends
        // a body, and the tenant code and name must travel as JSON content.
        var msg = new HttpRequestMessage(HttpMethod.Delete, "DataStoreConfigurations/remove")
        {
            Content = JsonContent.Create(request)
        };
        var response = await _apiClient.SendAsync(msg);
        await response.EnsureSuccessStatusCodeOrThrowServiceException();
    }
}
