// Stand-in for the Append.Blazor.Printing package, which no registry serves here. The real one opens
// the browser's print dialog (a device); this one writes each printed page as an HTML file into the
// folder that its caller hands it, so a page can be read back.
namespace Append.Blazor.Printing
{
    public enum PrintType
    {
        RawHtml
    }

    public interface IPrintingService
    {
        Task Print(string printable, bool showModal, PrintType printType);
    }

    public class PrintingService : IPrintingService
    {
        private readonly string _folder;

        public PrintingService(string folder)
        {
            _folder = folder;
        }

        public async Task Print(string printable, bool showModal, PrintType printType)
        {
            Directory.CreateDirectory(_folder);
            var page = Path.Combine(_folder, $"page-{Directory.GetFiles(_folder, "page-*.html").Length + 1}.html");
            await File.WriteAllTextAsync(page, printable);
        }
    }
}
