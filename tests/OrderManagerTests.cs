/*
 * Drives DortevexOrderManager against a freshly seeded backend and checks each call by its visible
 * effect: listing filters, single lookups, writes that later reads must reflect, and failure
 * messages. Expected ids and counts come from the seed. The tests that create, sort, delete,
 * settle or change state rely on each test getting its own backend through StandInTests, so no
 * change leaks into another test's expectations.
 */
using admin_web.Application.Requests.Lordatix;
using admin_web.Application.Responses.LordaTix;
using admin_web.Client.Infrastructure.Managers.Lordatix.Orders;
using admin_web.Shared.Wrapper;

namespace admin_web.Client.Infrastructure.Tests
{
    public class OrderManagerTests : StandInTests
    {
        private readonly DortevexOrderManager _orders;

        public OrderManagerTests() => _orders = new DortevexOrderManager(Http, Settings);

        /// <summary>
        /// Reduces a result to its order ids in returned order, so the assertions check ordering as
        /// well as membership.
        /// </summary>
        private static string[] Ids(IEnumerable<DortevexOrderResponse> orders) => orders.Select(o => o.order_id).ToArray();

        /// <summary>
        /// The request sets Via to 2 and marks the delivery address unknown. The tests below expect
        /// the new order to become D0006, to join the orders needing sorting, and to be reachable
        /// through sub-order id D0006-1.
        /// </summary>
        private Task<IBackendResult> CreateUnsortedStopOver() => _orders.CreateStopOverJobAsync(new DortevexStopOverOrderRequest
        {
            PickupName = "Lee Younghee", PickupPhone = "01012345678", PickupAddr = "Seoul Gangnam-gu Yeoksam-ro 10", Price = 6000, Via = 2, IsUnknownDeliveryAddr = true
        });

        [Fact]
        public async Task ListsByFilterSearchSortAndPage()
        {
            // With no arguments, all five seeded orders come back in id order; each later call
            // narrows the list with one option.
            Assert.Equal(new[] { "D0001", "D0002", "D0003", "D0004", "D0005" }, Ids((await _orders.GetAllAsync()).Data));
            Assert.Equal(new[] { "D0004" }, Ids((await _orders.GetAllAsync(needSortJobOnly: true)).Data));
            Assert.DoesNotContain("D0004", Ids((await _orders.GetAllAsync(exceptUnsortedJob: true)).Data));
            Assert.Equal(new[] { "D0002", "D0004" }, Ids((await _orders.GetAllAsync(searchText: "Park")).Data));
            // Sorting by total_price descending and taking page 2 at size 2 skips the two
            // highest-priced orders and leaves D0003 and D0005, so page numbers start at 1.
            Assert.Equal(new[] { "D0003", "D0005" }, Ids((await _orders.GetAllAsync(page: 2, pageSize: 2, sortLabel: "total_price", sortDirection: "Descending")).Data));
            // No seeded order is deleted, so the deleted view stays empty until DeleteOrder runs.
            Assert.Empty((await _orders.GetAllAsync(deletedJob: true)).Data);
        }

        [Fact]
        public async Task GetsAnOrderOrTheOneHoldingASubOrder()
        {
            Assert.Equal(1, (await _orders.GetAsync("D0003")).Data.via);
            // A sub-order id made of the parent id plus a suffix is expected to resolve to the
            // parent order.
            Assert.Equal("D0003", (await _orders.GetOrderBySubOrderIdAsync("D0003-2")).Data.order_id);

            // A missing id yields an unsucceeded result carrying one message that names the id,
            // rather than an exception.
            var unknown = await _orders.GetAsync("D9999");
            Assert.False(unknown.Succeeded);
            Assert.Equal("no order D9999", Assert.Single(unknown.Messages));
        }

        [Fact]
        public async Task WaitingForARiderOldestFirstPaged()
        {
            Assert.Equal(new[] { "D0002", "D0005" }, Ids((await _orders.GetMonitoringAssignWaitOrderAsync()).Data));
            // Page 2 at size 1 leaves only the second waiting order, which shows paging is applied
            // after ordering.
            Assert.Equal(new[] { "D0005" }, Ids((await _orders.GetMonitoringAssignWaitOrderAsync(2, 1)).Data));
        }

        [Fact]
        public async Task AddressBookAndLastRecipientByPhone()
        {
            // Asks for one phone number's address book with a second argument of 2, and expects
            // exactly these two addresses in this order.
            var addresses = (await _orders.GetOrderAddrs("01011112222", 2)).Data.Select(a => a.address);

            Assert.Equal(new[] { "Seoul Gangnam-gu Teheran-ro 152", "Seoul Seongdong-gu Seongsu-ro 5" }, addresses);
            Assert.Equal("Seoul Gangnam-gu Nonhyeon-ro 5", (await _orders.GetRecipientAsync("01011112222")).Data.address);
        }

        [Fact]
        public async Task EstimatedFareIsThePriceOfTheEndCode()
        {
            Assert.Equal(6000, (await _orders.GetEstimatedFareAsync("1168010100", "1165010100")).Data.fare);

            // A destination code with no seeded price fails with a message naming that code
            // instead of returning a zero fare.
            var noPrice = await _orders.GetEstimatedFareAsync("1168010100", "4111710100");
            Assert.False(noPrice.Succeeded);
            Assert.Equal("no delivery price for 4111710100", Assert.Single(noPrice.Messages));
        }

        [Fact]
        public async Task EditedAddressAndPriceShowOnTheOrder()
        {
            Assert.True((await _orders.UpdateAddressAsync(new DortevexAddressRequest { OrderId = "D0002", Address = "Seoul Seocho-gu Banpo-daero 1", Address2 = "7F" })).Succeeded);
            Assert.True((await _orders.UpdatePriceAsync(new DortevexPriceRequest { OrderId = "D0002", Price = 8000 })).Succeeded);

            // Reading the order back after both updates shows the writes reached the backend, not
            // just that the calls reported success.
            var order = (await _orders.GetAsync("D0002")).Data;
            Assert.Equal("Seoul Seocho-gu Banpo-daero 1", order.DeliveryAddr.address);
            Assert.Equal(8000, order.total_price);
        }

        [Fact]
        public async Task OnSiteOrderWaitsForARider()
        {
            Assert.True((await _orders.CreateOnSiteJobAsync(new DortevexOnSiteOrderRequest { PickupName = "Kim Minsu", DeliveryName = "Park Jihoon", Price = 5000 })).Succeeded);

            // The new order takes the next id, D0006, and joins the waiting list after the two
            // seeded waiting orders.
            Assert.Equal(new[] { "D0002", "D0005", "D0006" }, Ids((await _orders.GetMonitoringAssignWaitOrderAsync()).Data));
            Assert.Equal("Park Jihoon", (await _orders.GetAsync("D0006")).Data.DeliveryAddr.first_name);
        }

        [Fact]
        public async Task StopOverOrderThroughAHubWaitsForSorting()
        {
            Assert.Equal(new[] { "Gangnam hub", "Seongsu hub" }, (await _orders.GetHubInfo()).Data.Select(h => h.name));

            Assert.True((await CreateUnsortedStopOver()).Succeeded);
            // The unknown delivery address puts the new order beside the seeded D0004 in the
            // sorting list, and its sub-order lookup reports Via as 2.
            Assert.Equal(new[] { "D0004", "D0006" }, Ids((await _orders.GetAllAsync(needSortJobOnly: true)).Data));
            Assert.Equal(2, (await _orders.GetOrderBySubOrderIdAsync("D0006-1")).Data.via);
        }

        [Fact]
        public async Task SortedOrdersLeaveTheSortingList()
        {
            await CreateUnsortedStopOver();

            // OrderIdx is the numeric index, so 4 targets D0004 and 6 the order just created.
            // Sorting both must empty the sorting list, and the full sort also writes the delivery
            // address.
            Assert.True((await _orders.SortJobAsync(new DortevexSortJobRequest { OrderIdx = 4, DeliveryName = "Choi", DeliveryAddr = "Seoul Mapo-gu Yanghwa-ro 45" })).Succeeded);
            Assert.True((await _orders.SortSimpleJobAsync(new DortevexSimpleJobSortRequest { OrderIdx = 6, DeliveryName = "Han", DeliveryAddr = "Seoul Jung-gu Sejong-daero 110" })).Succeeded);
            Assert.Empty((await _orders.GetAllAsync(needSortJobOnly: true)).Data);
            Assert.Equal("Seoul Mapo-gu Yanghwa-ro 45", (await _orders.GetAsync("D0004")).Data.DeliveryAddr.address);
        }

        [Fact]
        public async Task DeletedOrderShowsOnlyUnderDeletedJob()
        {
            // DeleteOrder takes the numeric index, so 1 removes D0001, which then shows only in
            // the deleted view.
            Assert.True((await _orders.DeleteOrder(1)).Succeeded);

            Assert.Equal(new[] { "D0001" }, Ids((await _orders.GetAllAsync(deletedJob: true)).Data));
            Assert.DoesNotContain("D0001", Ids((await _orders.GetAllAsync()).Data));
        }

        [Fact]
        public async Task SettlesAPostPaidOrderButNotAPrepaidOne()
        {
            // Index 2 is a post-paid order and becomes settled. Index 1 is prepaid and is refused,
            // with the reason in Message rather than Messages.
            Assert.True((await _orders.SettlementPostPaid(2)).Succeeded);
            Assert.True((await _orders.GetAsync("D0002")).Data.is_settled);

            var prepaid = await _orders.SettlementPostPaid(1);
            Assert.False(prepaid.Succeeded);
            Assert.Equal("order D0001 is prepaid", prepaid.Message);
        }

        [Fact]
        public async Task ChangesStateOnlyToOneItMayMoveTo()
        {
            // The backend reports the current state and the states allowed next. A move outside
            // that list fails, while a listed one succeeds and is read back.
            var changeable = (await _orders.InquiryChangeableOrderState("D0005")).Data;
            Assert.Equal("assign_wait", changeable.state);
            Assert.Equal(new[] { "assigned", "canceled" }, changeable.changeable_states);

            Assert.False((await _orders.ChangeOrderState("D0005", "completed")).Succeeded);
            Assert.True((await _orders.ChangeOrderState("D0005", "assigned")).Succeeded);
            Assert.Equal("assigned", (await _orders.GetAsync("D0005")).Data.state);
        }

        [Fact]
        public async Task ExportsTheOrdersCreatedInTheRange()
        {
            // The export is text with one line per order and the id in the first comma-separated
            // field; the range covers exactly D0003 to D0005.
            var lines = (await _orders.ExportToExcelAsync(new DateTime(2026, 12, 2), new DateTime(2026, 12, 3))).Split('\n');

            Assert.Equal(new[] { "D0003", "D0004", "D0005" }, lines.Select(l => l.Split(',')[0]));
        }
    }
}
