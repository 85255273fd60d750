using TELTATRO.Common.Tenancy;

namespace TELTATRO.Tenancy.DataAccess.Queries;

/// <summary>
/// Reads tenants from a Tenancy service. The single-tenant lookups give null for an unknown code.
/// </summary>
public interface ITenantQueries
{
    Task<Tenant[]> GetActiveTenants();
    Task<Tenant?> GetParentTenant(string tenantCode);
    Task<Tenant?> GetByCode(string tenantCode);
}
