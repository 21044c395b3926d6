// Stand-in for the three servers that the library's managers call, none of which can be had here:
// the app's API (api/lordatix/..., answering a result body: succeeded, messages, data), the backend
// (DortevexNestJsAdminEndPoints, header api_key) and the admin API (DortevexAdminEndPoints, header
// API-Key), which answer plain JSON, or a failure's text with its status. All three are served on the
// address given with --urls, from an in-memory store loaded at start from the seed file given with
// --seed (seed.json beside the program when none is given). Every answer is computed from the store,
// and every change is kept for the calls after it. A key header must hold the key given with
// --BackendApiKey or --AdminApiKey.
using admin_web.Application.Requests.Lordatix;
using admin_web.Application.Responses.LordaTix;
using System.Text.Json;

Backend.Create(args).Run();

public class Store
{
    public List<DortevexUserResponse> users { get; set; } = new();
    public List<DortevexPartnerResponse> partners { get; set; } = new();
    public List<DortevexSettlementUserPointResponse> points { get; set; } = new();
    public List<DortevexSettlementRiderCashDetailResponse> rider_cash { get; set; } = new();
    public List<DortevexDeliveryPriceLegalAddressResponse> prices { get; set; } = new();
    public List<DortevexHubInfoResponse> hubs { get; set; } = new();
    public List<DortevexOrderResponse> orders { get; set; } = new();
    /// <summary>
    /// The states an order may move to from each state.
    /// </summary>
    public Dictionary<string, List<string>> order_states { get; set; } = new();
}

public record Place(string name, string mobile_phone, string address, string address2);

public record StopOver(Place pickup, Place delivery, int price, int via, bool is_post_paid, bool is_custom_delivery_demand);

public record Sort(int order_idx, string name, string mobile_phone, string address, string address2);

public record OrderIdx(int order_idx);

public record StateChange(string order_id, string ChangeState);

public record UserLeave(string userId);

public record RiderLeave(string idx);

public static class Backend
{
    public static WebApplication Create(string[] args)
    {
        var app = WebApplication.CreateBuilder(args).Build();
        var seed = app.Configuration["seed"] ?? Path.Combine(AppContext.BaseDirectory, "seed.json");
        var store = JsonSerializer.Deserialize<Store>(File.ReadAllText(seed), new JsonSerializerOptions(JsonSerializerDefaults.Web));
        var api = app.MapGroup("api/lordatix");
        var backend = Keyed(app, "api_key", app.Configuration["BackendApiKey"]);
        var admin = Keyed(app, "API-Key", app.Configuration["AdminApiKey"]);

        api.MapGet("partner", (string? partnerState, string? exceptPartnerState) => Ok(store.partners
            .Where(p => string.IsNullOrEmpty(partnerState) || p.state == partnerState)
            .Where(p => string.IsNullOrEmpty(exceptPartnerState) || p.state != exceptPartnerState).ToList()));
        api.MapGet("partner/{idx}", (string idx) => Found(store.partners.Find(p => p.partner_idx.ToString() == idx), "partner " + idx));
        api.MapPost("partner/state", (DortevexRiderStateRequest req) =>
        {
            var partner = store.partners.Find(p => p.partner_idx == req.PartnerIdx);
            if (partner == null) return Fail($"no partner {req.PartnerIdx}");
            partner.state = req.State;
            return Ok();
        });
        admin.MapPost("update-rider", (DortevexPartnerResponse info) =>
        {
            var partner = store.partners.Find(p => p.partner_idx == info.partner_idx);
            if (partner == null) return Results.Text($"no partner {info.partner_idx}", statusCode: 404);
            partner.name = info.name ?? partner.name;
            partner.mobile_phone = info.mobile_phone ?? partner.mobile_phone;
            return Results.Json(partner);
        });
        admin.MapPost("leave-rider", (RiderLeave body) => store.partners.RemoveAll(p => p.partner_idx.ToString() == body.idx) > 0
            ? Results.Ok() : Results.Text($"no partner {body.idx}", statusCode: 404));

        api.MapGet("user", () => Ok(store.users));
        api.MapGet("user/search", (string? text, int limit) => Ok(store.users
            .Where(u => string.IsNullOrEmpty(text) || u.name.Contains(text) || u.mobile_phone.Contains(text)).Take(limit).ToList()));
        api.MapGet("user/{id}", (string id) => Found(store.users.Find(u => u.user_idx.ToString() == id), "user " + id));
        admin.MapPost("update-user", (DortevexUserResponse info) =>
        {
            var user = store.users.Find(u => u.user_idx == info.user_idx);
            if (user == null) return Results.Text($"no user {info.user_idx}", statusCode: 404);
            user.name = info.name ?? user.name;
            user.mobile_phone = info.mobile_phone ?? user.mobile_phone;
            return Results.Json(user);
        });
        admin.MapPost("leave-user", (UserLeave body) => store.users.RemoveAll(u => u.user_idx.ToString() == body.userId) > 0
            ? Results.Ok() : Results.Text($"no user {body.userId}", statusCode: 404));

        api.MapGet("settlement/user_point/{userIdx}", (string userIdx) => Ok(store.points.Where(p => p.user_idx.ToString() == userIdx).ToList()));
        admin.MapPost("charge-user-point", (DortevexSettlementUserPointResponse charge) =>
        {
            if (!store.users.Exists(u => u.user_idx == charge.user_idx)) return Results.Text($"no user {charge.user_idx}", statusCode: 404);
            charge.created_at = DateTime.Now;
            store.points.Add(charge);
            return Results.Json(charge);
        });
        api.MapGet("settlement/rider_cash/{startDate}/{endDate}", (DateTime startDate, DateTime endDate) => Ok(store.rider_cash
            .Where(s => s.settle_date.Date >= startDate && s.settle_date.Date <= endDate).ToList()));
        api.MapGet("settlement/rider_cash_detail/{idx}", (int idx) => Found(store.rider_cash.Find(s => s.idx == idx), $"settlement {idx}"));
        api.MapPost("settlement/rider_cash", (DortevexRiderSettlementRequest req) =>
        {
            var settlement = store.rider_cash.Find(s => s.idx == req.Idx);
            if (settlement == null) return Fail($"no settlement {req.Idx}");
            settlement.is_settled = true;
            return Ok();
        });

        api.MapGet("policy/legal_address_price", (string? code) => Ok(store.prices.Where(p => p.code.StartsWith(code ?? "")).ToList()));
        api.MapPost("policy/legal_address_price", (DortevexDeliveryPriceLegalAddressRequest req) =>
        {
            var price = store.prices.Find(p => p.code == req.Code);
            if (price == null) return Fail($"no legal address {req.Code}");
            price.price = req.Price;
            return Ok();
        });

        DortevexOrderResponse Order(string id) => store.orders.Find(o => o.order_id == id);
        DortevexOrderResponse Add(DortevexOrderResponse order)
        {
            order.order_idx = store.orders.Count + 1;
            order.order_id = $"D{order.order_idx:0000}";
            order.state = "assign_wait";
            order.created_at = DateTime.Now;
            store.orders.Add(order);
            return order;
        }
        api.MapGet("order", (bool? needSortJobOnly, bool? exceptUnsortedJob, bool? deletedJob, int? page, int? pageSize, string? sortLabel, string? sortDirection, string? searchText) =>
        {
            var orders = store.orders.Where(o => o.is_deleted == (deletedJob == true))
                .Where(o => needSortJobOnly != true || o.DeliveryAddr == null)
                .Where(o => exceptUnsortedJob != true || o.DeliveryAddr != null)
                .Where(o => string.IsNullOrEmpty(searchText) || new[] { o.order_id, o.PickupAddr?.first_name, o.PickupAddr?.mobile_phone, o.DeliveryAddr?.first_name, o.DeliveryAddr?.mobile_phone }
                    .Any(text => text?.Contains(searchText) == true));
            var sort = sortLabel == null ? null : typeof(DortevexOrderResponse).GetProperty(sortLabel);
            if (sort != null)
            {
                orders = sortDirection?.StartsWith("desc", StringComparison.OrdinalIgnoreCase) == true ? orders.OrderByDescending(sort.GetValue) : orders.OrderBy(sort.GetValue);
            }
            return Ok(Page(orders, page, pageSize));
        });
        api.MapGet("order/{orderId}", (string orderId) => Found(Order(orderId), "order " + orderId));
        api.MapGet("order/order-with-suborder/{subOrderId}", (string subOrderId) =>
            Found(store.orders.Find(o => o.sub_order_ids.Contains(subOrderId)), "order with sub-order " + subOrderId));
        api.MapGet("order/monitoring-assign-wait", (int? page, int? pageSize) =>
            Ok(Page(store.orders.Where(o => o.state == "assign_wait" && !o.is_deleted).OrderBy(o => o.created_at), page, pageSize)));
        api.MapGet("order/addr", (string? searchMobilePhone, int limit) => Ok(store.orders.OrderByDescending(o => o.created_at)
            .SelectMany(o => new[] { o.PickupAddr, o.DeliveryAddr }).Where(a => a != null && a.mobile_phone == searchMobilePhone).Take(limit).ToList()));
        api.MapGet("order/recipient/{phone}", (string phone) => Found(store.orders.OrderByDescending(o => o.created_at)
            .FirstOrDefault(o => o.PickupAddr?.mobile_phone == phone && o.DeliveryAddr != null)?.DeliveryAddr, "recipient for " + phone));
        api.MapGet("order/estimated_fare/{start}/{end}", (string start, string end) =>
        {
            var price = store.prices.Find(p => p.code == end);
            return price == null ? Fail($"no delivery price for {end}") : Ok(new DortevexEstimatedFareResponse { fare = price.price });
        });
        api.MapPost("order/address", (DortevexAddressRequest req) =>
        {
            var order = Order(req.OrderId);
            if (order?.DeliveryAddr == null) return Fail($"no delivery address of order {req.OrderId}");
            order.DeliveryAddr.address = req.Address;
            order.DeliveryAddr.address2 = req.Address2;
            return Ok();
        });
        api.MapPost("order/price", (DortevexPriceRequest req) =>
        {
            var order = Order(req.OrderId);
            if (order == null) return Fail($"no order {req.OrderId}");
            order.total_price = req.Price;
            return Ok();
        });
        api.MapPost("order/simplejob_sort", (DortevexSimpleJobSortRequest req) =>
        {
            var order = store.orders.Find(o => o.order_idx == req.OrderIdx);
            if (order == null) return Fail($"no order {req.OrderIdx}");
            order.DeliveryAddr = Addr(req.DeliveryName, req.DeliveryPhone, req.DeliveryAddr, req.DeliveryAddr2);
            return Ok();
        });
        api.MapPost("order/create-onsite-order", (DortevexOnSiteOrderRequest req) => Ok(Add(new DortevexOrderResponse
        {
            PickupAddr = Addr(req.PickupName, req.PickupPhone, req.PickupAddr, req.PickupAddr2),
            DeliveryAddr = Addr(req.DeliveryName, req.DeliveryPhone, req.DeliveryAddr, req.DeliveryAddr2),
            total_price = req.Price,
            isPostPaid = req.IsPostPaid
        })));
        api.MapGet("order/excel-export", (DateTime? startDate, DateTime? endDate) => Results.Text(string.Join("\n", store.orders
            .Where(o => !o.is_deleted && o.created_at.Date >= (startDate ?? DateTime.MinValue) && o.created_at.Date <= (endDate ?? DateTime.MaxValue))
            .Select(o => $"{o.order_id},{o.created_at:yyyy-MM-dd},{o.PickupAddr?.first_name},{o.DeliveryAddr?.first_name},{o.total_price},{o.state}"))));

        backend.MapGet("hubinfo", () => Results.Json(store.hubs));
        backend.MapPost("order-with-stopover", (StopOver body) =>
        {
            if (!store.hubs.Exists(h => h.hub_idx == body.via)) return Results.Text($"no hub {body.via}", statusCode: 400);
            var delivery = body.is_custom_delivery_demand ? null : body.delivery;
            var order = Add(new DortevexOrderResponse
            {
                PickupAddr = Addr(body.pickup.name, body.pickup.mobile_phone, body.pickup.address, body.pickup.address2),
                DeliveryAddr = delivery == null ? null : Addr(delivery.name, delivery.mobile_phone, delivery.address, delivery.address2),
                total_price = body.price,
                isPostPaid = body.is_post_paid,
                via = body.via
            });
            order.sub_order_ids = new List<string> { order.order_id + "-1", order.order_id + "-2" };
            return Results.Json(order);
        });
        backend.MapPost("sort-order", (Sort body) =>
        {
            var order = store.orders.Find(o => o.order_idx == body.order_idx);
            if (order == null) return Results.Text($"no order {body.order_idx}", statusCode: 404);
            order.DeliveryAddr = Addr(body.name, body.mobile_phone, body.address, body.address2);
            return Results.Json(order);
        });
        backend.MapDelete("order/{idx}", (int idx) =>
        {
            var order = store.orders.Find(o => o.order_idx == idx);
            if (order == null) return Results.Text($"no order {idx}", statusCode: 404);
            order.is_deleted = true;
            return Results.Ok();
        });
        backend.MapPost("order-settlement-postpaid", (OrderIdx body) =>
        {
            var order = store.orders.Find(o => o.order_idx == body.order_idx);
            if (order == null) return Results.Text($"no order {body.order_idx}", statusCode: 404);
            if (!order.isPostPaid) return Results.Text($"order {order.order_id} is prepaid", statusCode: 400);
            order.is_settled = true;
            return Results.Json(order);
        });

        admin.MapGet("inquiry-changeable-order-state/{id}", (string id) => Order(id) is { } order
            ? Results.Json(new DortevexChangeableStateResponse { order_id = id, state = order.state, changeable_states = store.order_states[order.state] })
            : Results.Text($"no order {id}", statusCode: 404));
        admin.MapPost("change-order-state", (StateChange body) =>
        {
            var order = Order(body.order_id);
            if (order == null) return Results.Text($"no order {body.order_id}", statusCode: 404);
            if (!store.order_states[order.state].Contains(body.ChangeState))
            {
                return Results.Text($"order {order.order_id} can't move from {order.state} to {body.ChangeState}", statusCode: 400);
            }
            order.state = body.ChangeState;
            return Results.Json(order);
        });

        return app;
    }

    private static DortevexOrderAddrResponse Addr(string name, string phone, string address, string address2)
        => new() { first_name = name, mobile_phone = phone, address = address, address2 = address2 };

    private static List<T> Page<T>(IEnumerable<T> items, int? page, int? pageSize)
        => (pageSize == null ? items : items.Skip(((page ?? 1) - 1) * pageSize.Value).Take(pageSize.Value)).ToList();

    private static RouteGroupBuilder Keyed(WebApplication app, string header, string key)
    {
        var group = app.MapGroup("admin");
        group.AddEndpointFilter(async (context, next) =>
            context.HttpContext.Request.Headers.TryGetValue(header, out var sent) && sent == key ? await next(context) : Results.Unauthorized());
        return group;
    }

    private static IResult Ok(object data = null) => Results.Json(new { succeeded = true, messages = Array.Empty<string>(), data });

    private static IResult Fail(string message) => Results.Json(new { succeeded = false, messages = new[] { message } });

    private static IResult Found(object item, string what) => item == null ? Fail($"no {what}") : Ok(item);
}
