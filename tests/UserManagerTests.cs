/*
 * Tests DortevexUserManager against a freshly seeded backend of three users: listing, reading by
 * index, searching by name or phone fragment, then updating and deleting.
 */
using admin_web.Client.Infrastructure.Managers.Lordatix.Users;

namespace admin_web.Client.Infrastructure.Tests
{
    public class UserManagerTests : StandInTests
    {
        private readonly DortevexUserManager _users;

        public UserManagerTests() => _users = new DortevexUserManager(Http, Settings);

        [Fact]
        public async Task ListsGetsAndSearchesWithALimit()
        {
            Assert.Equal(3, (await _users.GetAllAsync()).Data.Count);
            Assert.Equal("Lee Younghee", (await _users.GetAsync("2")).Data.name);
            // Search matches a name fragment or a phone fragment, and the second argument caps the
            // results, so two phone matches drop to one.
            Assert.Equal(3, Assert.Single((await _users.GetSearchUserAsync("Park")).Data).user_idx);
            Assert.Equal(2, (await _users.GetSearchUserAsync("0101")).Data.Count());
            Assert.Single((await _users.GetSearchUserAsync("0101", 1)).Data);
        }

        [Fact]
        public async Task AdminUpdatesAUserAndTheUserLeaves()
        {
            // Like the partner update, it takes an anonymous object with the index and the fields
            // to change.
            Assert.True((await _users.UpdateUserInfo(new { user_idx = 3, name = "Park J." })).Succeeded);
            Assert.Equal("Park J.", (await _users.GetAsync("3")).Data.name);

            Assert.True((await _users.DeleteUser("3")).Succeeded);
            Assert.DoesNotContain((await _users.GetAllAsync()).Data, u => u.user_idx == 3);
        }
    }
}
