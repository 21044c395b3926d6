/*
 * Routes for a second admin API that cover order creation, hub info, sorting and postpaid
 * settlement. DeleteOrder puts the integer order index in the path, so 7 gives admin/order/7.
 */
namespace admin_web.Client.Infrastructure.Routes
{
    public static class DortevexNestJsAdminEndPoints
    {
        public static string CreateOrder => "admin/order-with-stopover";

        public static string HubInfo => "admin/hubinfo";

        public static string SortOrder => "admin/sort-order";

        public static string SettlementPostPaid => "admin/order-settlement-postpaid";

        public static string DeleteOrder(int orderIdx) => $"admin/order/{orderIdx}";
    }
}
