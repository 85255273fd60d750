/*
 * Reads tenants from the Tenancy service: every active tenant, one tenant by code, and a tenant's
 * parent. The two single-tenant lookups turn a 404 into null; any other status goes through
 * EnsureSuccessStatusCodeOrThrowServiceException before the JSON body is read.
 */
using System.Net;
using System.Net.Http.Json;
using TELTATRO.Common.ErrorHandling;
using TELTATRO.Common.Tenancy;

namespace TELTATRO.Tenancy.DataAccess.Queries;

/// <summary>
/// HTTP calls to a Tenancy service to retrieve tenants.
/// Uses routes: ActiveTenants, Tenants/get-parent and Tenants/byCode
/// </summary>
internal class TenantQueries : ITenantQueries
{
    private readonly HttpClient _apiClient;

    public TenantQueries(HttpClient apiClient)
    {
        _apiClient = apiClient;
    }

    public async Task<Tenant[]> GetActiveTenants()
    {
        var response = await _apiClient.GetAsync("ActiveTenants");
        await response.EnsureSuccessStatusCodeOrThrowServiceException();
        // A JSON null body becomes an empty array, so callers never receive null for the list.
        return await response.Content.ReadFromJsonAsync<Tenant[]>()
               ?? Array.Empty<Tenant>();
    }
    public async Task<Tenant?> GetParentTenant(string tenantCode)
    {
        string route = $"Tenants/get-parent?tenantCode={Uri.EscapeDataString(tenantCode)}";
        var response = await _apiClient.GetAsync(route);

        // Checked before EnsureSuccessStatusCodeOrThrowServiceException, so a missing parent gives
        // null instead of going through the status helper.
        if (response.StatusCode == HttpStatusCode.NotFound)
            return null;

        await response.EnsureSuccessStatusCodeOrThrowServiceException();
        // A JSON null body also yields null, the same result as a 404.
        return await response.Content.ReadFromJsonAsync<Tenant>();
    }

    public async Task<Tenant?> GetByCode(string tenantCode)
    {
        string route = $"Tenants/byCode?tenantCode={Uri.EscapeDataString(tenantCode)}";
        var response = await _apiClient.GetAsync(route);

        // NotFound is treated as no tenant with that code and returns null without touching the
        // body.
        if (response.StatusCode == HttpStatusCode.NotFound)
            return null;

        await response.EnsureSuccessStatusCodeOrThrowServiceException();
        return await response.Content.ReadFromJsonAsync<Tenant>();
    }
}
