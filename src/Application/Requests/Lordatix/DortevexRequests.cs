/*
 * Request bodies made only of settable properties, with no checks or defaults, so an unset number
 * stays zero and an unset string stays null. Two pairs share fields by inheritance: the stop-over
 * order adds coordinates, lot addresses, goods, hub and first-mile fee to the on-site order, and
 * the simple sort request adds nothing to the sort request.
 */
namespace admin_web.Application.Requests.Lordatix
{
    public class DortevexAddressRequest
    {
        /// <summary>
        /// Orders are named here by their string id, while the sort requests below use the integer
        /// OrderIdx.
        /// </summary>
        public string OrderId { get; set; }
        public string Address { get; set; }
        public string Address2 { get; set; }
    }

    public class DortevexPriceRequest
    {
        public string OrderId { get; set; }
        /// <summary>
        /// A whole number; no range is enforced here.
        /// </summary>
        public int Price { get; set; }
    }

    /// <summary>
    /// An order taken on site, from pickup to delivery.
    /// </summary>
    public class DortevexOnSiteOrderRequest
    {
        /// <summary>
        /// An integer user index, the same kind of key as DortevexChargerUserPointRequest.UserIdx.
        /// </summary>
        public int UserIdx { get; set; }
        public string PickupName { get; set; }
        public string PickupPhone { get; set; }
        public string PickupAddr { get; set; }
        public string PickupAddr2 { get; set; }
        public string DeliveryName { get; set; }
        public string DeliveryPhone { get; set; }
        public string DeliveryAddr { get; set; }
        public string DeliveryAddr2 { get; set; }
        public int Price { get; set; }
        public bool IsPostPaid { get; set; }
    }

    /// <summary>
    /// An order through a hub (Via); with IsUnknownDeliveryAddr it has no delivery address until sorted.
    /// </summary>
    public class DortevexStopOverOrderRequest : DortevexOnSiteOrderRequest
    {
        /// <summary>
        /// Coordinates are decimal rather than double, so they keep exactly the decimal digits
        /// given.
        /// </summary>
        public decimal PickupLat { get; set; }
        public decimal PickupLng { get; set; }
        public string PickupLotAddr1 { get; set; }
        public string PickupLotAddr2 { get; set; }
        public string PickupLotAddr3 { get; set; }
        public bool IsUnknownDeliveryAddr { get; set; }
        public decimal DeliveryLat { get; set; }
        public decimal DeliveryLng { get; set; }
        public string DeliveryLotAddr1 { get; set; }
        public string DeliveryLotAddr2 { get; set; }
        public string DeliveryLotAddr3 { get; set; }
        public string GoodsType { get; set; }
        public string GoodsText { get; set; }
        public int GoodsValue { get; set; }
        public string DeliveryMessage { get; set; }
        /// <summary>
        /// Via is a plain int with no nullable form, so an unset hub reads as zero.
        /// </summary>
        public int Via { get; set; }
        public int FeeFirstMile { get; set; }
    }

    /// <summary>
    /// Gives an order waiting for sorting its delivery address.
    /// </summary>
    public class DortevexSortJobRequest
    {
        public int OrderIdx { get; set; }
        public string DeliveryName { get; set; }
        public string DeliveryPhone { get; set; }
        public string DeliveryAddr { get; set; }
        public string DeliveryAddr2 { get; set; }
        public decimal DeliveryLat { get; set; }
        public decimal DeliveryLng { get; set; }
        public string DeliveryLotAddr1 { get; set; }
        public string DeliveryLotAddr2 { get; set; }
        public string DeliveryLotAddr3 { get; set; }
    }

    /// <summary>
    /// Declares nothing of its own, so it carries exactly the fields of DortevexSortJobRequest.
    /// </summary>
    public class DortevexSimpleJobSortRequest : DortevexSortJobRequest
    {
    }

    public class DortevexRiderStateRequest
    {
        public int PartnerIdx { get; set; }
        /// <summary>
        /// The rider state travels as free text; no set of allowed values is defined here.
        /// </summary>
        public string State { get; set; }
    }

    public class DortevexChargerUserPointRequest
    {
        public int UserIdx { get; set; }
        public int Amount { get; set; }
        public string Memo { get; set; }
    }

    public class DortevexRiderSettlementRequest
    {
        /// <summary>
        /// Names a rider cash settlement only by its integer Idx.
        /// </summary>
        public int Idx { get; set; }
    }

    public class DortevexDeliveryPriceLegalAddressRequest
    {
        public string Code { get; set; }
        public int Price { get; set; }
    }
}
