// Stand-in for the maker's shared library (TELTATRO.Common.ErrorHandling): only the members that
// the Tenancy libraries call.
namespace TELTATRO.Common.ErrorHandling;

public static class HttpResponseMessageExtensions
{
    /// <summary>
    /// Throws an HttpRequestException carrying the status code, with the response body in its
    /// message, when the response is not a success. A success returns without reading the body.
    /// </summary>
    public static async Task EnsureSuccessStatusCodeOrThrowServiceException(this HttpResponseMessage response)
    {
        if (response.IsSuccessStatusCode)
        {
            return;
        }

        string body = await response.Content.ReadAsStringAsync();
        throw new HttpRequestException(
            $"Service call {response.RequestMessage?.Method} {response.RequestMessage?.RequestUri} failed with {(int)response.StatusCode} {response.StatusCode}: {body}",
            null,
            response.StatusCode);
    }
}
