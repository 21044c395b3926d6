/*
 * Declares the client-side contract for order work: listing and lookup, fare and recipient
 * queries, creating and sorting jobs, editing address and price, deleting, post-paid settlement,
 * state changes, monitoring, export and hub info. Results come back in two wrapper kinds, IResult
 * and IBackendResult, mixed across members, so callers must handle both.
 */
using System.Net.Http.Json;
using System.Threading.Tasks;
using admin_web.Application.Requests.Lordatix;
using System.Collections.Generic;
using admin_web.Application.Responses.LordaTix;
using System;
using Microsoft.AspNetCore.WebUtilities;
using admin_web.Shared.Wrapper;

namespace admin_web.Client.Infrastructure.Managers.Lordatix.Orders
{
    public interface IDortevexOrderManager : IManager
    {
        /// <summary>
        /// Every filter, paging and sorting argument defaults to null, so a call with no arguments
        /// sends no filter at all; sort label and direction travel as free strings.
        /// </summary>
        Task<IResult<List<DortevexOrderResponse>>> GetAllAsync(bool? needSortJobOnly = null, bool? exceptUnsortedJob = null, bool? deletedJob = null, int? page = null, int? pageSize = null, string sortLabel = null, string sortDirection = null, string searchText = null);
        /// <summary>
        /// Order identifiers are typed as strings here but as ints in DeleteOrder and
        /// SettlementPostPaid, so callers must pass the matching form.
        /// </summary>
        Task<IResult<DortevexOrderResponse>> GetAsync(string orderId);
        Task<IResult<DortevexEstimatedFareResponse>> GetEstimatedFareAsync(string start, string end);
        Task<IResult<DortevexRecipientResponse>> GetRecipientAsync(string phone);
        Task<IResult> SortSimpleJobAsync(DortevexSimpleJobSortRequest request);
        Task<IResult> CreateOnSiteJobAsync(DortevexOnSiteOrderRequest req);
        Task<IBackendResult> CreateStopOverJobAsync(DortevexStopOverOrderRequest req);
        Task<IBackendResult> SortJobAsync(DortevexSortJobRequest req);
        Task<IResult> UpdateAddressAsync(DortevexAddressRequest request);
        Task<IResult> UpdatePriceAsync(DortevexPriceRequest request);
        Task<IBackendResult> DeleteOrder(int orderId);
        Task<IBackendResult> SettlementPostPaid(int orderIdx);
        Task<IBackendResult<DortevexChangeableStateResponse>> InquiryChangeableOrderState(string orderId);
        /// <summary>
        /// The target state is a plain string, so nothing here checks it against the states
        /// InquiryChangeableOrderState returns.
        /// </summary>
        Task<IBackendResult> ChangeOrderState(string orderId, string changeState);
        /// <summary>
        /// At most five addresses come back unless a limit is given.
        /// </summary>
        Task<IResult<IEnumerable<DortevexOrderAddrResponse>>> GetOrderAddrs(string searchMobilePhone, int limit = 5);
        Task<IResult<IEnumerable<DortevexMonitoringOrderResponse>>> GetMonitoringAssignWaitOrderAsync(int? page = null, int? pageSize = null);
        /// <summary>
        /// Returns a bare string rather than a wrapped result, and both dates are optional.
        /// </summary>
        Task<string> ExportToExcelAsync(DateTime? startDate = null, DateTime? endDate = null);
        Task<IBackendResult<IEnumerable<DortevexHubInfoResponse>>> GetHubInfo();
        Task<IResult<DortevexOrderResponse>> GetOrderBySubOrderIdAsync(string subOrderId);
    }
}
