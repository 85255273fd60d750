// Stand-in for the Tenancy service that TELTATRO.Tenancy.DataAccess talks to: an in-memory
// ASP.NET Core minimal API serving only the routes that the library calls. A request whose
// X-API-KEY header differs from ApiKey in appsettings.json is refused with 401.
using Microsoft.AspNetCore.Mvc;
using TELTATRO.Common.Tenancy;
using TELTATRO.Tenancy.DataAccess.Models;

TenancyServiceApp.Create(args).Run();

public static class TenancyServiceApp
{
    private sealed class TenantRecord
    {
        public required Tenant Tenant { get; init; }
        public bool Active { get; set; } = true;
        public OrderedDictionary<string, DataStoreConfiguration> DataStores { get; init; } = [];
        public OrderedDictionary<string, EventStoreConfiguration> EventStores { get; init; } = [];
    }

    /// <summary>
    /// Builds the service; it reads its settings from the folder it runs from and listens where
    /// --urls says.
    /// </summary>
    public static WebApplication Create(string[] args)
    {
        WebApplication app = WebApplication.CreateBuilder(new WebApplicationOptions { Args = args, ContentRootPath = AppContext.BaseDirectory }).Build();
        string apiKey = app.Configuration["ApiKey"] ?? throw new InvalidOperationException("ApiKey is missing from appsettings.json.");
        var tenants = new Dictionary<string, TenantRecord>();
        // One request at a time, so no handler sees the state half changed.
        var gate = new SemaphoreSlim(1);

        app.Use(async (context, next) =>
        {
            if (context.Request.Headers["X-API-KEY"] != apiKey)
            {
                context.Response.StatusCode = StatusCodes.Status401Unauthorized;
                return;
            }
            await gate.WaitAsync();
            try { await next(context); } finally { gate.Release(); }
        });

        TenantRecord? Find(string? tenantCode) => tenantCode is not null && tenants.TryGetValue(tenantCode, out TenantRecord? record) ? record : null;
        TenantRecord? FindActive(string tenantCode) => Find(tenantCode) is { Active: true } record ? record : null;
        IResult Change(string tenantCode, Action<TenantRecord> change)
        {
            if (Find(tenantCode) is not { } record)
            {
                return Results.NotFound();
            }
            change(record);
            return Results.Ok();
        }
        void DeactivateWithSubtenants(TenantRecord record)
        {
            record.Active = false;
            foreach (TenantRecord subtenant in tenants.Values.Where(r => r.Active && r.Tenant.ParentTenantCode == record.Tenant.TenantCode))
            {
                DeactivateWithSubtenants(subtenant);
            }
        }

        app.MapGet("ActiveTenants", () => tenants.Values.Where(r => r.Active).Select(r => r.Tenant).ToArray());
        app.MapGet("Tenants/byCode", (string tenantCode) =>
            Find(tenantCode) is { } record ? Results.Ok(record.Tenant) : Results.NotFound());
        app.MapGet("Tenants/get-parent", (string tenantCode) =>
            Find(Find(tenantCode)?.Tenant.ParentTenantCode) is { } parent ? Results.Ok(parent.Tenant) : Results.NotFound());
        app.MapPost("Tenants/upsert", (UpsertTenantRequest request) =>
        {
            Tenant tenant = Find(request.TenantCode)?.Tenant ?? (tenants[request.TenantCode] = new TenantRecord { Tenant = new Tenant { TenantCode = request.TenantCode } }).Tenant;
            (tenant.Name, tenant.Area, tenant.Domain, tenant.License) = (request.Name, request.Area, request.Domain, request.License);
            return Results.Ok();
        });
        app.MapPost("Tenants/deactivate", (SimpleTenantRequest request) => Change(request.TenantCode, DeactivateWithSubtenants));
        app.MapPut("Tenants/set-parent", (SetParentTenantRequest request) =>
            Change(request.TenantCode, record => record.Tenant.ParentTenantCode = request.ParentTenantCode));

        app.MapGet("ActiveTenants/{tenantCode}/DataStoreConfigurations", (string tenantCode, string? tag) =>
            FindActive(tenantCode) is { } record ? Results.Ok(record.DataStores.Values.Where(c => HasTag(c.Tags, tag)).ToArray()) : Results.NotFound());
        app.MapGet("ActiveTenants/{tenantCode}/DataStoreConfigurations/Names", (string tenantCode, string? tag) =>
            FindActive(tenantCode) is { } record ? Results.Ok(record.DataStores.Values.Where(c => HasTag(c.Tags, tag)).Select(c => c.Name).ToArray()) : Results.NotFound());
        app.MapPost("DataStoreConfigurations/upsert", (UpsertDataStoreConfigurationRequest request) =>
            Change(request.TenantCode, record => record.DataStores[request.Name] = new DataStoreConfiguration
            {
                Name = request.Name, Type = request.Type, ConnectionString = request.ConnectionString, Tags = request.Tags
            }));
        app.MapDelete("DataStoreConfigurations/remove", ([FromBody] DeleteDataStoreConfigurationRequest request) =>
            Change(request.TenantCode, record => record.DataStores.Remove(request.Name)));

        app.MapGet("ActiveTenants/{tenantCode}/EventStoreConfigurations", (string tenantCode, string? tag) =>
            FindActive(tenantCode) is { } record ? Results.Ok(record.EventStores.Values.Where(c => HasTag(c.Tags, tag)).ToArray()) : Results.NotFound());
        app.MapPost("EventStoreConfigurations/upsert", (UpsertEventStoreConfigurationRequest request) =>
            Change(request.TenantCode, record => record.EventStores[request.Name] = new EventStoreConfiguration
            {
                Name = request.Name, Type = request.Type, ConnectionString = request.ConnectionString, Tags = request.Tags
            }));
        app.MapDelete("EventStoreConfigurations/remove", ([FromBody] DeleteEventStoreConfigurationRequest request) =>
            Change(request.TenantCode, record => record.EventStores.Remove(request.Name)));

        app.MapGet("TenantManagement/can-manage", () => new { canManage = true });
        app.MapPost("TenantManagement/copy-tenant", (CopyTenantRequest request) =>
        {
            // A tenant already holding the new code is replaced by the copy.
            if (Find(request.SourceTenantCode) is not { } source)
            {
                return Results.NotFound();
            }
            tenants[request.NewTenantCode] = new TenantRecord
            {
                Tenant = new Tenant
                {
                    TenantCode = request.NewTenantCode, Name = request.NewTenantName,
                    Area = source.Tenant.Area, Domain = source.Tenant.Domain, License = source.Tenant.License
                },
                DataStores = new(source.DataStores),
                EventStores = new(source.EventStores)
            };
            return Results.Ok();
        });

        return app;
    }

    /// <summary>
    /// An empty tag keeps every configuration.
    /// </summary>
    private static bool HasTag(string[]? tags, string? tag) => string.IsNullOrEmpty(tag) || (tags ?? []).Contains(tag);
}
