/*
 * Reads and updates per-legal-address delivery prices through the injected HttpClient, unwrapping
 * each response with ToResult.
 */
using admin_web.Application.Requests.Lordatix;
using admin_web.Application.Requests.Identity;
using admin_web.Application.Responses.LordaTix;
using admin_web.Client.Infrastructure.Extensions;
using admin_web.Client.Infrastructure.Managers.LordaTix.Policies;
using admin_web.Client.Infrastructure.Routes;
using admin_web.Shared.Wrapper;
using System.Net.Http.Json;
using System.Text.Json;

namespace admin_web.Client.Infrastructure.Managers.Lordatix.Policies
{
    public class DortevexPolicyManager : IDortevexPolicyManager, IManager
    {
        private readonly HttpClient _httpClient;

        public DortevexPolicyManager(HttpClient httpClient)
        {
            _httpClient = httpClient;
        }
        /// <summary>
        /// The code argument defaults to null and is passed to the endpoint builder unchanged; the
        /// response is read as a list either way.
        /// </summary>
        public async Task<IResult<List<DortevexDeliveryPriceLegalAddressResponse>>> GetLegalAddressDeliveryPrice(string? code = null)
        {
            var response = await _httpClient.GetAsync(DortevexPolicyEndpoints.GetLegalAddressDeliveryPrice(code));
            return await response.ToResult<List<DortevexDeliveryPriceLegalAddressResponse>>();
        }

        public async Task<IResult> UpdateLegalAddressDeliveryPrice(DortevexDeliveryPriceLegalAddressRequest req)
        {
            // The request object is posted as JSON, and only the result's success state and
            // messages come back.
            var response = await _httpClient.PostAsJsonAsync(DortevexPolicyEndpoints.UpdateLegalAddressDeliveryPrice, req);
            return await response.ToResult();
        }
    }
}
