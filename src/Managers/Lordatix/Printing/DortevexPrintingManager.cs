/*
 * Prints an order invoice. A link built from the order id is encoded as a QR code PNG in base64.
 * The delivery address, name and phone are formatted and HTML-encoded, OrderInvoiceHelper renders
 * everything into HTML, and the printing service prints that HTML as raw markup.
 */
using admin_web.Client.Infrastructure.Extensions;
using admin_web.Client.Infrastructure.Helper;
using admin_web.Client.Infrastructure.Routes;
using admin_web.Shared.Wrapper;
using Append.Blazor.Printing;
using QRCoder;
using System.Text.RegularExpressions;
using admin_web.Application.Responses.LordaTix;
using System.Net;
using System.Net.Http.Json;
using System.Text.Json;

namespace admin_web.Client.Infrastructure.Managers.Lordatix.Printing
{


    public class DortevexPrintingManager : IDortevexPrintingManager, IManager
    {
        private readonly IPrintingService _printingService;

        public DortevexPrintingManager(IPrintingService printingService)
        {
            _printingService = printingService;
        }

        public async Task<string> GetUrlQrCodeBase64Png(string url)
        {
            // Error-correction level H is used, and GetGraphic(1) draws one pixel per module,
            // giving the smallest PNG the library produces. The bytes are returned as base64 text.
            var qrCodeData = QRCodeGenerator.GenerateQrCode(new PayloadGenerator.Url(url), QRCodeGenerator.ECCLevel.H);
            using var qrCode = new PngByteQRCode(qrCodeData);
            var bytes = qrCode.GetGraphic(1);
            return Convert.ToBase64String(bytes);
        }

        public async Task PrintOrderInvoice(DortevexOrderResponse order)
        {
            var qrPng = await GetUrlQrCodeBase64Png($"https://courier-admin.example/o/{order.order_id}");
            // Splits an all-digit number into dash groups. Eleven digits such as 12345678901
            // become 123-4567-8901, and nine digits such as 021234567 become 02-123-4567. Any
            // other string, including an already dashed number, is returned unchanged; a null
            // phone throws ArgumentNullException.
            var phoneFormat = Regex.Replace(order.DeliveryAddr.mobile_phone, @"^(\d{2,3})(\d{3,4})(\d{4})$", "$1-$2-$3");
            // The address lines, name and phone are encoded separately before the literal <br/>
            // joins the two lines, so the break stays markup. The total price is passed only for
            // post-paid orders and is null otherwise.
            var invoiceHtml = OrderInvoiceHelper.GetInvoiceHtml(
                WebUtility.HtmlEncode(order.DeliveryAddr.address) + "<br/>" + WebUtility.HtmlEncode(order.DeliveryAddr.address2),
                WebUtility.HtmlEncode(order.DeliveryAddr.first_name),
                WebUtility.HtmlEncode(phoneFormat),
                order.order_id,
                qrPng,
                order.isPostPaid ? order.total_price : null);
            await _printingService.Print(invoiceHtml, false, PrintType.RawHtml);
        }
    }



}
