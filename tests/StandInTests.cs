using admin_web.Client.Infrastructure.Settings;
using Microsoft.AspNetCore.Builder;

namespace admin_web.Client.Infrastructure.Tests
{
    /// <summary>
    /// Starts a fresh stand-in (stubs/Backend with its seed) on a loopback port for each test, and
    /// hands its address to the managers as the app would.
    /// </summary>
    public abstract class StandInTests : IDisposable
    {
        private readonly WebApplication _backend = Backend.Create(new[] { "--urls", "http://127.0.0.1:0", "--BackendApiKey", "backend-key", "--AdminApiKey", "admin-key", "--Logging:LogLevel:Default", "Warning" });

        protected StandInTests()
        {
            _backend.StartAsync().GetAwaiter().GetResult();
            var address = _backend.Urls.First() + "/";
            Http = new HttpClient { BaseAddress = new Uri(address) };
            Settings = new ClientSettings { BackendApiUri = address, AdminApiUri = address, BackendApiKey = "backend-key", AdminApiKey = "admin-key" };
        }

        protected HttpClient Http { get; }

        protected ClientSettings Settings { get; }

        public void Dispose() => _backend.DisposeAsync().AsTask().GetAwaiter().GetResult();
    }
}
