/*
 * Reads and searches users through the injected HttpClient with routes from DortevexUserEndpoints,
 * and turns each reply into an IResult with ToResult. Delete and update requests go to a separate
 * admin API instead. For each of those calls the method builds its own short-lived HttpClient from
 * ClientSettings, with AdminApiUri as base address and AdminApiKey in an API-Key header, and turns
 * the reply into an IBackendResult.
 */
using admin_web.Application.Responses.LordaTix;
using admin_web.Client.Infrastructure.Extensions;
using admin_web.Client.Infrastructure.Routes;
using admin_web.Client.Infrastructure.Settings;
using admin_web.Shared.Wrapper;
using System;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;
using System.Collections.Generic;

namespace admin_web.Client.Infrastructure.Managers.Lordatix.Users
{
    public class DortevexUserManager : IDortevexUserManager
    {
        /// <summary>
        /// Used only for the read routes, which are relative, so this client needs a base address.
        /// </summary>
        private readonly HttpClient _httpClient;
        private readonly ClientSettings _settings;
        public DortevexUserManager(HttpClient httpClient, ClientSettings settings)
        {
            _httpClient = httpClient;
            _settings = settings;
        }

        public async Task<IResult<List<DortevexUserResponse>>> GetAllAsync()
        {
            var response = await _httpClient.GetAsync(DortevexUserEndpoints.GetAll);
            return await response.ToResult<List<DortevexUserResponse>>();
        }

        /// <summary>
        /// userId is placed in the path, e.g. "api/lordatix/user/42".
        /// </summary>
        public async Task<IResult<DortevexUserResponse>> GetAsync(string userId)
        {
            var response = await _httpClient.GetAsync(DortevexUserEndpoints.Get(userId));
            return await response.ToResult<DortevexUserResponse>();
        }

        public async Task<IBackendResult> DeleteUser(string userId)
        {
            // The client is disposed when the method returns; an AdminApiUri that is null or not
            // absolute makes the Uri constructor throw before any request is sent.
            using var client = new HttpClient() { BaseAddress = new Uri(_settings.AdminApiUri), DefaultRequestHeaders = { { "API-Key", _settings.AdminApiKey } } };
            // The anonymous object serializes to a single userId property, e.g. {"userId":"42"}.
            var response = await client.PostAsJsonAsync(DortevexAdminEndPoints.DeleteUser, new { userId });
            return await response.ToBackendResult();
        }

        public async Task<IBackendResult> UpdateUserInfo(object info)
        {
            using var client = new HttpClient() { BaseAddress = new Uri(_settings.AdminApiUri), DefaultRequestHeaders = { { "API-Key", _settings.AdminApiKey } } };
            var response = await client.PostAsJsonAsync(DortevexAdminEndPoints.UpdateUser, info);
            return await response.ToBackendResult();
        }

        public async Task<IResult<IEnumerable<DortevexUserResponse>>> GetSearchUserAsync(string searchText, int limit = 20)
        {
            // The route builder escapes searchText, and limit defaults to 20.
            var response = await _httpClient.GetAsync(DortevexUserEndpoints.GetUserSearch(searchText, limit));
            return await response.ToResult<List<DortevexUserResponse>>();
        }
    }
}
