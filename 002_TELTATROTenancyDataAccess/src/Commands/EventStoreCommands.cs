/*
 * Sends event store configuration changes to the Tenancy service as JSON over the injected
 * HttpClient, mirroring the data store commands route for route. Each call returns nothing and
 * awaits EnsureSuccessStatusCodeOrThrowServiceException, so status handling lives in that helper.
 */
using System.Net.Http.Json;
using TELTATRO.Common.ErrorHandling;
using TELTATRO.Tenancy.DataAccess.Models;

namespace TELTATRO.Tenancy.DataAccess.Commands;

/// <summary>
/// HTTP calls to a Tenancy service to manage event store configurations.
/// Uses: EventStoreConfigurations/upsert and EventStoreConfigurations/remove.
/// </summary>
internal class EventStoreCommands : IEventStoreCommands
{
    private readonly HttpClient _apiClient;

    public EventStoreCommands(HttpClient apiClient)
    {
        _apiClient = apiClient;
    }

    public async Task UpsertEventStoreConfiguration(UpsertEventStoreConfigurationRequest request)
    {
        var response = await _apiClient.PostAsJsonAsync("EventStoreConfigurations/upsert", request);
        await response.EnsureSuccessStatusCodeOrThrowServiceException();
    }

    public async Task DeleteEventStoreConfiguration(DeleteEventStoreConfigurationRequest request)
    {
        // The DELETE request is built by hand because HttpClient has no delete overload that sends
        // a body, and the request object must travel as JSON content.
        var msg = new HttpRequestMessage(HttpMethod.Delete, "EventStoreConfigurations/remove")
        {
            Content = JsonContent.Create(request)
        };
        var response = await _apiClient.SendAsync(msg);
        await response.EnsureSuccessStatusCodeOrThrowServiceException();
    }
}
