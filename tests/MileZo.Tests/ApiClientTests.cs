/*
 * Exercises `ApiClient` through a subclass whose `HttpClient` sends every request to a fake
 * handler. The handler records the last request and its body and always answers with a fixed
 * status and text. A list logger keeps each entry's level and formatted message. With these, the
 * tests check GET and POST results, URL resolution, header decoration, the JSON request body, and
 * which log level each outcome (success, error status, unreadable body) produces.
 */
using System.Net;
using System.Net.Http.Headers;
using Microsoft.Extensions.Logging;
using MileZo.ApiClients;
using Newtonsoft.Json;

namespace MileZo.Tests;

public class ApiClientTests
{
    public class Order
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }

    private class OrderClient : ApiClient
    {
        private readonly HttpMessageHandler _handler;

        public OrderClient(HttpMessageHandler handler, ILogger logger) : base(logger)
        {
            _handler = handler;
        }

        protected override HttpClient CreateHttpClient()
        {
            // Passing `false` keeps the handler alive when an `HttpClient` built here is disposed,
            // so the same recording handler serves every call.
            return new HttpClient(_handler, false) { BaseAddress = new Uri("http://localhost/api/") };
        }

        /// <summary>
        /// `headerDecreator` is handed on to `GetAsync`; the first test uses it to add an `X-Token`
        /// header.
        /// </summary>
        public Task<Order> Get(string actionName, Action<HttpRequestHeaders> headerDecreator = null)
        {
            return GetAsync<Order>(actionName, headerDecreator);
        }

        public Task<Order> Post(string actionName, object data)
        {
            return PostAsync<Order>(actionName, data);
        }
    }

    /// <summary>
    /// `Request` and `Body` are overwritten on every send, so assertions only ever see the latest
    /// call.
    /// </summary>
    private class AnsweringHandler(HttpStatusCode status, string answer) : HttpMessageHandler
    {
        public HttpRequestMessage Request;
        public string Body;

        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request,
            CancellationToken cancellationToken)
        {
            Request = request;
            // The body is read inside `SendAsync`, while the content is still available. A GET
            // carries no content, so `Body` is null for it.
            Body = request.Content == null ? null : await request.Content.ReadAsStringAsync(cancellationToken);
            return new HttpResponseMessage(status) { Content = new StringContent(answer) };
        }
    }

    private class ListLogger : ILogger
    {
        public readonly List<(LogLevel Level, string Message)> Entries = new();

        public IDisposable BeginScope<TState>(TState state) => null;

        /// <summary>
        /// Every level counts as enabled, so no log entry is filtered out before `Log` runs.
        /// </summary>
        public bool IsEnabled(LogLevel logLevel) => true;

        public void Log<TState>(LogLevel logLevel, EventId eventId, TState state, Exception exception,
            Func<TState, Exception, string> formatter)
        {
            // The formatter produces the final message text, so tests can search it with
            // `Contains`.
            Entries.Add((logLevel, formatter(state, exception)));
        }
    }

    [Fact]
    public async Task GetAndPostReturnTheModelAndLogTheRequestAsCurl()
    {
        var handler = new AnsweringHandler(HttpStatusCode.OK, "{\"Id\":7,\"Name\":\"tea\"}");
        var logger = new ListLogger();
        var client = new OrderClient(handler, logger);

        var got = await client.Get("orders/7", headers => headers.Add("X-Token", "abc"));
        Assert.Equal("tea", got.Name);
        Assert.Equal("http://localhost/api/orders/7", handler.Request.RequestUri.ToString());
        Assert.Equal("abc", handler.Request.Headers.GetValues("X-Token").Single());

        var data = new Order { Id = 8, Name = "milk" };
        var posted = await client.Post("orders", data);
        // The handler answers with `Id` 7 while the posted object has `Id` 8. Getting 7 back shows
        // the result comes from the response, not from the posted data.
        Assert.Equal(7, posted.Id);
        Assert.Equal(HttpMethod.Post, handler.Request.Method);
        // The expected body is Newtonsoft's default serialization, here {"Id":8,"Name":"milk"}.
        Assert.Equal(JsonConvert.SerializeObject(data), handler.Body);
        // An Information entry must carry both the request URL and the request body.
        Assert.Contains(logger.Entries, e => e.Level == LogLevel.Information &&
            e.Message.Contains("http://localhost/api/orders") && e.Message.Contains(handler.Body));
    }

    [Fact]
    public async Task NonSuccessStatusIsLoggedAsErrorAndThrown()
    {
        var logger = new ListLogger();
        var client = new OrderClient(new AnsweringHandler(HttpStatusCode.InternalServerError, "boom"), logger);

        // A 500 answer must throw `HttpRequestException` and log an Error entry that names the
        // action path.
        await Assert.ThrowsAsync<HttpRequestException>(() => client.Get("orders/7"));
        Assert.Contains(logger.Entries, e => e.Level == LogLevel.Error && e.Message.Contains("orders/7"));
    }

    [Fact]
    public async Task UndeserializableBodyIsLoggedAsWarningAndRethrown()
    {
        var logger = new ListLogger();
        var client = new OrderClient(new AnsweringHandler(HttpStatusCode.OK, "<html>"), logger);

        // The text "<html>" is not JSON, so deserializing must throw `JsonReaderException`, and a
        // Warning entry must contain the raw response text.
        await Assert.ThrowsAsync<JsonReaderException>(() => client.Get("orders/7"));
        Assert.Contains(logger.Entries, e => e.Level == LogLevel.Warning && e.Message.Contains("<html>"));
    }
}
