/*
 * Legal-address delivery price routes: the read passes code as an unescaped query value, and the
 * update uses the plain path.
 */
namespace admin_web.Client.Infrastructure.Routes
{
    public static class DortevexPolicyEndpoints
    {
        public static string GetLegalAddressDeliveryPrice(string code) => $"api/lordatix/policy/legal_address_price?code={code}";

        public static string UpdateLegalAddressDeliveryPrice => "api/lordatix/policy/legal_address_price";

    }
}
