/*
 * Enumerates the states of a single provisioning step, written to JSON as names rather than
 * numbers.
 */
using Newtonsoft.Json;

namespace TELTATRO.Tenancy.Core.Model.TenantProvioningResultParts
{
    [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
    public enum ProvisioningStepState
    {
        Pending,
        InProgress,
        Complete,
        Failed
    }
}
