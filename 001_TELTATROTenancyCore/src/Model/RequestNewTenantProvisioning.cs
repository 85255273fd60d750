using System;
using System.Linq;
using TELTATRO.Common.Tenancy;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace TELTATRO.Tenancy.Core.Model
{
    /// <summary>
    /// Payload of the inbox command named by ProvisioningCommands.RequestNewTenantProvisioning,
    /// read through ToPayload. Properties missing from the JSON keep their defaults: null for the
    /// strings and ExternalIntegrationConfiguration, and 0 for ProjectedNumberOfInventoryItems.
    /// Area and Domain also match the combinations that
    /// ProvisioningConfiguration.AreaDomainTemplates is described as keyed by.
    /// </summary>
    public class RequestNewTenantProvisioning
    {
		/// <summary>
		/// A unique identifier for this request - to be used for publishing
		/// status updates back to subscribers (e.g., Tenancy Admin). The
		/// Tenancy Admin should generate a GUID and hold onto it so that
		/// it can correlate incoming changes from Tenancy Provisioner to
		/// specific provisioning requests.
		/// </summary>
        public Guid RequestID { get; set; }

        /// <summary>
        /// Used when generating the tenant_code
        /// </summary>
        public string Area { get; set; }
		/// <summary>
		/// Used when generating the tenant_code
		/// </summary>
		public string Domain { get; set; }
        /// <summary>
        /// The name of the tenant - to be stored in the "name" column of
        /// the tenant.tenant table of the Tenant Registry DB.
        /// </summary>
		public string Name { get; set; }
		/// <summary>
		/// The license for the tenant - to be stored in the "license" column 
		/// of the tenant.tenant table of the Tenant Registry DB.
		/// </summary>
		public string License { get; set; }

		/// <summary>
		/// The projected number of inventory items the tenant will have.
		/// </summary>
        public int ProjectedNumberOfInventoryItems { get; set; }

		/// <summary>
		/// The name of the city to be stored in the "city" column of the 
		/// tenant.tenant row for the new tenant.
		/// </summary>
		public string City { get; set; }

		/// <summary>
		/// The name of the state to be stored in the "state" column of the 
		/// tenant.tenant row for the new tenant.
		/// </summary>
		public string State { get; set; }

		/// <summary>
		/// The name of the country to be stored in the "country" column of the
		/// tenant.tenant row for the new tenant.
		/// </summary>
		public string Country { get; set; }

		/// <summary>
		/// The ExternalIntegrationConfiguration to store in the "external_integration_configuration"
		/// column of tenant.tenant and also to store in tenant.external_integration for each ExternalIntegrationSettings
		/// object.
		/// </summary>
		public ExternalIntegrationConfiguration ExternalIntegrationConfiguration { get; set; }

		/// <summary>
		/// A base64-encoded PNG image to use when generating the tenant's
		/// account-login page.
		/// </summary>
		public string LogoImageBase64 { get; set; }
		/// <summary>
		/// The mimeType of the image stored in the LogoImageBase64 property.
		/// </summary>
		public string LogoImageMimeType { get; set; }
	}
}
