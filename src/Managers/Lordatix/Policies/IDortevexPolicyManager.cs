using admin_web.Application.Requests.Lordatix;
using admin_web.Application.Responses.LordaTix;
using admin_web.Shared.Wrapper;

namespace admin_web.Client.Infrastructure.Managers.LordaTix.Policies
{
    /// <summary>
    /// Client contract for the delivery price policy by legal address code.
    /// </summary>
    public interface IDortevexPolicyManager : IManager
    {
        Task<IResult<List<DortevexDeliveryPriceLegalAddressResponse>>> GetLegalAddressDeliveryPrice(string? code = null);
        Task<IResult> UpdateLegalAddressDeliveryPrice(DortevexDeliveryPriceLegalAddressRequest req);
    }
}
