// Stand-in for the maker's shared library (TELTATRO.Common.Tenancy): only the members that the
// Tenancy libraries and the Tenancy service stand-in use.
namespace TELTATRO.Common.Tenancy;

/// <summary>
/// A tenant as the Tenancy service returns it.
/// </summary>
public class Tenant
{
    public string TenantCode { get; set; }
    public string Name { get; set; }
    public string Area { get; set; }
    public string Domain { get; set; }
    public string License { get; set; }
    public string ParentTenantCode { get; set; }
}

public class DataStoreConfiguration
{
    public string Name { get; set; }
    public string Type { get; set; }
    public string ConnectionString { get; set; }
    public string[] Tags { get; set; }
}

public class EventStoreConfiguration
{
    public string Name { get; set; }
    public string Type { get; set; }
    public string ConnectionString { get; set; }
    public string[] Tags { get; set; }
}

/// <summary>
/// Nothing in the project reads a member of it, so it has none here.
/// </summary>
public class ExternalIntegrationConfiguration
{
}
