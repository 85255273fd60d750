/*
 * Declares asynchronous persistence for provisioning status records, saving them and loading them
 * by request ID.
 */
using TELTATRO.Tenancy.Core.Model;
using System;
using System.Threading.Tasks;

namespace TELTATRO.Tenancy.Core.Repositories
{
    public interface IProvisioningStatusStore
    {
        Task Save(TenantProvisioningResult status);
        Task<TenantProvisioningResult> GetByRequestID(Guid requestID);
    }
}
