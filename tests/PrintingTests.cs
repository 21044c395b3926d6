/*
 * Checks the QR images and invoice pages made by DortevexPrintingManager without a backend. It
 * uses a PrintingService rooted in a random temporary folder, so the pages it writes can be read
 * back as files. QR output is decoded with ZXing to show the image holds exactly the input text.
 */
using admin_web.Application.Responses.LordaTix;
using admin_web.Client.Infrastructure.Managers.Lordatix.Printing;
using Append.Blazor.Printing;
using StbImageSharp;
using ZXing;
using ZXing.Common;
using ZXing.QrCode;

namespace admin_web.Client.Infrastructure.Tests
{
    public class PrintingTests
    {
        private readonly string _folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        /// <summary>
        /// Decodes the base64 PNG to RGB pixels and asks ZXing for a QR code. PURE_BARCODE tells
        /// the reader the image holds only the code, and a failed decode yields null rather than
        /// text.
        /// </summary>
        private static string ReadQr(string base64Png)
        {
            var image = ImageResult.FromMemory(Convert.FromBase64String(base64Png), ColorComponents.RedGreenBlue);
            var source = new RGBLuminanceSource(image.Data, image.Width, image.Height, RGBLuminanceSource.BitmapFormat.RGB24);
            var hints = new Dictionary<DecodeHintType, object> { [DecodeHintType.PURE_BARCODE] = true };
            return new QRCodeReader().decode(new BinaryBitmap(new HybridBinarizer(source)), hints)?.Text;
        }

        [Fact]
        public async Task QrCodeReadsBackAsItsUrl()
        {
            var manager = new DortevexPrintingManager(new PrintingService(_folder));

            Assert.Equal("https://courier-admin.example/o/D0001", ReadQr(await manager.GetUrlQrCodeBase64Png("https://courier-admin.example/o/D0001")));
            Assert.Equal("https://courier-admin.example/o/D0002", ReadQr(await manager.GetUrlQrCodeBase64Png("https://courier-admin.example/o/D0002")));
        }

        [Fact]
        public async Task InvoicePageShowsTheOrderAndOnlyAPostPaidAmount()
        {
            var manager = new DortevexPrintingManager(new PrintingService(_folder));
            var order = new DortevexOrderResponse
            {
                order_id = "D0002",
                total_price = 7000,
                isPostPaid = true,
                DeliveryAddr = new DortevexOrderAddrResponse { first_name = "Park", mobile_phone = "01012345678", address = "Teheran-ro 1", address2 = "Room <101>" }
            };

            // Prints the same order twice, first post-paid and then prepaid, and the pages are
            // expected as page-1.html and page-2.html in that order.
            await manager.PrintOrderInvoice(order);
            order.isPostPaid = false;
            await manager.PrintOrderInvoice(order);

            var postPaid = File.ReadAllText(Path.Combine(_folder, "page-1.html"));
            // The two address lines are joined with a line break and HTML-escaped, the phone
            // number gains dashes, and the price a thousands separator.
            foreach (var shown in new[] { "Teheran-ro 1<br/>Room &lt;101&gt;", "Park", "010-1234-5678", "D0002", "7,000" })
            {
                Assert.Contains(shown, postPaid);
            }
            // The QR image is embedded as a data URI, so the text after base64, up to the closing
            // quote, decodes back to the order's link.
            var qr = System.Text.RegularExpressions.Regex.Match(postPaid, "base64,([^\"]+)").Groups[1].Value;
            Assert.Equal("https://courier-admin.example/o/D0002", ReadQr(qr));
            // The prepaid page must not show the amount at all.
            Assert.DoesNotContain("7,000", File.ReadAllText(Path.Combine(_folder, "page-2.html")));
        }
    }
}
