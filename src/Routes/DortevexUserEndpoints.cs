/*
 * User routes for fetching all users, fetching one user by id, and searching with a result limit.
 */
namespace admin_web.Client.Infrastructure.Routes
{
    public static class DortevexUserEndpoints
    {
        public static string Get(string userId) => $"api/lordatix/user/{userId}";

        /// <summary>
        /// Uri.EscapeDataString encodes searchText, so a space becomes %20; a null searchText makes
        /// that call throw.
        /// </summary>
        public static string GetUserSearch(string searchText, int limit = 20) => $"api/lordatix/user/search?text={Uri.EscapeDataString(searchText)}&limit={limit}";

        public static string GetAll = "api/lordatix/user";

    }
}
