// Stand-in for the three servers that the library's managers call, none of which can be had here:
// the app's API (api/lordatix/..., answering a result body: succeeded, messages, data), the backend
// (DortevexNestJsAdminEndPoints, header api_key) and the admin API (DortevexAdminEndPoints, header
// API-Key), which answer plain JSON, or a failure's text with its status. All three are served on the
// address given with --urls, from an in-memory store loaded at start from the seed file given with
// --seed (seed.json beside the program when none is given). Every answer is computed from the store,
// and every change is kept for the calls after it. A key header's value is not checked.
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
}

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
        var backend = Keyed(app, "api_key");
        var admin = Keyed(app, "API-Key");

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

        return app;
    }

    private static RouteGroupBuilder Keyed(WebApplication app, string header)
    {
        var group = app.MapGroup("admin");
        group.AddEndpointFilter(async (context, next) =>
            context.HttpContext.Request.Headers.ContainsKey(header) ? await next(context) : Results.Unauthorized());
        return group;
    }

    private static IResult Ok(object data = null) => Results.Json(new { succeeded = true, messages = Array.Empty<string>(), data });

    private static IResult Fail(string message) => Results.Json(new { succeeded = false, messages = new[] { message } });

    private static IResult Found(object item, string what) => item == null ? Fail($"no {what}") : Ok(item);
}
