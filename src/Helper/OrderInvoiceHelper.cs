namespace admin_web.Client.Infrastructure.Helper
{
    public static class OrderInvoiceHelper
    {
        /// <summary>
        /// The invoice page of one order; amountToCollect is null for a prepaid order, which shows
        /// no amount.
        /// </summary>
        public static string GetInvoiceHtml(string address, string name, string phone, string orderId, string qrPngBase64, int? amountToCollect)
        {
            var amount = amountToCollect == null ? "" : $"<p class=\"amount\">착불 {amountToCollect:N0}원</p>";
            return $@"<html><body>
<p class=""address"">{address}</p>
<p class=""name"">{name} {phone}</p>
<p class=""order"">{orderId}</p>
<img src=""data:image/png;base64,{qrPngBase64}"" />
{amount}
</body></html>";
        }
    }
}
