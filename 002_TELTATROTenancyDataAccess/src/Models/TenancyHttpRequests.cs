/*
 * Request and result shapes sent to or read from the Tenancy service's tenant, external
 * integration, data store and event store routes. The Required attributes are DataAnnotations
 * metadata and take effect only where something validates the object; serializing it for an HTTP
 * call does not check them.
 */
using System.ComponentModel.DataAnnotations;

namespace TELTATRO.Tenancy.DataAccess.Models;

public sealed class UpsertExternalIntegrationRequest
{
    /// <summary>
    /// The default! initializers only silence nullable warnings; every such property starts as null
    /// until a caller sets it.
    /// </summary>
    [Required] public string TenantCode { get; set; } = default!;
    [Required] public string Name { get; set; } = default!;
    [Required] public string Provider { get; set; } = default!;
    [Required] public string ExternalTenantID { get; set; } = default!;
    [Required] public string ExternalOrganizationID { get; set; } = default!;
    /// <summary>
    /// Not marked Required, yet typed non-nullable; left unset it is serialized as null.
    /// </summary>
    public string ExternalTenantAdminAccount { get; set; } = default!;
    /// <summary>
    /// Tags stays null unless assigned, so the JSON carries null rather than an empty array.
    /// </summary>
    public string[] Tags { get; set; } = default!;
}

/// <summary>
/// Identifies the integration by tenant code plus integration name, and records who granted
/// consent.
/// </summary>
public sealed class RecordExternalIntegrationConsentRequest
{
    [Required] public string TenantCode { get; set; } = default!;
    [Required] public string IntegrationName { get; set; } = default!;
    [Required] public string ConsentGrantedByUPN { get; set; } = default!;
}

public sealed class DeleteExternalIntegrationRequest
{
    [Required] public string TenantCode { get; set; } = default!;
    [Required] public string Name { get; set; } = default!;
}

/// <summary>
/// License is the only optional field; the other four are marked Required.
/// </summary>
public sealed class UpsertTenantRequest
{
    [Required] public string TenantCode { get; set; } = default!;
    [Required] public string Name { get; set; } = default!;
    [Required] public string Area { get; set; } = default!;
    [Required] public string Domain { get; set; } = default!;
    public string? License { get; set; }
}

/// <summary>
/// ParentTenantCode is nullable, so a request can carry a tenant code with no parent.
/// </summary>
public sealed class SetParentTenantRequest
{
    [Required] public string TenantCode { get; set; } = default!;
    public string? ParentTenantCode { get; set; }
}

public sealed class SimpleTenantRequest
{
    [Required] public string TenantCode { get; set; } = default!;
}

public sealed class UpsertDataStoreConfigurationRequest
{
    [Required] public string TenantCode { get; set; } = default!;
    [Required] public string Name { get; set; } = default!;
    [Required] public string Type { get; set; } = default!;
    /// <summary>
    /// The connection string travels in the JSON body of the upsert call as plain text.
    /// </summary>
    [Required] public string ConnectionString { get; set; } = default!;
    public string[] Tags { get; set; } = default!;
}

public sealed class DeleteDataStoreConfigurationRequest
{
    [Required] public string TenantCode { get; set; } = default!;
    [Required] public string Name { get; set; } = default!;
}

public sealed class UpsertEventStoreConfigurationRequest
{
    [Required] public string TenantCode { get; set; } = default!;
    [Required] public string Name { get; set; } = default!;
    [Required] public string Type { get; set; } = default!;
    [Required] public string ConnectionString { get; set; } = default!;
    /// <summary>
    /// Tags stays null unless assigned, so the JSON carries null rather than an empty array.
    /// </summary>
    public string[] Tags { get; set; } = default!;
}

public sealed class DeleteEventStoreConfigurationRequest
{
    [Required] public string TenantCode { get; set; } = default!;
    [Required] public string Name { get; set; } = default!;
}

/// <summary>
/// Holds the same three fields that TenantManagement.CopyTenant sends in its anonymous body.
/// </summary>
public sealed class CopyTenantRequest
{
    [Required] public string SourceTenantCode { get; set; } = default!;
    [Required] public string NewTenantCode { get; set; } = default!;
    [Required] public string NewTenantName { get; set; } = default!;
}

public sealed class TenantCodeGenerationResult
{
    /// <summary>
    /// The required modifier forces any object initializer to set TenantCode.
    /// </summary>
    public required string TenantCode { get; init; }
}
