using TELTATRO.Common;
using TELTATRO.Common.Configuration;
using TELTATRO.Common.Http;
using TELTATRO.Common.Logging;
using TELTATRO.Common.OtherExtensions;
using TELTATRO.IdentityClient.Basic.AccessToken.DelegatingHandlers;
using TELTATRO.Tenancy.DataAccess.Commands;
using TELTATRO.Tenancy.DataAccess.Queries;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Options;
using System.Net.Http.Headers;

namespace TELTATRO.Tenancy.DataAccess.Extensions;

/// <summary>
/// Adds the API key header to every request passing through this handler. Through the DI
/// registration below, the key is never null or empty, because the factory throws first.
/// </summary>
public class APIKeyDelegatingHandler(string? apiKey) : DelegatingHandler
{
    private readonly string? _apiKey = apiKey;
    private const string ApiKeyHeaderName = "X-API-KEY";

    protected override async Task<HttpResponseMessage> SendAsync(
        HttpRequestMessage request,
        CancellationToken cancellationToken)
    {
        // Add the API key header to the request
        request.Headers.Add(ApiKeyHeaderName, _apiKey);

        // Call base (which invokes the message handler pipeline)
        return await base.SendAsync(request, cancellationToken);
    }
}

/// <summary>
/// Extensions for the service collections
/// </summary>
public static class ServiceExtensions
{
    /// <summary>
    /// Adds the tenant configuration query service using an API Key retrieved from static configuration
    /// </summary>
    /// <param name="services"></param>
    /// <param name="errorLogger"></param>
    public static void AddTenancyDataAccessWithAPIKeyOnly(this IServiceCollection services, IErrorLogger errorLogger)
    {
        // Same registration with no custom primary handler.
        services.AddTenancyDataAccessWithAPIKeyOnly(errorLogger, primaryHttpMessageHandlerFunc: null);
    }

    /// <summary>
    /// Adds the minimal services needed for tenant configuration queries using API key authentication.
    /// Configuration will be resolved at runtime from AppEnvironmentConfiguration.
    /// </summary>
    /// <param name="services"></param>
    public static void AddTenancyDataAccessDeferredConfigurationUntilRuntime(this IServiceCollection services)
    {
        // Transient, and the check runs on every resolution. Configuration may therefore be loaded
        // after registration, as long as it is ready before the first resolve.
        services.AddTransient<ITenantConfigurationQueries>(serviceProvider =>
        {
            var runtimeHttpClientFactory = serviceProvider.GetRequiredService<IRuntimeHttpClientFactory>();
            var errorLogger = serviceProvider.GetRequiredService<IErrorLogger>();

            // Logged before throwing so the failure reaches the error log even if a caller
            // swallows the exception.
            if (!runtimeHttpClientFactory.IsClientConfigured("TenancyService"))
            {
                string message = "TenancyService HTTP client has not been configured. Ensure that AppEnvironmentConfiguration has been loaded and IRuntimeHttpClientFactory.ConfigureClients() has been called before attempting to use ITenantConfigurationQueries.";
                errorLogger.AddToErrorLog(message, LogMetaData.None);
                throw new InvalidOperationException(message);
            }

            var httpClient = runtimeHttpClientFactory.GetClient("TenancyService");
            return new TenantConfigurationQueries(httpClient, errorLogger);
        });
    }

    /// <summary>
    /// Validates that the TenancyService HTTP client is properly configured.
    /// Should be called after IRuntimeHttpClientFactory.ConfigureClients() has been called.
    /// </summary>
    /// <param name="serviceProvider"></param>
    /// <param name="errorLogger"></param>
    /// <returns>True if properly configured, false otherwise</returns>
    public static bool ValidateTenancyServiceConfiguration(this IServiceProvider serviceProvider, IErrorLogger errorLogger)
    {
        // Never throws. Every failure is logged and reported as false.
        try
        {
            var runtimeHttpClientFactory = serviceProvider.GetRequiredService<IRuntimeHttpClientFactory>();
            
            if (!runtimeHttpClientFactory.IsClientConfigured("TenancyService"))
            {
                errorLogger.AddWarningToErrorLog(
                    "TenancyService HTTP client is not configured", 
                    LogMetaData.None);
                return false;
            }

            // A configured client without a configuration object still counts as not configured.
            var config = runtimeHttpClientFactory.GetConfiguration("TenancyService");
            if (config is null)
            {
                errorLogger.AddWarningToErrorLog(
                    "TenancyService configuration is null", 
                    LogMetaData.None);
                return false;
            }

            errorLogger.AddToSystemLog(
                $"TenancyService configured: {config.ServiceAPIBaseURL} with {config.AuthenticationType} authentication",
                LogMetaData.None);
            
            return true;
        }
        catch (Exception ex)
        {
            errorLogger.AddToErrorLog(
                ex, 
                "Failed to validate TenancyService configuration", 
                LogMetaData.None);
            return false;
        }
    }

    /// <summary>
    /// Adds the tenant configuration query service using an API Key retrieved from static configuration
    /// </summary>
    /// <param name="services"></param>
    /// <param name="errorLogger"></param>
    /// <param name="primaryHttpMessageHandlerFunc">optional</param>
    public static void AddTenancyDataAccessWithAPIKeyOnly(this IServiceCollection services, IErrorLogger errorLogger, Func<HttpMessageHandler>? primaryHttpMessageHandlerFunc)
    {
        services
            .AddOptions<TenancyClientConfiguration>()
            .BindConfiguration("TenancyClientConfiguration");
        // This registration constructs the type directly and is not bound from configuration. The
        // bound values are read through IOptionsSnapshot.
        services.AddScoped<TenancyClientConfiguration>();

        //make loggingHandler available
        services.AddTransient<LoggingDelegatingHandler>();
        services.AddTransient<APIKeyDelegatingHandler>(serviceProvider =>
        {
            string? apiKey = serviceProvider.GetRequiredService<IOptionsSnapshot<TenancyClientConfiguration>>().Get(name: null).TenantConfigurationQueryAccessKey;

            // The key is read each time the factory builds a new handler chain, not per request. A
            // missing or empty key fails there, on first client use rather than at startup.
            if (string.IsNullOrEmpty(apiKey))
            {
                throw new Exception("AddTenancyDataAccessWithAPIKeyOnly: Tenancy service API Key was not found.  Check the configuration.");
            }
            return new APIKeyDelegatingHandler(apiKey);
        });

        // Register the typed HttpClient for TenancyService with factory function to support runtime configuration
        // Order matters:  LoggingDelegatingHandler needs to be added before APIKeyDelegatingHandler
        IHttpClientBuilder httpClientBuilder = services
            .AddHttpClient<ITenantConfigurationQueries, TenantConfigurationQueries>(SetupTenancyHttpClient)
            .AddHttpMessageHandler<LoggingDelegatingHandler>()
            .AddHttpMessageHandler<APIKeyDelegatingHandler>();
        if (primaryHttpMessageHandlerFunc is not null)
        {
            httpClientBuilder.ConfigurePrimaryHttpMessageHandler(primaryHttpMessageHandlerFunc);
        }
    }

    /// <summary>
    /// Add in the logic to handle the basic API querying from a client API or any UI service.
    /// clientConfig returns the Tenancy service base URL and the access key.
    /// </summary>
    /// <param name="services"></param>
    /// <param name="clientConfig"></param>
    public static void AddTenancyUIComponentsDataAccess(this IServiceCollection services, Func<IServiceProvider, (string BaseUrl, string AccessKey)> clientConfig)
    {
        // Every typed client runs clientConfig again each time one is created. It sends the key as
        // a default header rather than through APIKeyDelegatingHandler.
        services.AddHttpClient<ITenantQueries, TenantQueries>((sp, client) =>
        {
            SetupTenancyApiClient(sp, client, clientConfig);
        });
        services.AddHttpClient<ITenantCommands, TenantCommands>((sp, client) =>
        {
            SetupTenancyApiClient(sp, client, clientConfig);
        });
        services.AddHttpClient<IDataStoreQueries, DataStoreQueries>((sp, client) =>
        {
            SetupTenancyApiClient(sp, client, clientConfig);
        });
        services.AddHttpClient<IDataStoreCommands, DataStoreCommands>((sp, client) =>
        {
            SetupTenancyApiClient(sp, client, clientConfig);
        });
        services.AddHttpClient<IEventStoreQueries, EventStoreQueries>((sp, client) =>
        {
            SetupTenancyApiClient(sp, client, clientConfig);
        });
        services.AddHttpClient<IEventStoreCommands, EventStoreCommands>((sp, client) =>
        {
            SetupTenancyApiClient(sp, client, clientConfig);
        });

        services.AddHttpClient<ITenantManagement, TenantManagement>((sp, client) =>
        {
            SetupTenancyApiClient(sp, client, clientConfig);
        });
    }

    /// <summary>
    /// The configure action receives the root provider, and IOptionsSnapshot is scoped, so a scope
    /// is created to resolve it.
    /// </summary>
    static private readonly Action<IServiceProvider, HttpClient> SetupTenancyHttpClient = (serviceProvider, c) =>
    {
        // Dynamically resolve configuration at runtime using the service provider
        using (IServiceScope scope = serviceProvider.CreateScope())
        {
            var opts = scope.ServiceProvider
                    .GetRequiredService<IOptionsSnapshot<TenancyClientConfiguration>>()
                    .Value;
            
            // Use the dynamically resolved tenancy service URL
            c.BaseAddress = opts.TenantConfigurationQueryUrl.EnsureLastSlash().ToAbsoluteUri();
            
            c.MaxResponseContentBufferSize = int.MaxValue;
        }
    };

    /// <summary>
    /// Sets the client's base address and X-API-KEY header from the caller's (BaseUrl, AccessKey).
    /// </summary>
    static void SetupTenancyApiClient(IServiceProvider serviceProvider, HttpClient client, Func<IServiceProvider, (string BaseUrl, string AccessKey)> tenancyClientConfigValues)
    {
        // Dynamically resolve configuration at runtime using the service provider
        (string BaseUrl, string AccessKey) tenancyClientConfig = tenancyClientConfigValues.Invoke(serviceProvider);

        // use appropriate API BaseUrl retrieved from configuration
        client.BaseAddress = new Uri(tenancyClientConfig.BaseUrl.EnsureLastSlash());

        // Add in the access key to the raw request header as expected from Tenancy Service
        client.DefaultRequestHeaders.Add("X-API-KEY", tenancyClientConfig.AccessKey);
    }
}
