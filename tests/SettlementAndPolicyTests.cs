/*
 * Tests DortevexSettlementManager and DortevexPolicyManager against a freshly seeded backend:
 * point charging and its history, rider cash settlements by range with their items, and delivery
 * prices looked up and updated by code. The policy manager is built from Http alone, without
 * Settings.
 */
using admin_web.Application.Requests.Lordatix;
using admin_web.Client.Infrastructure.Managers.Lordatix.Policies;
using admin_web.Client.Infrastructure.Managers.Lordatix.Settlement;

namespace admin_web.Client.Infrastructure.Tests
{
    public class SettlementAndPolicyTests : StandInTests
    {
        private readonly DortevexSettlementManager _settlement;

        public SettlementAndPolicyTests() => _settlement = new DortevexSettlementManager(Http, Settings);

        [Fact]
        public async Task ChargedPointsShowInTheHistory()
        {
            Assert.True((await _settlement.ChargeUserPoint(new DortevexChargerUserPointRequest { UserIdx = 2, Amount = 1500, Memo = "refund" })).Succeeded);

            var history = (await _settlement.GetUserPoint("2")).Data;
            // The new charge is appended after the one seeded entry, and its memo is kept.
            Assert.Equal(new[] { 3000, 1500 }, history.Select(p => p.amount));
            Assert.Equal("refund", history[1].memo);
        }

        [Fact]
        public async Task RiderCashByRangeWithItemsAndSettled()
        {
            var december = (await _settlement.GetRiderCashSettlement(new DateTime(2026, 12, 1), new DateTime(2026, 12, 31))).Data;
            Assert.Equal(new[] { 1, 2 }, december.Select(s => s.idx));
            // Both seeded settlements fall in the range, and the detail call takes a settlement
            // index and returns that settlement's order items.
            Assert.Equal(new[] { "D0003", "D0005" }, (await _settlement.GetRiderCashSettlementDetail(2)).Data.items.Select(i => i.order_id));

            // Updating by Idx alone marks that settlement settled, as the detail read then shows.
            Assert.True((await _settlement.UpdateRiderCashSettlement(new DortevexRiderSettlementRequest { Idx = 1 })).Succeeded);
            Assert.True((await _settlement.GetRiderCashSettlementDetail(1)).Data.is_settled);
        }

        [Fact]
        public async Task DeliveryPricesByCodePrefixAndUpdated()
        {
            var policy = new DortevexPolicyManager(Http);

            Assert.Equal(4, (await policy.GetLegalAddressDeliveryPrice()).Data.Count);
            // A short code acts as a prefix filter and a full code matches only itself; with no
            // argument, all four prices come back.
            Assert.Equal(new[] { "1168010100", "1168010800" }, (await policy.GetLegalAddressDeliveryPrice("1168")).Data.Select(p => p.code));
            Assert.True((await policy.UpdateLegalAddressDeliveryPrice(new DortevexDeliveryPriceLegalAddressRequest { Code = "1165010100", Price = 6200 })).Succeeded);
            Assert.Equal(6200, Assert.Single((await policy.GetLegalAddressDeliveryPrice("1165010100")).Data).price);
        }
    }
}
