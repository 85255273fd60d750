// Stand-in for the maker's shared library (TELTATRO.Common.Configuration): only the members that
// the Tenancy libraries call.
namespace TELTATRO.Common.Configuration;

/// <summary>
/// Bound from the configuration section of the same name.
/// </summary>
public class TenancyClientConfiguration
{
    public string TenantConfigurationQueryUrl { get; set; }
    public string TenantConfigurationQueryAccessKey { get; set; }
}
