/*
 * Declares user operations for the client: listing all users, lookup by id, text search, info
 * update and deletion.
 */
using System.Net.Http.Json;
using System.Threading.Tasks;
using System.Collections.Generic;
using admin_web.Application.Responses.LordaTix;
using admin_web.Shared.Wrapper;

namespace admin_web.Client.Infrastructure.Managers.Lordatix.Users
{
    public interface IDortevexUserManager : IManager
    {
        Task<IBackendResult> DeleteUser(string userId);
        Task<IResult<List<DortevexUserResponse>>> GetAllAsync();
        Task<IResult<DortevexUserResponse>> GetAsync(string userId);
        /// <summary>
        /// Search returns at most twenty users unless a limit is given.
        /// </summary>
        Task<IResult<IEnumerable<DortevexUserResponse>>> GetSearchUserAsync(string searchText, int limit = 20);
        /// <summary>
        /// The update payload is an untyped object, so its shape goes unchecked at compile time.
        /// </summary>
        Task<IBackendResult> UpdateUserInfo(object info);
    }
}
