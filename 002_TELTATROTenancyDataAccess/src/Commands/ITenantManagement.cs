namespace TELTATRO.Tenancy.DataAccess.Commands;

/// <summary>
/// Tenant management on a Tenancy service.
/// </summary>
public interface ITenantManagement
{
    Task<bool> CanManage();
    Task CopyTenant(string sourceTenantCode, string newTenantCode, string newTenantName);
}
