/*
 * Declares invoice printing for an order and conversion of a URL into a QR code image returned as
 * a string.
 */
using System.Net.Http.Json;
using System.Threading.Tasks;
using Append.Blazor.Printing;
using QRCoder;
using admin_web.Application.Responses.LordaTix;

namespace admin_web.Client.Infrastructure.Managers.Lordatix.Printing
{
    public interface IDortevexPrintingManager : IManager
    {
        Task<string> GetUrlQrCodeBase64Png(string url);
        Task PrintOrderInvoice(DortevexOrderResponse order);
    }
}
