/*
 * Declares two asynchronous provisioning operations, one for a new-tenant request and one for a
 * schema-applied result, each returning a status record.
 */
using System.Threading.Tasks;
using TELTATRO.Tenancy.Core.Model;

namespace TELTATRO.Tenancy.Core.Services
{
    public interface ITenancyProvisioner
    {
        Task<TenantProvisioningResult> ProvisionNewTenant(RequestNewTenantProvisioning request);
        Task<TenantProvisioningResult> CompleteSchemaProvisioning(TenantSchemaAppliedResult result);
    }
}
