// Stands in for the HttpClientToCurl package, which no registry here serves: only the member that MileZo calls.
using System.Net.Http.Headers;
using System.Text;

namespace HttpClientToCurl;

public static class HttpClientExtensions
{
    /// <summary>
    /// A curl command that repeats the request: method, absolute URL, the client's, the request's
    /// and the content's headers, and the body, each single-quoted. The body is read without being
    /// consumed, so the request can still be sent.
    /// </summary>
    public static string GenerateCurlInString(this HttpClient httpClient, HttpRequestMessage httpRequestMessage)
    {
        var uri = httpRequestMessage.RequestUri;
        if (!uri.IsAbsoluteUri)
        {
            uri = new Uri(httpClient.BaseAddress, uri);
        }

        var curl = new StringBuilder($"curl -X {httpRequestMessage.Method.Method} {Quote(uri.ToString())}");
        AppendHeaders(curl, httpClient.DefaultRequestHeaders);
        AppendHeaders(curl, httpRequestMessage.Headers);
        if (httpRequestMessage.Content != null)
        {
            AppendHeaders(curl, httpRequestMessage.Content.Headers);
            var body = httpRequestMessage.Content.ReadAsStringAsync().GetAwaiter().GetResult();
            curl.Append(" -d ").Append(Quote(body));
        }

        return curl.ToString();
    }

    private static void AppendHeaders(StringBuilder curl, HttpHeaders headers)
    {
        foreach (var header in headers.NonValidated)
        {
            curl.Append(" -H ").Append(Quote($"{header.Key}: {header.Value}"));
        }
    }

    private static string Quote(string value)
    {
        return "'" + value.Replace("'", "'\\''") + "'";
    }
}
