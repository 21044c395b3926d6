// A caller's part, as a page of the admin app does it: given the address of the servers (the
// stand-in in stubs/Backend), it creates the HttpClient, the ClientSettings and the managers, calls a
// few jobs and prints what comes back. The invoice it prints goes, through the printing stand-in, to an
// HTML page in the folder named second (invoices when none is given). The backend's and the admin API's
// keys come third and fourth.
using admin_web.Application.Requests.Lordatix;
using admin_web.Client.Infrastructure.Managers.Lordatix.Orders;
using admin_web.Client.Infrastructure.Managers.Lordatix.Partners;
using admin_web.Client.Infrastructure.Managers.Lordatix.Policies;
using admin_web.Client.Infrastructure.Managers.Lordatix.Printing;
using admin_web.Client.Infrastructure.Managers.Lordatix.Settlement;
using admin_web.Client.Infrastructure.Managers.Lordatix.Users;
using admin_web.Client.Infrastructure.Settings;
using Append.Blazor.Printing;

var address = args.Length > 0 ? args[0].TrimEnd('/') + "/" : "http://127.0.0.1:5080/";
var httpClient = new HttpClient { BaseAddress = new Uri(address) };
var settings = new ClientSettings { BackendApiUri = address, AdminApiUri = address, BackendApiKey = args.ElementAtOrDefault(2), AdminApiKey = args.ElementAtOrDefault(3) };

var partners = new DortevexPartnerManager(httpClient, settings);
var users = new DortevexUserManager(httpClient, settings);
var settlement = new DortevexSettlementManager(httpClient, settings);
var policy = new DortevexPolicyManager(httpClient);
var orders = new DortevexOrderManager(httpClient, settings);
var invoices = Path.GetFullPath(args.Length > 1 ? args[1] : "invoices");
var printing = new DortevexPrintingManager(new PrintingService(invoices));

var orderList = (await orders.GetAllAsync(exceptUnsortedJob: true)).Data;
foreach (var order in orderList)
{
    Console.WriteLine($"order {order.order_id} {order.state} to {order.DeliveryAddr.first_name} {order.total_price} post-paid: {order.isPostPaid}");
}
await printing.PrintOrderInvoice(orderList.First(o => o.isPostPaid));
Console.WriteLine($"invoice of {orderList.First(o => o.isPostPaid).order_id} printed to {invoices}");

foreach (var partner in (await partners.GetAllAsync(exceptPartnerState: "off")).Data)
{
    Console.WriteLine($"rider {partner.partner_idx} {partner.name} {partner.state}");
}
foreach (var user in (await users.GetSearchUserAsync("Kim", 5)).Data)
{
    Console.WriteLine($"user {user.user_idx} {user.name} {user.mobile_phone}");
}
var charge = await settlement.ChargeUserPoint(new DortevexChargerUserPointRequest { UserIdx = 1, Amount = 2000, Memo = "example" });
Console.WriteLine($"charge 2000 points to user 1: {(charge.Succeeded ? "done" : charge.Message)}");
foreach (var point in (await settlement.GetUserPoint("1")).Data)
{
    Console.WriteLine($"point {point.created_at:yyyy-MM-dd} {point.amount} {point.memo}");
}
foreach (var cash in (await settlement.GetRiderCashSettlement(new DateTime(2026, 12, 1), new DateTime(2026, 12, 31))).Data)
{
    Console.WriteLine($"rider cash {cash.idx} rider {cash.partner_idx} {cash.settle_date:yyyy-MM-dd} {cash.amount} settled: {cash.is_settled}");
}
foreach (var price in (await policy.GetLegalAddressDeliveryPrice("1168")).Data)
{
    Console.WriteLine($"price {price.code} {price.name} {price.price}");
}
