/*
 * Enumerates the overall stages of a provisioning request; values serialize to JSON as their
 * names.
 */
using Newtonsoft.Json;

namespace TELTATRO.Tenancy.Core.Model.TenantProvioningResultParts
{
    [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
    public enum ProvisioningState
    {
        Pending,
        Provisioning,
        WaitingForSchemaApplication,
        Complete,
        Failed
    }
}
