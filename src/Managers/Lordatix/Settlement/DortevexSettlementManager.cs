/*
 * Handles user points and rider cash settlement. Point lookup and all rider settlement calls use
 * the injected HttpClient and unwrap with ToResult. Charging points instead opens a short-lived
 * HttpClient against AdminApiUri with the API-Key header, disposes it after the call, and unwraps
 * with ToBackendResult.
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

namespace admin_web.Client.Infrastructure.Managers.Lordatix.Settlement
{
    public class DortevexSettlementManager : IDortevexSettlementManager, IManager
    {
        private readonly HttpClient _httpClient;
        private readonly ClientSettings _settings;

        public DortevexSettlementManager(HttpClient httpClient, ClientSettings settings)
        {
            _httpClient = httpClient;
            _settings = settings;
        }

        public async Task<IResult<List<DortevexSettlementUserPointResponse>>> GetUserPoint(string userIdx)
        {
            var response = await _httpClient.GetAsync(DortevexSettlementEndPoints.GetUserPoint(userIdx));
            return await response.ToResult<List<DortevexSettlementUserPointResponse>>();
        }

        /// <summary>
        /// Only UserIdx, Amount and Memo are sent, under the keys user_idx, amount and memo; any
        /// other request fields stay on the client.
        /// </summary>
        public async Task<IBackendResult> ChargeUserPoint(DortevexChargerUserPointRequest request)
        {
            using var client = new HttpClient
            {
                BaseAddress = new Uri(_settings.AdminApiUri),
                DefaultRequestHeaders =
                {
                    { "API-Key", _settings.AdminApiKey }
                }
            };
            var response = await client.PostAsJsonAsync(DortevexAdminEndPoints.ChargeUserPoint, new { user_idx = request.UserIdx, amount = request.Amount, memo = request.Memo });

            return await response.ToBackendResult();
        }

        /// <summary>
        /// Both dates are handed to the endpoint builder, which decides how they appear in the URL.
        /// </summary>
        public async Task<IResult<List<DortevexSettlementRiderCashResponse>>> GetRiderCashSettlement(DateTime startDate, DateTime endDate)
        {
            var response = await _httpClient.GetAsync(DortevexSettlementEndPoints.GetRiderCashSettlement(startDate, endDate));
            return await response.ToResult<List<DortevexSettlementRiderCashResponse>>();
        }

        public async Task<IResult<DortevexSettlementRiderCashDetailResponse>> GetRiderCashSettlementDetail(int idx)
        {
            // The detail is fetched by the integer idx of a settlement row from the list above.
            var response = await _httpClient.GetAsync(DortevexSettlementEndPoints.GetRiderCashSettlemntDetail(idx));
            return await response.ToResult<DortevexSettlementRiderCashDetailResponse>();
        }

        public async Task<IResult> UpdateRiderCashSettlement(DortevexRiderSettlementRequest request)
        {
            // The whole request object is posted as JSON, with names camel-cased by the web
            // defaults of PostAsJsonAsync.
            var response = await _httpClient.PostAsJsonAsync(DortevexSettlementEndPoints.UpdateRiderCashSettlemnt, request);
            return await response.ToResult();
        }
    }
}
