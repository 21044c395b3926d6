/*
 * Partner records use two routes. Listing, single lookup and state updates go through the injected
 * HttpClient and unwrap with ToResult. Delete and info update each open a short-lived HttpClient
 * against AdminApiUri with the API-Key header, which is disposed after the call, and unwrap with
 * ToBackendResult.
 */
using admin_web.Application.Requests.Lordatix;
using admin_web.Application.Requests.Identity;
using admin_web.Application.Responses.LordaTix;
using admin_web.Client.Infrastructure.Extensions;
using admin_web.Client.Infrastructure.Routes;
using admin_web.Client.Infrastructure.Settings;
using admin_web.Shared.Wrapper;
using System.Net.Http.Json;
using System.Text.Json;

namespace admin_web.Client.Infrastructure.Managers.Lordatix.Partners
{
    public class DortevexPartnerManager : IDortevexPartnerManager, IManager
    {
        private readonly HttpClient _httpClient;
        private readonly ClientSettings _settings;

        public DortevexPartnerManager(HttpClient httpClient, ClientSettings settings)
        {
            _httpClient = httpClient;
            _settings = settings;
        }

        /// <summary>
        /// Both state filters default to null and are passed straight to the endpoint builder.
        /// </summary>
        public async Task<IResult<List<DortevexPartnerResponse>>> GetAllAsync(string? partnerState = null, string? exceptPartnerState = null)
        {
            var response = await _httpClient.GetAsync(DortevexPartnerEndpoints.GetAll(partnerState, exceptPartnerState));
            return await response.ToResult<List<DortevexPartnerResponse>>();
        }

        public async Task<IResult<DortevexPartnerResponse>> GetAsync(string partnerIdx)
        {
            var response = await _httpClient.GetAsync(DortevexPartnerEndpoints.Get(partnerIdx));
            return await response.ToResult<DortevexPartnerResponse>();
        }

        public async Task<IResult> UpdateRiderStateAsync(DortevexRiderStateRequest req)
        {
            var response = await _httpClient.PostAsJsonAsync(DortevexPartnerEndpoints.UpdateRiderState, req);
            return await response.ToResult();
        }

        /// <summary>
        /// The id travels in a POST body under idx, as a string, not in the route.
        /// </summary>
        public async Task<IBackendResult> DeletePartner(string partnerId)
        {
            using var client = new HttpClient
            {
                BaseAddress = new Uri(_settings.AdminApiUri),
                DefaultRequestHeaders =
                {
                    { "API-Key", _settings.AdminApiKey }
                }
            };
            var response = await client.PostAsJsonAsync(DortevexAdminEndPoints.DeletePartner, new { idx = partnerId });

            return await response.ToBackendResult();
        }

        /// <summary>
        /// Because info is declared as object, System.Text.Json serializes its runtime type's
        /// public properties. Any typed or anonymous object is therefore sent in its own shape,
        /// with names camel-cased by the web defaults.
        /// </summary>
        public async Task<IBackendResult> UpdatePartnerInfo(object info)
        {
            using var client = new HttpClient
            {
                BaseAddress = new Uri(_settings.AdminApiUri),
                DefaultRequestHeaders =
                {
                    { "API-Key", _settings.AdminApiKey }
                }
            };
            var response = await client.PostAsJsonAsync(DortevexAdminEndPoints.UpdatePartner, info);

            return await response.ToBackendResult();
        }
    }
}
