/*
 * Settlement routes for user points and rider cash settlement: a list over a date range, detail by
 * integer index, and an update.
 */
using System;

namespace admin_web.Client.Infrastructure.Routes
{
    public static class DortevexSettlementEndPoints
    {
        public static string GetUserPoint(string userIdx) => $"api/lordatix/settlement/user_point/{userIdx}";

        /// <summary>
        /// Only the date part of each value is kept, written as year-month-day digits, so two times
        /// on the same day give the same path segment.
        /// </summary>
        public static string GetRiderCashSettlement(DateTime startDate, DateTime endDate) => $"api/lordatix/settlement/rider_cash/{startDate.ToString("yyyy-MM-dd")}/{endDate.ToString("yyyy-MM-dd")}";

        public static string GetRiderCashSettlemntDetail(int idx) => $"api/lordatix/settlement/rider_cash_detail/{idx}";

        public static string UpdateRiderCashSettlemnt => "api/lordatix/settlement/rider_cash";
    }

}
