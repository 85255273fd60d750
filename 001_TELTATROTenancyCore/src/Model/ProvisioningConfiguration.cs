using System.Collections.Generic;

namespace TELTATRO.Tenancy.Core.Model
{
    /// <summary>
    /// Keys compare case-sensitively because the dictionary is created with the default comparer.
    /// With no entries, no Area and Domain combination has a template.
    /// </summary>
    public class ProvisioningConfiguration
    {
        /// <summary>
        /// Queue on which the Tenancy Provisioner should listen for command messages 
        /// (RequestNewTenantProvisioning, TenantSchemaAppliedResult)
        /// </summary>
        public string InboxQueueName { get; set; } = "tenancy-provisioning-inbox";

        /// <summary>
        /// Provisioning settings for Area and Domain combinations (e.g., "hiLevel" and "cifSG")
        /// </summary>
        public Dictionary<string, AreaDomainProvisioningTemplate> AreaDomainTemplates { get; set; } = new();
    }
}
