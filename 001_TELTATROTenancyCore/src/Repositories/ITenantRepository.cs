using System;
using System.Threading.Tasks;
using TELTATRO.Common.Tenancy;

namespace TELTATRO.Tenancy.Core.Repositories
{
    public interface ITenantRepository
    {
        /// <summary>
        /// Active and inactive lookups are separate. The inactive lookup takes the first match,
        /// since several inactive tenants may share a code.
        /// </summary>
        Task<Tenant> GetActiveByCode(string tenantCode);
		Task<Tenant> GetFirstInactiveByCode(string tenantCode);

		/// <summary>
		/// All flags default to false, so a call with no arguments asks only for active tenants
		/// without related stores or integrations.
		/// </summary>
		Task<Tenant[]> GetTenants(bool includeInactive = false, bool includeDataStores = false, bool includeEventStores = false,
			bool includeExternalIntegrations = false);
		Task<string[]> GetAllCodes();
		Task<string[]> GetAllTopLevelCodes(bool includeInactive = false);

		/// <summary>
		/// NameValueCollection keeps several values per key, and Get returns them comma-joined.
		/// </summary>
		Task<System.Collections.Specialized.NameValueCollection> GetTenantNamesAndCodes();

		Task<Tenant> GetByExternalTenantID(string externalTenantID);

		Task<(string, DataStoreConfiguration)[]> FindDataStoreConfigurationsWithNameLike(string name, bool includingInactiveTenants = false);
		Task<(string, EventStoreConfiguration)[]> FindEventStoreConfigurationsWithNameLike(string name, bool includingInactiveTenants = false);

		Task<Tenant> GetByExternalTenantAdminAccount(string externalTenantAdminAccount);
        /// <summary>
        /// Deactivation covers subtenants too, while Activate is given a single tenant code.
        /// </summary>
        Task DeactivateWithSubtenants(string tenantCode);
        Task Activate(string tenantCode);

        Task Delete(string tenantCode);

		/// <summary>
		/// Insert or Update the tenant data as specified.
		/// </summary>
		/// <param name="tenantCode">The tenant_code in the tenant.tenant table.</param>
		/// <param name="name">The name in the tenant.tenant table.</param>
		/// <param name="area">The area of the tenant (hiLevel, etc.).</param>
		/// <param name="domain">The domain of the tenant (cifSG, etc.).</param>
		/// <param name="license">The license of the tenant.</param>
		Task Upsert(string tenantCode, string name, string area, string domain, string license);

		/// <summary>
		/// Update the tenant.tenant_code on the tenant with the specified tenantCode
		/// to the value identified by parentTenantCode. 
		/// </summary>
		/// <param name="tenantCode">The tenant_code value that identifies the tenant
		/// for which to update the parent tenant.</param>
		/// <param name="parentTenantCode">The tenant_code value to set in the tenant
		/// that subordinates the tenant identified by the tenantCode value.</param>
        Task SetParentTenantForTenant(string tenantCode, string parentTenantCode);
		Task<Tenant> GetParentTenant(string tenantCode);

		/// <summary>
		/// Each configuration is identified by tenant code plus name, the same pair the matching
		/// Delete call takes.
		/// </summary>
		Task UpsertDataStoreConfiguration(string tenantCode, string name, string type, string connectionString, string[] tags);
		Task DeleteDataStoreConfiguration(string tenantCode, string name);

		Task UpsertEventStoreConfiguration(string tenantCode, string name, string type, string connectionString, string[] tags);
		Task DeleteEventStoreConfiguration(string tenantCode, string name);

		Task UpsertExternalIntegration(string tenantCode, string name, string provider,
			string externalTenantID, string externalOrganizationID, string externalTenantAdminAccount,
			string[] tags);
		Task DeleteExternalIntegration(string tenantCode, string name);
		/// <summary>
		/// The consent is tied to an integration by tenantCode and integrationName, the same pair
		/// DeleteExternalIntegration uses.
		/// </summary>
		Task RecordExternalIntegrationConsent(string tenantCode, string integrationName, DateTime consentGrantedAt, string consentGrantedByUPN);
	}
}
