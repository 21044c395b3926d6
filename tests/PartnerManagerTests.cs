/*
 * Exercises DortevexPartnerManager against a freshly seeded backend: listing riders by state or by
 * excluded state, reading one, changing state or details, and leaving. Each test gets its own
 * backend through StandInTests, so writes in one test do not alter another's seed.
 */
using admin_web.Application.Requests.Lordatix;
using admin_web.Client.Infrastructure.Managers.Lordatix.Partners;

namespace admin_web.Client.Infrastructure.Tests
{
    public class PartnerManagerTests : StandInTests
    {
        private readonly DortevexPartnerManager _partners;

        public PartnerManagerTests() => _partners = new DortevexPartnerManager(Http, Settings);

        /// <summary>
        /// Projects a listing to partner_idx values in returned order; leaving both filters null
        /// lists every partner.
        /// </summary>
        private async Task<int[]> Idxs(string state = null, string exceptState = null)
            => (await _partners.GetAllAsync(state, exceptState)).Data.Select(p => p.partner_idx).ToArray();

        [Fact]
        public async Task ListsByStateAndGetsOne()
        {
            Assert.Equal(new[] { 1, 2, 3, 4 }, await Idxs());
            Assert.Equal(new[] { 1, 2 }, await Idxs("working"));
            // The excluded-state filter returns exactly the complement of the working list,
            // splitting the four partners two and two.
            Assert.Equal(new[] { 3, 4 }, await Idxs(exceptState: "working"));
            Assert.Equal("Kang Rider", (await _partners.GetAsync("3")).Data.name);
        }

        [Fact]
        public async Task RiderListsUnderItsNewState()
        {
            Assert.True((await _partners.UpdateRiderStateAsync(new DortevexRiderStateRequest { PartnerIdx = 3, State = "working" })).Succeeded);

            Assert.Equal(new[] { 1, 2, 3 }, await Idxs("working"));
        }

        [Fact]
        public async Task AdminUpdatesARiderAndTheRiderLeaves()
        {
            // The update takes an anonymous object carrying partner_idx and the field to change.
            Assert.True((await _partners.UpdatePartnerInfo(new { partner_idx = 2, mobile_phone = "01099998888" })).Succeeded);
            Assert.Equal("01099998888", (await _partners.GetAsync("2")).Data.mobile_phone);

            Assert.True((await _partners.DeletePartner("2")).Succeeded);
            Assert.Equal(new[] { 1, 3, 4 }, await Idxs());
        }

        [Fact]
        public async Task UnknownRiderFailsWithAMessage()
        {
            var get = await _partners.GetAsync("99");
            var leave = await _partners.DeletePartner("99");

            // Reads report failure in the Messages list, while the delete reports it in the single
            // Message property.
            Assert.False(get.Succeeded);
            Assert.Equal("no partner 99", Assert.Single(get.Messages));
            Assert.False(leave.Succeeded);
            Assert.Equal("no partner 99", leave.Message);
        }
    }
}
