/*
 * Base for typed HTTP clients: every request helper funnels into SendRequestToRemoteInternalAsync.
 * That method takes an HttpClient from the subclass's CreateHttpClient, applies an optional header
 * callback, sends any body as UTF-8 JSON and logs a curl rendering of the request. Non-success
 * statuses are logged and then thrown; otherwise the body string is returned, and the generic
 * overloads parse it through DeserializeObject using JsonSerializerSetting.
 */
using System.Net.Http.Headers;
using System.Text;
using HttpClientToCurl;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;

namespace MileZo.ApiClients;

public abstract class ApiClient
{
    private readonly ILogger _logger;

    protected ApiClient(ILogger logger)
    {
        _logger = logger;
    }

    protected abstract HttpClient CreateHttpClient();

    /// <summary>
    /// Returns null unless a subclass overrides it; the same settings object is used both for
    /// request bodies and for parsing responses.
    /// </summary>
    protected virtual JsonSerializerSettings JsonSerializerSetting { get; }

    /// <summary>
    /// Typed form of the string overload below: awaits the raw response body and parses it into
    /// TDataModel.
    /// </summary>
    protected virtual async Task<TDataModel> PostAsync<TDataModel>(string actionName,
        object data = null,
        Action<HttpRequestHeaders> headerDecreator = null,
        CancellationToken cancellationToken = default)
    {
        var content = await PostAsync(actionName, data, headerDecreator, cancellationToken);
        return DeserializeObject<TDataModel>(content);
    }

    protected virtual Task<string> PostAsync(string actionName,
        object data = null,
        Action<HttpRequestHeaders> headerDecreator = null,
        CancellationToken cancellationToken = default)
    {
        return SendRequestToRemoteInternalAsync(HttpMethod.Post, actionName, data, headerDecreator,
            cancellationToken: cancellationToken);
    }

    protected virtual async Task<TDataModel> GetAsync<TDataModel>(string actionName,
        Action<HttpRequestHeaders> headerDecreator = null,
        CancellationToken cancellationToken = default)
    {
        var content = await GetAsync(actionName, headerDecreator, cancellationToken);
        return DeserializeObject<TDataModel>(content);
    }

    protected virtual Task<string> GetAsync(string actionName,
        Action<HttpRequestHeaders> headerDecreator = null,
        CancellationToken cancellationToken = default)
    {
        return SendRequestToRemoteInternalAsync(HttpMethod.Get, actionName, headerDecreator: headerDecreator,
            cancellationToken: cancellationToken);
    }

    protected virtual async Task<TDataModel> PutAsync<TDataModel>(string actionName,
        object data = null,
        Action<HttpRequestHeaders> headerDecreator = null,
        CancellationToken cancellationToken = default)
    {
        var content =
            await SendRequestToRemoteInternalAsync(HttpMethod.Put, actionName, data, headerDecreator, cancellationToken);
        return DeserializeObject<TDataModel>(content);
    }

    protected virtual async Task<TDataModel> DeleteAsync<TDataModel>(string actionName,
        object data = null,
        Action<HttpRequestHeaders> headerDecreator = null,
        CancellationToken cancellationToken = default)
    {
        var content = await SendRequestToRemoteInternalAsync(HttpMethod.Delete, actionName, data, headerDecreator,
            cancellationToken);
        return DeserializeObject<TDataModel>(content);
    }

    protected virtual async Task<string> SendRequestToRemoteInternalAsync(HttpMethod httpMethod,
        string actionName,
        object data = null,
        Action<HttpRequestHeaders> headerDecreator = null,
        CancellationToken cancellationToken = default)
    {
        var httpClient = CreateHttpClient();
        // Headers go on the client's DefaultRequestHeaders rather than on the request message, so
        // they also reach later requests sent through the same HttpClient instance.
        headerDecreator?.Invoke(httpClient.DefaultRequestHeaders);

        var requestMessage = new HttpRequestMessage(httpMethod, actionName);

        if (data != null)
        {
            var postBody = JsonSerializeObject(data);
            _logger.LogDebug(postBody);
            requestMessage.Content = new StringContent(postBody, Encoding.UTF8, "application/json");
        }

        // The logged line starts with the client timeout in seconds, e.g. "CURL(100):" for a
        // 100-second timeout, followed by the request as a curl command.
        _logger.LogInformation(
            $"CURL({httpClient.Timeout.TotalSeconds}):{httpClient.GenerateCurlInString(requestMessage)}");
        var httpResponseMessage = await httpClient.SendAsync(requestMessage, cancellationToken);

        if (!httpResponseMessage.IsSuccessStatusCode)
        {
            // Logs the status, URL, method and body before the throw below; a null body is printed
            // as an empty JSON object.
            _logger.LogError(
                $"远程请求失败, HttpCode:{httpResponseMessage.StatusCode} Url:{actionName} Method:{httpMethod.Method} PostBody:{JsonSerializeObject(data ?? new { })}");
        }

        // Throws HttpRequestException on any non-2xx status, so the response body is only read for
        // successful calls.
        httpResponseMessage.EnsureSuccessStatusCode();
        return await httpResponseMessage.Content.ReadAsStringAsync();
    }

    protected virtual string JsonSerializeObject(object data)
    {
        return JsonConvert.SerializeObject(data, JsonSerializerSetting);
    }

    protected virtual T DeserializeObject<T>(string jsonContent)
    {
        // A parse failure logs the raw response text at warning level, then the bare throw
        // rethrows the original exception with its stack trace.
        try
        {
            return JsonConvert.DeserializeObject<T>(jsonContent, JsonSerializerSetting);
        }
        catch
        {
            _logger.LogWarning("返回的数据反序列化错误, 返回的原数据:" + jsonContent);
            throw;
        }
    }
}
