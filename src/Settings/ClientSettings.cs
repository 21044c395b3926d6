namespace admin_web.Client.Infrastructure.Settings
{
    public class ClientSettings
    {
        /// <summary>
        /// Address of the backend API; the route strings in this library are relative paths.
        /// </summary>
        public string BackendApiUri { get; set; }

        /// <summary>
        /// Address of the admin API, called with the API-Key header.
        /// </summary>
        public string AdminApiUri { get; set; }

        /// <summary>
        /// Key sent in the backend's api_key header.
        /// </summary>
        public string BackendApiKey { get; set; }

        /// <summary>
        /// Key sent in the admin API's API-Key header.
        /// </summary>
        public string AdminApiKey { get; set; }
    }
}
