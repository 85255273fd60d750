/*
 * Looks up a tenant's data store names on the Tenancy service, either filtered by tag or, for the
 * default, taking the first name in the list. The request path depends on whether the HttpClient's
 * base address already contains ActiveTenants. A response body that fails to deserialize is logged
 * with the path, tag and raw content through the injected IErrorLogger, then rethrown.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text;
using System.Threading.Tasks;
using TELTATRO.Common.ErrorHandling;
using TELTATRO.Common.Logging;
using TELTATRO.Common.Configuration;
using Newtonsoft.Json;
using System.Text.Json;

namespace TELTATRO.Tenancy.DataAccess.Queries;

public class TenantConfigurationQueries : ITenantConfigurationQueries
{
    private readonly HttpClient _httpClient;
    private readonly IErrorLogger _errorLogger;

    public TenantConfigurationQueries(
        HttpClient httpClient,
        IErrorLogger errorLogger)
    {
        _httpClient = httpClient;
        _errorLogger = errorLogger;
    }

    public async Task<string?> GetDefaultDataStoreName(string tenantCode)
    {
        // Passing an empty tag still sends tag= with no value; the first returned name is the
        // default, or null when the list is empty or null.
        string[]? allNames = await GetDataStoreNamesForTag(tenantCode, "");
        return allNames?.FirstOrDefault();
    }

    public async Task<string[]> GetDataStoreNamesForTag(string tenantCode, string tag)
    {
        // A null BaseAddress gives a null path here, which stops the call before any request is
        // sent.
        if (string.IsNullOrEmpty(_httpClient.BaseAddress?.AbsolutePath))
        {
            throw new Exception("Tenancy service HttpClient not configured.  Did you call TELTATRO.Tenancy.DataAccess.Extensions.ServiceExtensions methods to set up the HttpClient?");
        }
        else
        {
            // Check if this is the master tenant service based on URL path
            bool isMasterTenantService = _httpClient.BaseAddress.AbsolutePath.Contains("ActiveTenants");
            
            var formattedPath = isMasterTenantService ? $"{Uri.EscapeDataString(tenantCode)}/DataStoreConfigurations/Names" : $"ActiveTenants/{Uri.EscapeDataString(tenantCode)}/DataStoreConfigurations/Names";
            
            string pathURL = $"{formattedPath}?tag={Uri.EscapeDataString(tag)}";
            HttpResponseMessage httpResponseMessage = await _httpClient.GetAsync(pathURL);
            await httpResponseMessage.EnsureSuccessStatusCodeOrThrowServiceException();
            
            // Starts as an empty string so the catch block can log it even when reading the body
            // is what failed.
            string contentResponse = "";

            string[]? allNames;
            try
            {
                contentResponse = await httpResponseMessage.Content.ReadAsStringAsync();
                // Deserialization uses Newtonsoft.Json, not the System.Text.Json that the other
                // queries use; a body of JSON null yields a null array.
                allNames = JsonConvert.DeserializeObject<string[]>(contentResponse);
            }
            catch (Exception ex)
            {
                //Error deserializing, enriched with contextual metadata
                StringBuilder errMsgBuilder = new StringBuilder();
                // The same text is logged with the tenant code and tag as metadata, then thrown
                // with the original exception kept as the inner exception.
                errMsgBuilder.AppendLine($"GetDataStoreNamesForTag({tenantCode}, {tag}) ERROR: {ex.Message}");
                errMsgBuilder.AppendLine($"Path: {pathURL}");
                errMsgBuilder.AppendLine($"Response Content (should be string[]): {contentResponse}");
                
                // Add to log: exception and enriched context
                _errorLogger.AddToErrorLog(
                    ex,
                    context: null,
                    errMsgBuilder.ToString(),
                    LogMetaData.Create(tenantCode: tenantCode, parameters: new[] { tag })
                );
                
                // Throw new exception
                throw new Exception(errMsgBuilder.ToString(), ex);
            }

            if(! httpResponseMessage.IsSuccessStatusCode)
            {
                await httpResponseMessage.EnsureSuccessStatusCodeOrThrowServiceException();
            }

            return allNames;

        }
    }
}
