/*
 * Declares asynchronous generation of a tenant code from a state code and company name.
 */
using System.Threading.Tasks;

namespace TELTATRO.Tenancy.Core.Services
{
    public interface ICompanyTenantCodeGenerator
    {
        Task<string> GenerateTenantCode(string stateCode, string companyName);
    }
}
