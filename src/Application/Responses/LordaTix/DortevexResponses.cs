/*
 * Response shapes read from the servers' JSON. Property names mix snake_case, PascalCase and
 * camelCase. The readers in ResultExtensions use web JSON defaults, which match names regardless
 * of case but not underscores, so renaming a property changes which JSON field fills it. Two
 * subclasses add nothing and one adds an item list. List properties start empty, so a body that
 * omits them leaves an empty list rather than null.
 */
namespace admin_web.Application.Responses.LordaTix
{
    public class DortevexOrderResponse
    {
        /// <summary>
        /// order_idx is the integer key and order_id the string one; both are kept.
        /// </summary>
        public int order_idx { get; set; }
        public string order_id { get; set; }
        public string state { get; set; }
        public DortevexOrderAddrResponse PickupAddr { get; set; }
        /// <summary>
        /// Null while the order waits for sorting.
        /// </summary>
        public DortevexOrderAddrResponse DeliveryAddr { get; set; }
        public int total_price { get; set; }
        public bool isPostPaid { get; set; }
        public bool is_settled { get; set; }
        public bool is_deleted { get; set; }
        /// <summary>
        /// Nullable, so an order may carry no hub.
        /// </summary>
        public int? via { get; set; }
        /// <summary>
        /// The legs of a stop-over order.
        /// </summary>
        public List<string> sub_order_ids { get; set; } = new();
        public DateTime created_at { get; set; }
    }

    public class DortevexMonitoringOrderResponse : DortevexOrderResponse
    {
    }

    public class DortevexOrderAddrResponse
    {
        public string first_name { get; set; }
        public string mobile_phone { get; set; }
        public string address { get; set; }
        public string address2 { get; set; }
    }

    /// <summary>
    /// Adds nothing, so a recipient reads the same four fields as an order address.
    /// </summary>
    public class DortevexRecipientResponse : DortevexOrderAddrResponse
    {
    }

    public class DortevexEstimatedFareResponse
    {
        public int fare { get; set; }
    }

    public class DortevexHubInfoResponse
    {
        public int hub_idx { get; set; }
        public string name { get; set; }
        public string address { get; set; }
    }

    public class DortevexChangeableStateResponse
    {
        public string order_id { get; set; }
        public string state { get; set; }
        public List<string> changeable_states { get; set; } = new();
    }

    public class DortevexPartnerResponse
    {
        public int partner_idx { get; set; }
        public string name { get; set; }
        public string mobile_phone { get; set; }
        public string state { get; set; }
    }

    public class DortevexUserResponse
    {
        public int user_idx { get; set; }
        public string name { get; set; }
        public string mobile_phone { get; set; }
    }

    public class DortevexSettlementUserPointResponse
    {
        public int user_idx { get; set; }
        public int amount { get; set; }
        public string memo { get; set; }
        public DateTime created_at { get; set; }
    }

    public class DortevexSettlementRiderCashResponse
    {
        public int idx { get; set; }
        public int partner_idx { get; set; }
        public DateTime settle_date { get; set; }
        public int amount { get; set; }
        public bool is_settled { get; set; }
    }

    public class DortevexSettlementRiderCashDetailResponse : DortevexSettlementRiderCashResponse
    {
        /// <summary>
        /// Each item ties one order_id to an amount; nothing here checks that the items add up to
        /// the parent amount.
        /// </summary>
        public List<DortevexSettlementRiderCashItemResponse> items { get; set; } = new();
    }

    public class DortevexSettlementRiderCashItemResponse
    {
        public string order_id { get; set; }
        public int amount { get; set; }
    }

    public class DortevexDeliveryPriceLegalAddressResponse
    {
        /// <summary>
        /// The code is a string, so any leading zeros in a legal address code are kept.
        /// </summary>
        public string code { get; set; }
        public string name { get; set; }
        public int price { get; set; }
    }
}
