/*
 * Builds the order routes used for monitoring, lookup, fare estimation, address and price updates,
 * sorting, on-site creation and Excel export. Fixed routes are properties, and each lookup method
 * inserts its key as a path segment without escaping it. A value containing a slash or question
 * mark therefore changes the route, unlike the user search route, which escapes its text.
 */
namespace admin_web.Client.Infrastructure.Routes
{
    public static class DortevexOrderEndpoints
    {
        /// <summary>
        /// Every order route shares the "api/lordatix/order" prefix.
        /// </summary>
        public static string GetMonitoringAssignWaitOrder => "api/lordatix/order/monitoring-assign-wait";

        public static string GetOrders => "api/lordatix/order";

        public static string GetRecipient(string phone) => $"api/lordatix/order/recipient/{phone}";

        public static string GetOrderAddrs => "api/lordatix/order/addr";

        public static string GetOrder(string orderId) => $"api/lordatix/order/{orderId}";

        public static string GetOrderBySubOrderId(string subOrderId) => $"api/lordatix/order/order-with-suborder/{subOrderId}";

        /// <summary>
        /// start and end become two consecutive path segments, e.g. start "A" and end "B" give
        /// api/lordatix/order/estimated_fare/A/B.
        /// </summary>
        public static string GetEstimatedFare(string start, string end) => $"api/lordatix/order/estimated_fare/{start}/{end}";

        public static string UpdateAddress => "api/lordatix/order/address";

        public static string UpdatePrice => "api/lordatix/order/price";

        public static string SimpelJobSort => "api/lordatix/order/simplejob_sort";

        public static string CreateOnSiteOrder => "api/lordatix/order/create-onsite-order";

        public static string ExcelExport => "api/lordatix/order/excel-export";

        public static string GetOrderDetail(string idx) => $"api/lordatix/order/detail/{idx}";

        public static string GetOrderPacking(string idx) => $"api/lordatix/order/packing/{idx}";

        /// <summary>
        /// Shares the addr base with GetOrderAddrs and appends the index as one more segment, e.g.
        /// "5" gives api/lordatix/order/addr/5.
        /// </summary>
        public static string GetOrderAddr(string idx) => $"api/lordatix/order/addr/{idx}";
    }
}
