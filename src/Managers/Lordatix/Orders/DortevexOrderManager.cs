/*
 * Order operations reach three HTTP targets. Reads, lists, address and price updates, sorting and
 * on-site creation use the injected HttpClient with relative endpoint paths and unwrap responses
 * with ToResult. Hub info, stop-over creation, sort, delete and post-paid settlement each build a
 * short-lived HttpClient against BackendApiUri with an api_key header and unwrap with
 * ToBackendResult. State inquiry and state change do the same against AdminApiUri with an API-Key
 * header. Only the Excel export hands back the raw response body. No method relies on an earlier
 * call, and the settings object is the only state they share.
 */
using admin_web.Application.Requests.Lordatix;
using admin_web.Application.Responses.LordaTix;
using admin_web.Client.Infrastructure.Extensions;
using admin_web.Client.Infrastructure.Managers.Lordatix.Maps;
using admin_web.Client.Infrastructure.Routes;
using admin_web.Client.Infrastructure.Settings;
using admin_web.Shared.Wrapper;
using Microsoft.AspNetCore.WebUtilities;
using MudBlazor.Extensions;
using System.Net.Http.Json;

namespace admin_web.Client.Infrastructure.Managers.Lordatix.Orders
{
    public class DortevexOrderManager : IDortevexOrderManager, IManager
    {
        private readonly HttpClient _httpClient;
      
        private ClientSettings _settings;
        /// <summary>
        /// The key is read from the settings at each use rather than captured in the constructor.
        /// </summary>
        private string apiKey => _settings.BackendApiKey;
        public DortevexOrderManager(HttpClient httpClient,ClientSettings settings)
        {
            _httpClient = httpClient;
            _settings = settings;
        }

        public async Task<IResult<DortevexOrderResponse>> GetAsync(string orderId)
        {
            var response = await _httpClient.GetAsync(DortevexOrderEndpoints.GetOrder(orderId));
            return await response.ToResult<DortevexOrderResponse>();
        }

        public async Task<IResult<DortevexOrderResponse>> GetOrderBySubOrderIdAsync(string subOrderId)
        {
            var response = await _httpClient.GetAsync(DortevexOrderEndpoints.GetOrderBySubOrderId(subOrderId));
            return await response.ToResult<DortevexOrderResponse>();
        }

        /// <summary>
        /// Only arguments that are not null become query parameters. Each is keyed by nameof, so
        /// renaming a parameter changes the key the server receives. Example: page 2, pageSize 20
        /// and deletedJob true, with the rest null, yield page=2, pageSize=20 and deletedJob=True,
        /// because bool ToString gives "True" or "False". QueryHelpers.AddQueryString URL-encodes
        /// each value, so searchText may contain spaces or ampersands.
        /// </summary>
        public async Task<IResult<List<DortevexOrderResponse>>> GetAllAsync(bool? needSortJobOnly = null,bool? exceptUnsortedJob = null, bool? deletedJob = null, int? page = null, int? pageSize = null, string? sortLabel = null, string? sortDirection = null, string? searchText = null)
        {
            var queryStringParam = new Dictionary<string, string>();
            if (page != null)
            {
                queryStringParam.Add(nameof(page), page.ToString());
            }
            if (pageSize != null)
            {
                queryStringParam.Add(nameof(pageSize), pageSize.ToString());
            }
            if (sortLabel != null)
            {
                queryStringParam.Add(nameof(sortLabel), sortLabel);
            }
            if (sortDirection != null)
            {
                queryStringParam.Add(nameof(sortDirection), sortDirection);
            }
            if (searchText != null)
            {
                queryStringParam.Add(nameof(searchText), searchText);
            }
            // Passing false sends the filter explicitly as False, which is different from leaving
            // it null and omitting the key entirely.
            if(needSortJobOnly != null)
            {
                queryStringParam.Add(nameof(needSortJobOnly), needSortJobOnly.ToString());
            }
            if (exceptUnsortedJob != null)
            {
                queryStringParam.Add(nameof(exceptUnsortedJob), exceptUnsortedJob.ToString());
            }
            if (deletedJob != null)
            {
                queryStringParam.Add(nameof(deletedJob), deletedJob.ToString());
            }
            var url = QueryHelpers.AddQueryString(DortevexOrderEndpoints.GetOrders, queryStringParam);
            var response = await _httpClient.GetAsync(url);
            return await response.ToResult<List<DortevexOrderResponse>>();
        }

        /// <summary>
        /// The same paging-only query pattern applies here; with both arguments null the bare
        /// endpoint is requested. The body is read as a List and returned through the
        /// IEnumerable-typed result.
        /// </summary>
        public async Task<IResult<IEnumerable<DortevexMonitoringOrderResponse>>> GetMonitoringAssignWaitOrderAsync(int? page = null, int? pageSize = null)
        {
            var queryStringParam = new Dictionary<string, string>();
            if (page != null)
            {
                queryStringParam.Add(nameof(page), page.ToString());
            }
            if (pageSize != null)
            {
                queryStringParam.Add(nameof(pageSize), pageSize.ToString());
            }
            var url = QueryHelpers.AddQueryString(DortevexOrderEndpoints.GetMonitoringAssignWaitOrder, queryStringParam);
            var response = await _httpClient.GetAsync(url);
            return await response.ToResult<List<DortevexMonitoringOrderResponse>>();
        }

        public async Task<IResult<IEnumerable<DortevexOrderAddrResponse>>> GetOrderAddrs(string? searchMobilePhone, int limit = 5)
        {
            var queryStringParam = new Dictionary<string, string>();
            if (searchMobilePhone != null)
            {
                queryStringParam.Add(nameof(searchMobilePhone), searchMobilePhone);
            }
            // The limit is always sent, defaulting to 5, even when no phone filter is given; a
            // null phone omits only its own key.
            queryStringParam.Add(nameof(limit), limit.ToString());
            var url = QueryHelpers.AddQueryString(DortevexOrderEndpoints.GetOrderAddrs, queryStringParam);
            var response = await _httpClient.GetAsync(url);
            return await response.ToResult<IEnumerable<DortevexOrderAddrResponse>>();
        }

        /// <summary>
        /// The phone number, like the fare's start and end below, is handed to the endpoint builder
        /// as given, with no formatting in this class.
        /// </summary>
        public async Task<IResult<DortevexRecipientResponse>> GetRecipientAsync(string phone)
        {
            var response = await _httpClient.GetAsync(DortevexOrderEndpoints.GetRecipient(phone));
            return await response.ToResult<DortevexRecipientResponse>();
        }

        public async Task<IResult<DortevexEstimatedFareResponse>> GetEstimatedFareAsync(string start, string end)
        {
            var response = await _httpClient.GetAsync(DortevexOrderEndpoints.GetEstimatedFare(start, end));

            return await response.ToResult<DortevexEstimatedFareResponse>();
        }

        /// <summary>
        /// PostAsJsonAsync serializes the request with web defaults, which camel-case property
        /// names unless they are marked otherwise.
        /// </summary>
        public async Task<IResult> UpdateAddressAsync(DortevexAddressRequest request)
        {
            var response = await _httpClient.PostAsJsonAsync(DortevexOrderEndpoints.UpdateAddress, request);
            return await response.ToResult();
        }

        public async Task<IResult> UpdatePriceAsync(DortevexPriceRequest request)
        {
            var response = await _httpClient.PostAsJsonAsync(DortevexOrderEndpoints.UpdatePrice, request);
            return await response.ToResult();
        }

        public async Task<IResult> SortSimpleJobAsync(DortevexSimpleJobSortRequest request)
        {
            var response = await _httpClient.PostAsJsonAsync(DortevexOrderEndpoints.SimpelJobSort, request);
            return await response.ToResult();
        }
        public async Task<IResult> CreateOnSiteJobAsync(DortevexOnSiteOrderRequest req)
        {
            var response = await _httpClient.PostAsJsonAsync(DortevexOrderEndpoints.CreateOnSiteOrder, req);
            return await response.ToResult();
        }

        public async Task<IBackendResult<IEnumerable<DortevexHubInfoResponse>>> GetHubInfo()
        {
           
            // A new client is made per call with the backend base URI and the api_key header, and
            // it is disposed when the method returns. The injected client's base address and
            // headers therefore never apply here. BackendApiUri must be absolute, or the Uri
            // constructor throws UriFormatException.
            using var client = new HttpClient
            {
                BaseAddress = new Uri(_settings.BackendApiUri),
                DefaultRequestHeaders =
                {
                    { "api_key", apiKey }
                }
            };

            var response = await client.GetAsync(DortevexNestJsAdminEndPoints.HubInfo);
            // The list is unwrapped with ToBackendResult, not the ToResult used for
            // injected-client calls.
            return await response.ToBackendResult<List<DortevexHubInfoResponse>>();
        }

        /// <summary>
        /// Maps the flat request onto a nested snake_case body. The anonymous members' names are
        /// the wire keys; web camel-casing leaves them unchanged because they already begin in
        /// lower case.
        /// </summary>
        public async Task<IBackendResult> CreateStopOverJobAsync(DortevexStopOverOrderRequest req)
        {
            using var client = new HttpClient
            {
                BaseAddress = new Uri(_settings.BackendApiUri),
                DefaultRequestHeaders =
                {
                    { "api_key", apiKey }
                }
            };
            var response = await client.PostAsJsonAsync(DortevexNestJsAdminEndPoints.CreateOrder, new
            {
                user_idx = req.UserIdx,
                pickup = new
                {
                    name = req.PickupName,
                    mobile_phone = req.PickupPhone,
                    address = req.PickupAddr,
                    address2 = req.PickupAddr2,
                    lat = req.PickupLat.ToString(),
                    lng = req.PickupLng.ToString(),
                    lot_addr1 = req.PickupLotAddr1,
                    lot_addr2 = req.PickupLotAddr2,
                    lot_addr3 = req.PickupLotAddr3,
                    memo = (string?)null,
                },
                delivery = req.IsUnknownDeliveryAddr ? null : new
                {
                    name = req.DeliveryName,
                    mobile_phone = req.DeliveryPhone,
                    address = req.DeliveryAddr,
                    address2 = req.DeliveryAddr2,
                    lat = req.DeliveryLat.ToString(),
                    lng = req.DeliveryLng.ToString(),
                    lot_addr1 = req.DeliveryLotAddr1,
                    lot_addr2 = req.DeliveryLotAddr2,
                    lot_addr3 = req.DeliveryLotAddr3,
                    memo = (string?)null,
                },
                goods = new
                {
                    idx = 0,
                    count =0,
                    type = req.GoodsType,
                    text = req.GoodsText,
                    value = req.GoodsValue
                },
                price = req.Price,
                delivery_message = req.DeliveryMessage,
                via = req.Via,
                fee_first_mile = req.FeeFirstMile,
                is_post_paid = req.IsPostPaid,
                is_custom_delivery_demand = req.IsUnknownDeliveryAddr
            });

            return await response.ToBackendResult();
        }

        /// <summary>
        /// Sorting sends a flat body: order_idx plus the same delivery contact, address and
        /// coordinate fields used in the delivery block of a stop-over order.
        /// </summary>
        public async Task<IBackendResult> SortJobAsync(DortevexSortJobRequest req)
        {
            using var client = new HttpClient
            {
                BaseAddress = new Uri(_settings.BackendApiUri),
                DefaultRequestHeaders =
                {
                    { "api_key", apiKey }
                }
            };
            var response = await client.PostAsJsonAsync(DortevexNestJsAdminEndPoints.SortOrder, new
            {
                order_idx = req.OrderIdx,
                name = req.DeliveryName,
                mobile_phone = req.DeliveryPhone,
                address = req.DeliveryAddr,
                address2 = req.DeliveryAddr2,
                lat = req.DeliveryLat.ToString(),
                lng = req.DeliveryLng.ToString(),
                lot_addr1 = req.DeliveryLotAddr1,
                lot_addr2 = req.DeliveryLotAddr2,
                lot_addr3 = req.DeliveryLotAddr3,
            });

            return await response.ToBackendResult();
        }

        /// <summary>
        /// This uses the same per-call client setup, written with property assignments instead of
        /// an initializer. The order index goes into the route, and the DELETE has no body.
        /// </summary>
        public async Task<IBackendResult> DeleteOrder(int orderIdx)
        {
            using var httpClient = new HttpClient();
            httpClient.BaseAddress = new Uri(_settings.BackendApiUri);
            httpClient.DefaultRequestHeaders.Add("api_key", apiKey);
            var url = DortevexNestJsAdminEndPoints.DeleteOrder(orderIdx);
            var response = await httpClient.DeleteAsync(url);
            return await response.ToBackendResult();
        }

        

        /// <summary>
        /// The body carries only order_idx.
        /// </summary>
        public async Task<IBackendResult> SettlementPostPaid(int orderIdx)
        {
            using var client = new HttpClient
            {
                BaseAddress = new Uri(_settings.BackendApiUri),
                DefaultRequestHeaders =
                {
                    { "api_key", apiKey }
                }
            };
            var response = await client.PostAsJsonAsync(DortevexNestJsAdminEndPoints.SettlementPostPaid, new
            {
                order_idx = orderIdx,
            });

            return await response.ToBackendResult();
        }

        /// <summary>
        /// The state calls target AdminApiUri and authenticate with the API-Key header taken from
        /// AdminApiKey, not with the backend api_key.
        /// </summary>
        public async Task<IBackendResult<DortevexChangeableStateResponse>> InquiryChangeableOrderState(string orderId)
        {
            using var client = new HttpClient
            {
                BaseAddress = new Uri(_settings.AdminApiUri),
                DefaultRequestHeaders =
                {
                    { "API-Key", _settings.AdminApiKey }
                }
            };
            var response = await client.GetAsync(DortevexAdminEndPoints.InquiryChangeableOrderState(orderId));

            return await response.ToBackendResult<DortevexChangeableStateResponse>();
        }

        public async Task<IBackendResult> ChangeOrderState(string orderId, string changeState)
        {
            using var client = new HttpClient
            {
                BaseAddress = new Uri(_settings.AdminApiUri),
                DefaultRequestHeaders =
                {
                    { "API-Key", _settings.AdminApiKey }
                }
            };
            // Under web defaults, the member ChangeState is camel-cased to changeState on the
            // wire, while order_id stays as written. The body becomes {"order_id": …,
            // "changeState": …}.
            var response = await client.PostAsJsonAsync(DortevexAdminEndPoints.ChangeOrderState, new { 
                order_id = orderId,
                ChangeState = changeState
            });

            return await response.ToBackendResult();
        }

        /// <summary>
        /// Either date may be omitted; each date that is present is formatted with ToIsoDateString
        /// before being URL-encoded into the query.
        /// </summary>
        public async Task<string> ExportToExcelAsync(DateTime? startDate = null, DateTime? endDate = null)
        {
            var url = DortevexOrderEndpoints.ExcelExport;
            var queryStringParam = new Dictionary<string, string>();
            if (startDate != null)
            {
                queryStringParam.Add(nameof(startDate), startDate.ToIsoDateString());
            }
            if (endDate != null)
            {
                queryStringParam.Add(nameof(endDate), endDate.ToIsoDateString());
            }
            url = QueryHelpers.AddQueryString(url, queryStringParam);
            var response = await _httpClient.GetAsync(url);
            // A non-success status throws HttpRequestException here instead of yielding a failed
            // result wrapper, so callers must catch it. On success, the whole body is returned as
            // a string.
            response.EnsureSuccessStatusCode();
            return await response.Content.ReadAsStringAsync();
        }
    }
}
