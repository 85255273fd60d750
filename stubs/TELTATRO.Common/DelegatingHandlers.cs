// Stand-in for the maker's identity client library
// (TELTATRO.IdentityClient.Basic.AccessToken.DelegatingHandlers): only the handler that the
// Tenancy DataAccess library registers.
using TELTATRO.Common.Logging;

namespace TELTATRO.IdentityClient.Basic.AccessToken.DelegatingHandlers;

/// <summary>
/// Logs each request's method, URI and response status to the system log.
/// </summary>
public class LoggingDelegatingHandler(IErrorLogger errorLogger) : DelegatingHandler
{
    protected override async Task<HttpResponseMessage> SendAsync(
        HttpRequestMessage request,
        CancellationToken cancellationToken)
    {
        HttpResponseMessage response = await base.SendAsync(request, cancellationToken);
        errorLogger.AddToSystemLog($"{request.Method} {request.RequestUri} -> {(int)response.StatusCode} {response.StatusCode}", LogMetaData.None);
        return response;
    }
}
