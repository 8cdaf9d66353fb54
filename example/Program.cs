/*
 * Fetches one page of order records from the base address given as the first command-line
 * argument, maps it with AutoMapper into a page of `Order` objects, and prints the paging figures
 * and each order. It then turns the orders into display-text/value pairs and writes them to the
 * console as XML. The mapper needs both profiles: `OrderProfile` declares the record-to-order map,
 * and `MileZoProfile` is the profile the tests use for converting timestamps to `DateTime`.
 */
using System.Xml.Serialization;
using AutoMapper;
using Microsoft.Extensions.Logging;
using MileZo.ApiClients;
using MileZo.AutoMapper;
using MileZo.ComponentModels;

using var loggerFactory = LoggerFactory.Create(builder => builder.AddConsole().SetMinimumLevel(LogLevel.Debug));
// `args[0]` becomes the client's base address. Because "orders.json" is resolved against it, a
// base without a trailing slash loses its last path segment.
var client = new OrderClient(new Uri(args[0]), loggerFactory.CreateLogger<OrderClient>());
var source = await client.GetOrdersAsync();

var mapper = new MapperConfiguration(cfg =>
{
    cfg.AddProfile<MileZoProfile>();
    cfg.AddProfile<OrderProfile>();
}).CreateMapper();
// The tests show that a page map passes `Paging` across as the same instance and maps `Records`
// one by one.
var page = mapper.Map<Page<Order>>(source);

Console.WriteLine($"Page {page.Paging.PageIndex}, size {page.Paging.PageSize}, total {page.Paging.Total}");
foreach (var order in page.Records)
{
    Console.WriteLine($"{order.OrderId} {order.CustomerName} {order.CreatedAt:yyyy-MM-dd HH:mm:ss}");
}

// Each pair shows the customer name and carries the order id, as text, as its value.
var pickList = page.Records
    .Select(o => DisplayTextStringValuePair.Create(o.CustomerName, o.OrderId.ToString()))
    .ToList();
new XmlSerializer(typeof(List<DisplayTextStringValuePair>)).Serialize(Console.Out, pickList);
Console.WriteLine();

public class OrderClient : ApiClient
{
    private readonly Uri _baseAddress;

    public OrderClient(Uri baseAddress, ILogger logger) : base(logger)
    {
        _baseAddress = baseAddress;
    }

    protected override HttpClient CreateHttpClient()
    {
        return new HttpClient { BaseAddress = _baseAddress };
    }

    public Task<Page<OrderRecord>> GetOrdersAsync()
    {
        return GetAsync<Page<OrderRecord>>("orders.json");
    }
}

public class OrderRecord
{
    public long order_id { get; set; }
    public string customer_name { get; set; }
    public long created_at { get; set; }
}

public class Order
{
    public long OrderId { get; set; }
    public string CustomerName { get; set; }
    public DateTime CreatedAt { get; set; }
}

public class OrderProfile : LowerUnderscoreToPascalCaseProfile
{
    public OrderProfile()
    {
        // Names are matched from lower_underscore to PascalCase, so `order_id` maps to `OrderId`,
        // `customer_name` to `CustomerName` and `created_at` to `CreatedAt`.
        CreateMap<OrderRecord, Order>();
    }
}
