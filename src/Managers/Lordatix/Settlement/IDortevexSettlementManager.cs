/*
 * Declares settlement operations for the client: charging user points, listing rider cash
 * settlements over a date range, fetching one settlement's detail, reading a user's points and
 * updating a rider settlement.
 */
using System.Net.Http.Json;
using System.Threading.Tasks;
using admin_web.Application.Requests.Lordatix;
using System.Collections.Generic;
using admin_web.Application.Responses.LordaTix;
using System;
using admin_web.Shared.Wrapper;

namespace admin_web.Client.Infrastructure.Managers.Lordatix.Settlement
{
    public interface IDortevexSettlementManager : IManager
    {
        Task<IBackendResult> ChargeUserPoint(DortevexChargerUserPointRequest request);
        /// <summary>
        /// Both dates are required here, unlike the optional dates of the order export.
        /// </summary>
        Task<IResult<List<DortevexSettlementRiderCashResponse>>> GetRiderCashSettlement(DateTime startDate, DateTime endDate);
        Task<IResult<DortevexSettlementRiderCashDetailResponse>> GetRiderCashSettlementDetail(int idx);
        /// <summary>
        /// The user is identified by a string, while settlement detail takes an int.
        /// </summary>
        Task<IResult<List<DortevexSettlementUserPointResponse>>> GetUserPoint(string userIdx);
        Task<IResult> UpdateRiderCashSettlement(DortevexRiderSettlementRequest request);
    }
}
