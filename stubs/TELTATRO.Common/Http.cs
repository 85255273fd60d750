// Stand-in for the maker's shared library (TELTATRO.Common.Http): only the members that the
// Tenancy libraries call, and one small factory for callers to register.
using System.Collections.Concurrent;
using TELTATRO.Common.OtherExtensions;

namespace TELTATRO.Common.Http;

/// <summary>
/// Hands out HttpClients by name, from configurations given at run time.
/// </summary>
public interface IRuntimeHttpClientFactory
{
    bool IsClientConfigured(string clientName);
    HttpClient GetClient(string clientName);
    /// <summary>
    /// Null when no client of that name is configured.
    /// </summary>
    RuntimeHttpClientConfiguration GetConfiguration(string clientName);
}

public enum HttpClientAuthenticationType
{
    None,
    APIKey
}

public class RuntimeHttpClientConfiguration
{
    public string ServiceAPIBaseURL { get; set; }
    public HttpClientAuthenticationType AuthenticationType { get; set; }
    public string APIKey { get; set; }
}

public class RuntimeHttpClientFactory : IRuntimeHttpClientFactory
{
    private readonly ConcurrentDictionary<string, RuntimeHttpClientConfiguration> _configurations = new();
    private readonly HttpMessageHandler _handler = new SocketsHttpHandler();

    /// <summary>
    /// Adds or replaces the named client configurations.
    /// </summary>
    public void ConfigureClients(IDictionary<string, RuntimeHttpClientConfiguration> configurations)
    {
        foreach (var (clientName, configuration) in configurations)
        {
            _configurations[clientName] = configuration;
        }
    }

    public bool IsClientConfigured(string clientName) => _configurations.ContainsKey(clientName);

    public RuntimeHttpClientConfiguration GetConfiguration(string clientName) => _configurations.GetValueOrDefault(clientName);

    /// <summary>
    /// A new client over one shared handler, with the configured base address and, for API-key
    /// authentication, the X-API-KEY header.
    /// </summary>
    public HttpClient GetClient(string clientName)
    {
        RuntimeHttpClientConfiguration configuration = _configurations[clientName];
        var client = new HttpClient(_handler, disposeHandler: false)
        {
            BaseAddress = configuration.ServiceAPIBaseURL.EnsureLastSlash().ToAbsoluteUri()
        };
        if (configuration.AuthenticationType == HttpClientAuthenticationType.APIKey)
        {
            client.DefaultRequestHeaders.Add("X-API-KEY", configuration.APIKey);
        }
        return client;
    }
}
