using admin_web.Shared.Wrapper;
using System.Net.Http.Json;
using System.Text.Json;

namespace admin_web.Client.Infrastructure.Extensions
{
    public static class ResultExtensions
    {
        private static readonly JsonSerializerOptions Options = new(JsonSerializerDefaults.Web);

        /// <summary>
        /// The app API answers a result body: succeeded, messages and data.
        /// </summary>
        public static async Task<IResult<T>> ToResult<T>(this HttpResponseMessage response)
            => await response.Content.ReadFromJsonAsync<Result<T>>(Options);

        public static async Task<IResult> ToResult(this HttpResponseMessage response)
            => await response.Content.ReadFromJsonAsync<Result>(Options);

        /// <summary>
        /// The backend and the admin API answer plain JSON: the data on success, else the failure's text.
        /// </summary>
        public static async Task<IBackendResult<T>> ToBackendResult<T>(this HttpResponseMessage response)
        {
            var result = new BackendResult<T> { Succeeded = response.IsSuccessStatusCode };
            if (result.Succeeded)
            {
                result.Data = await response.Content.ReadFromJsonAsync<T>(Options);
            }
            else
            {
                result.Message = await response.Content.ReadAsStringAsync();
            }
            return result;
        }

        public static async Task<IBackendResult> ToBackendResult(this HttpResponseMessage response)
            => new BackendResult
            {
                Succeeded = response.IsSuccessStatusCode,
                Message = response.IsSuccessStatusCode ? null : await response.Content.ReadAsStringAsync()
            };
    }
}
