using System.Net;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using TELTATRO.Common.Http;
using TELTATRO.Common.Logging;
using TELTATRO.Tenancy.DataAccess.Commands;
using TELTATRO.Tenancy.DataAccess.Extensions;
using TELTATRO.Tenancy.DataAccess.Models;
using TELTATRO.Tenancy.DataAccess.Queries;

namespace TELTATRO.Tenancy.Tests;

/// <summary>
/// The Tenancy service stand-in, running in this process on a free loopback port.
/// </summary>
public sealed class TenancyServiceFixture : IAsyncLifetime
{
    public WebApplication App { get; } = TenancyServiceApp.Create(["--urls", "http://127.0.0.1:0"]);
    public string BaseUrl => App.Urls.Single();
    public string ApiKey => App.Configuration["ApiKey"]!;
    public Task InitializeAsync() => App.StartAsync();
    public Task DisposeAsync() => App.DisposeAsync().AsTask();
}

public class DataAccessTests(TenancyServiceFixture service) : IClassFixture<TenancyServiceFixture>
{
    private static readonly IErrorLogger ErrorLogger = new ConsoleErrorLogger();

    /// <summary>
    /// A host's services: the error logger, the configuration section TenancyClientConfiguration,
    /// and what the test registers.
    /// </summary>
    private ServiceProvider Services(Action<IServiceCollection> register, string? baseUrl = null, string? apiKey = null)
    {
        var services = new ServiceCollection();
        services.AddSingleton(ErrorLogger);
        services.AddSingleton<IConfiguration>(new ConfigurationBuilder().AddInMemoryCollection(new Dictionary<string, string?>
        {
            ["TenancyClientConfiguration:TenantConfigurationQueryUrl"] = baseUrl ?? service.BaseUrl,
            ["TenancyClientConfiguration:TenantConfigurationQueryAccessKey"] = apiKey
        }).Build());
        register(services);
        return services.BuildServiceProvider();
    }

    private ServiceProvider UIComponents(string? apiKey = null) =>
        Services(services => services.AddTenancyUIComponentsDataAccess(_ => (service.BaseUrl, apiKey ?? service.ApiKey)));

    private ServiceProvider Deferred(RuntimeHttpClientFactory factory) => Services(services =>
    {
        services.AddSingleton<IRuntimeHttpClientFactory>(factory);
        services.AddTenancyDataAccessDeferredConfigurationUntilRuntime();
    });

    private RuntimeHttpClientFactory ConfiguredFactory()
    {
        var factory = new RuntimeHttpClientFactory();
        factory.ConfigureClients(new Dictionary<string, RuntimeHttpClientConfiguration>
        {
            ["TenancyService"] = new() { ServiceAPIBaseURL = service.BaseUrl, AuthenticationType = HttpClientAuthenticationType.APIKey, APIKey = service.ApiKey }
        });
        return factory;
    }

    private static async Task AddTenant(ServiceProvider provider, string tenantCode, string? parentTenantCode = null)
    {
        var commands = provider.GetRequiredService<ITenantCommands>();
        await commands.UpsertTenant(new UpsertTenantRequest { TenantCode = tenantCode, Name = $"{tenantCode} name", Area = "hiLevel", Domain = "cifSG", License = "gold" });
        await commands.SetParentTenant(tenantCode, parentTenantCode);
    }

    private static Task AddDataStore(ServiceProvider provider, string tenantCode, string name, params string[] tags) =>
        provider.GetRequiredService<IDataStoreCommands>().UpsertDataStoreConfiguration(new UpsertDataStoreConfigurationRequest
        {
            TenantCode = tenantCode, Name = name, Type = "postgresql", ConnectionString = $"Database={name}", Tags = tags
        });

    [Fact]
    public async Task TenantQueries_FindTenantsAndParents_AndGiveNullOn404()
    {
        using var provider = UIComponents();
        await AddTenant(provider, "Q-PARENT");
        await AddTenant(provider, "Q-CHILD", "Q-PARENT");
        var queries = provider.GetRequiredService<ITenantQueries>();

        Assert.Contains("Q-CHILD", (await queries.GetActiveTenants()).Select(t => t.TenantCode));
        var child = await queries.GetByCode("Q-CHILD");
        Assert.Equal(("Q-CHILD name", "hiLevel", "cifSG", "gold", "Q-PARENT"), (child!.Name, child.Area, child.Domain, child.License, child.ParentTenantCode));
        Assert.Equal("Q-PARENT", (await queries.GetParentTenant("Q-CHILD"))!.TenantCode);

        Assert.Null(await queries.GetParentTenant("Q-PARENT"));
        Assert.Null(await queries.GetByCode("Q-UNKNOWN"));
    }

    [Fact]
    public async Task TenantCommands_ClearParent_AndDeactivateWithSubtenants()
    {
        using var provider = UIComponents();
        await AddTenant(provider, "C-ROOT");
        await AddTenant(provider, "C-SUB", "C-ROOT");
        await AddTenant(provider, "C-SUBSUB", "C-SUB");
        await AddTenant(provider, "C-OTHER", "C-ROOT");
        var commands = provider.GetRequiredService<ITenantCommands>();
        var queries = provider.GetRequiredService<ITenantQueries>();

        await commands.SetParentTenant("C-OTHER", null);
        Assert.Null(await queries.GetParentTenant("C-OTHER"));

        await commands.DeactivateTenant("C-ROOT");
        string[] active = (await queries.GetActiveTenants()).Select(t => t.TenantCode).ToArray();
        Assert.DoesNotContain("C-ROOT", active);
        Assert.DoesNotContain("C-SUB", active);
        Assert.DoesNotContain("C-SUBSUB", active);
        Assert.Contains("C-OTHER", active);
    }

    [Fact]
    public async Task DataStores_UpsertFilterByTagAndDelete()
    {
        using var provider = UIComponents();
        await AddTenant(provider, "DS");
        await AddDataStore(provider, "DS", "ds-data", "purpose=tenant-data");
        await AddDataStore(provider, "DS", "ds-reports", "purpose=reporting");
        var queries = provider.GetRequiredService<IDataStoreQueries>();

        Assert.Equal("ds-reports", (await queries.GetDataStores("DS", "purpose=reporting")).Single().Name);
        await provider.GetRequiredService<IDataStoreCommands>().DeleteDataStoreConfiguration(new DeleteDataStoreConfigurationRequest { TenantCode = "DS", Name = "ds-reports" });
        var remaining = (await queries.GetDataStores("DS")).Single();
        Assert.Equal(("ds-data", "postgresql", "Database=ds-data"), (remaining.Name, remaining.Type, remaining.ConnectionString));
    }

    [Fact]
    public async Task EventStores_UpsertFilterByTagAndDelete()
    {
        using var provider = UIComponents();
        await AddTenant(provider, "ES");
        var commands = provider.GetRequiredService<IEventStoreCommands>();
        await commands.UpsertEventStoreConfiguration(new UpsertEventStoreConfigurationRequest { TenantCode = "ES", Name = "es-main", Type = "mssql", ConnectionString = "Database=es", Tags = ["purpose=events"] });
        await commands.UpsertEventStoreConfiguration(new UpsertEventStoreConfigurationRequest { TenantCode = "ES", Name = "es-audit", Type = "mssql", ConnectionString = "Database=audit", Tags = ["purpose=audit"] });
        var queries = provider.GetRequiredService<IEventStoreQueries>();

        Assert.Equal("es-audit", (await queries.GetEventStores("ES", "purpose=audit")).Single().Name);
        await commands.DeleteEventStoreConfiguration(new DeleteEventStoreConfigurationRequest { TenantCode = "ES", Name = "es-audit" });
        Assert.Equal("es-main", (await queries.GetEventStores("ES")).Single().Name);
    }

    [Fact]
    public async Task TenantManagement_CanManageAndCopiesTenantWithStores()
    {
        using var provider = UIComponents();
        await AddTenant(provider, "M-SOURCE");
        await AddDataStore(provider, "M-SOURCE", "m-data");
        var management = provider.GetRequiredService<ITenantManagement>();

        Assert.True(await management.CanManage());
        await management.CopyTenant("M-SOURCE", "M-COPY", "Copied tenant");
        var copy = await provider.GetRequiredService<ITenantQueries>().GetByCode("M-COPY");
        Assert.Equal(("Copied tenant", "hiLevel", "cifSG", "gold"), (copy!.Name, copy.Area, copy.Domain, copy.License));
        Assert.Equal("m-data", (await provider.GetRequiredService<IDataStoreQueries>().GetDataStores("M-COPY")).Single().Name);
    }

    [Fact]
    public async Task APIKeyOnly_ReadsDataStoreNames_AlsoFromAnActiveTenantsBaseUrl()
    {
        using (var setup = UIComponents())
        {
            await AddTenant(setup, "N");
            await AddDataStore(setup, "N", "n-first", "purpose=tenant-data");
            await AddDataStore(setup, "N", "n-second", "purpose=reporting");
        }
        bool primaryHandlerUsed = false;
        using var provider = Services(services => services.AddTenancyDataAccessWithAPIKeyOnly(ErrorLogger, () =>
        {
            primaryHandlerUsed = true;
            return new SocketsHttpHandler();
        }), apiKey: service.ApiKey);
        var queries = provider.GetRequiredService<ITenantConfigurationQueries>();

        Assert.Equal(["n-second"], await queries.GetDataStoreNamesForTag("N", "purpose=reporting"));
        Assert.Equal("n-first", await queries.GetDefaultDataStoreName("N"));
        Assert.True(primaryHandlerUsed);

        using var master = Services(services => services.AddTenancyDataAccessWithAPIKeyOnly(ErrorLogger), $"{service.BaseUrl}/ActiveTenants/", service.ApiKey);
        Assert.Equal(["n-first", "n-second"], await master.GetRequiredService<ITenantConfigurationQueries>().GetDataStoreNamesForTag("N", ""));
    }

    [Fact]
    public void APIKeyOnly_WithoutAKey_FailsWithTheLibrarysMessage()
    {
        using var provider = Services(services => services.AddTenancyDataAccessWithAPIKeyOnly(ErrorLogger));
        var error = Assert.ThrowsAny<Exception>(() => provider.GetRequiredService<ITenantConfigurationQueries>());
        Assert.Contains("Tenancy service API Key was not found", error.Message);
    }

    [Fact]
    public async Task Deferred_UsesTheRuntimeClient_AndThrowsUntilItIsConfigured()
    {
        using (var setup = UIComponents())
        {
            await AddTenant(setup, "R");
            await AddDataStore(setup, "R", "r-data", "purpose=tenant-data");
        }
        using var configured = Deferred(ConfiguredFactory());
        Assert.Equal(["r-data"], await configured.GetRequiredService<ITenantConfigurationQueries>().GetDataStoreNamesForTag("R", "purpose=tenant-data"));

        using var unconfigured = Deferred(new RuntimeHttpClientFactory());
        var error = Assert.Throws<InvalidOperationException>(() => unconfigured.GetRequiredService<ITenantConfigurationQueries>());
        Assert.StartsWith("TenancyService HTTP client has not been configured.", error.Message);
    }

    [Fact]
    public void ValidateTenancyServiceConfiguration_IsTrueOnlyWithAConfiguredClient()
    {
        using var configured = Deferred(ConfiguredFactory());
        Assert.True(configured.ValidateTenancyServiceConfiguration(ErrorLogger));

        using var unconfigured = Deferred(new RuntimeHttpClientFactory());
        Assert.False(unconfigured.ValidateTenancyServiceConfiguration(ErrorLogger));

        using var withoutFactory = Services(services => services.AddTenancyDataAccessDeferredConfigurationUntilRuntime());
        Assert.False(withoutFactory.ValidateTenancyServiceConfiguration(ErrorLogger));
    }

    [Fact]
    public async Task NonSuccessAnswers_Throw()
    {
        using var wrongKey = UIComponents(apiKey: "not-the-key");
        var error = await Assert.ThrowsAsync<HttpRequestException>(() => wrongKey.GetRequiredService<ITenantQueries>().GetActiveTenants());
        Assert.Equal(HttpStatusCode.Unauthorized, error.StatusCode);

        using var provider = UIComponents();
        error = await Assert.ThrowsAsync<HttpRequestException>(() => provider.GetRequiredService<IDataStoreQueries>().GetDataStores("X-UNKNOWN"));
        Assert.Equal(HttpStatusCode.NotFound, error.StatusCode);
    }
}
