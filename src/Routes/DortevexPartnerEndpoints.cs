/*
 * Partner routes: a list filtered by state, a single partner by index, and a state update.
 */
namespace admin_web.Client.Infrastructure.Routes
{
    public static class DortevexPartnerEndpoints
    {
        /// <summary>
        /// nameof supplies the query keys, so ("A", "B") yields
        /// ?partnerState=A&amp;exceptPartnerState=B; the values are not escaped.
        /// </summary>
        public static string GetAll(string partnerState, string exceptPartnerState)
            => $"api/lordatix/partner?{nameof(partnerState)}={partnerState}&{nameof(exceptPartnerState)}={exceptPartnerState}";

        public static string Get(string partnerIdx) => $"api/lordatix/partner/{partnerIdx}";

        public static string UpdateRiderState => $"api/lordatix/partner/state";
    }
}
