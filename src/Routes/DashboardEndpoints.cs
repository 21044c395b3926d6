/*
 * Holds the route for the dashboard data request, a relative path under api/v1.
 */
namespace admin_web.Client.Infrastructure.Routes
{
    public class DashboardEndpoints
    {
        public static string GetData = "api/v1/dashboard";
    }
}
