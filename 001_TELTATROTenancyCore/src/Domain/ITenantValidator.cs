/*
 * Declares an asynchronous validation run against a supplied tenant repository, with its outcome
 * reported as a HealthCheckResult.
 */
using TELTATRO.Common.Tenancy;
using TELTATRO.Tenancy.Core.Repositories;
using System.Threading.Tasks;

namespace TELTATRO.Tenancy.Core.Domain
{
    public interface ITenantValidator
    {
        Task<HealthCheckResult> ValidateAllTenants(ITenantRepository tenantRepository);
    }
}
