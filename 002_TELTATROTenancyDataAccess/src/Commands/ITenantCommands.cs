using TELTATRO.Tenancy.DataAccess.Models;

namespace TELTATRO.Tenancy.DataAccess.Commands;

/// <summary>
/// Changes tenants on a Tenancy service.
/// </summary>
public interface ITenantCommands
{
    Task UpsertTenant(UpsertTenantRequest request);
    Task DeactivateTenant(string tenantCode);
    Task SetParentTenant(string tenantCode, string? parentTenantCode);
}
