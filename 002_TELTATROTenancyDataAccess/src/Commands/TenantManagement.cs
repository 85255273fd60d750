/*
 * Calls the Tenancy service's tenant management routes: one reads whether the caller may manage
 * tenants, the other asks the service to copy an existing tenant under a new code and name. Both
 * await EnsureSuccessStatusCodeOrThrowServiceException before using or discarding the response.
 */
using System.Net.Http.Json;
using System.Text.Json;
using TELTATRO.Common.ErrorHandling;

namespace TELTATRO.Tenancy.DataAccess.Commands;

/// <summary>
/// HTTP calls to a Tenancy service for tenant management.
/// Uses: TenantManagement/can-manage and TenantManagement/copy-tenant.
/// </summary>
internal class TenantManagement : ITenantManagement
{
    private readonly HttpClient _apiClient;

    public TenantManagement(HttpClient apiClient)
    {
        _apiClient = apiClient;
    }

    public async Task<bool> CanManage()
    {
        var response = await _apiClient.GetAsync("TenantManagement/can-manage");
        await response.EnsureSuccessStatusCodeOrThrowServiceException();
        // The body is read as a loose JsonElement; a missing canManage property makes GetProperty
        // throw, and a non-boolean value makes GetBoolean throw.
        JsonElement json = await response.Content.ReadFromJsonAsync<JsonElement>();
        return json.GetProperty("canManage").GetBoolean();
    }

    public async Task CopyTenant(string sourceTenantCode, string newTenantCode, string newTenantName)
    {
        //route is  [HttpPost("copy-tenant")]
        var requestBody = new
        {
            SourceTenantCode = sourceTenantCode,
            NewTenantCode = newTenantCode,
            NewTenantName = newTenantName
        };

        var response = await _apiClient.PostAsJsonAsync("TenantManagement/copy-tenant", requestBody);
        await response.EnsureSuccessStatusCodeOrThrowServiceException();

    }
}
