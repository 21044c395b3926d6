/*
 * Declares partner operations for the client: listing, single lookup, rider state update, info
 * update and deletion.
 */
using System.Net.Http.Json;
using System.Threading.Tasks;
using admin_web.Application.Requests.Lordatix;
using System.Collections.Generic;
using admin_web.Application.Responses.LordaTix;
using admin_web.Shared.Wrapper;

namespace admin_web.Client.Infrastructure.Managers.Lordatix.Partners
{
    public interface IDortevexPartnerManager : IManager
    {
        Task<IBackendResult> DeletePartner(string partnerId);
        /// <summary>
        /// Both state filters default to null.
        /// </summary>
        Task<IResult<List<DortevexPartnerResponse>>> GetAllAsync(string partnerState = null, string exceptPartnerState = null);
        Task<IResult<DortevexPartnerResponse>> GetAsync(string partnerIdx);
        Task<IResult> UpdateRiderStateAsync(DortevexRiderStateRequest req);
        /// <summary>
        /// The payload is an untyped object, so its shape goes unchecked at compile time.
        /// </summary>
        Task<IBackendResult> UpdatePartnerInfo(object info);
    }
}
