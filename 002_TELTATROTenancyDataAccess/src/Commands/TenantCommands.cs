/*
 * Changes tenant records on the Tenancy service: upsert and deactivate go out as JSON POSTs, and
 * setting a parent goes out as a JSON PUT. Each method returns nothing and awaits
 * EnsureSuccessStatusCodeOrThrowServiceException on the response, so status handling lives in that
 * helper.
 */
using System.Net.Http.Json;
using TELTATRO.Common.ErrorHandling;
using TELTATRO.Tenancy.DataAccess.Models;

namespace TELTATRO.Tenancy.DataAccess.Commands;

/// <summary>
/// HTTP calls to a Tenancy service to manage tenant metadata (UPSERT, DEACTIVATE, SET PARENT).
/// Existing endpoints: Tenants/upsert, Tenants/deactivate, Tenants/set-parent
/// </summary>
internal class TenantCommands : ITenantCommands
{
    private readonly HttpClient _apiClient;

    public TenantCommands(HttpClient apiClient)
    {
        _apiClient = apiClient;
    }

    public async Task UpsertTenant(UpsertTenantRequest request)
    {
        var response = await _apiClient.PostAsJsonAsync("Tenants/upsert", request);
        await response.EnsureSuccessStatusCodeOrThrowServiceException();
    }

    public async Task DeactivateTenant(string tenantCode)
    {
        // The bare code is wrapped in a SimpleTenantRequest so the body is a JSON object with a
        // single tenant code field rather than a raw string.
        var payload = new SimpleTenantRequest { TenantCode = tenantCode };
        var response = await _apiClient.PostAsJsonAsync("Tenants/deactivate", payload);
        await response.EnsureSuccessStatusCodeOrThrowServiceException();
    }

    public async Task SetParentTenant(string tenantCode, string? parentTenantCode)
    {
        // A null parentTenantCode is still sent, as a null field in the body; what the service
        // does with it is decided server-side.
        var body = new SetParentTenantRequest { TenantCode = tenantCode, ParentTenantCode = parentTenantCode };
        var response = await _apiClient.PutAsJsonAsync("Tenants/set-parent", body);
        await response.EnsureSuccessStatusCodeOrThrowServiceException();
    }
}
