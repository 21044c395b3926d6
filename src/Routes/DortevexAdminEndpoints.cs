/*
 * Relative routes on the admin API for user, partner and order actions; DortevexUserManager posts
 * its delete and update requests to DeleteUser and UpdateUser against AdminApiUri. Only
 * InquiryChangeableOrderState takes an argument, which it places in the path.
 */
namespace admin_web.Client.Infrastructure.Routes
{
    public static class DortevexAdminEndPoints
    {
        public static string DeleteUser => "admin/leave-user";

        public static string DeletePartner => "admin/leave-rider";

        public static string UpdateUser => "admin/update-user";

        public static string UpdatePartner => "admin/update-rider";

        public static string ChargeUserPoint => "admin/charge-user-point";

        public static string DeleteOrder => "admin/delete-order";

        public static string InquiryChangeableOrderState(string order_id)
            => $"admin/inquiry-changeable-order-state/{order_id}";

        public static string ChangeOrderState => "admin/change-order-state";
    }
}
