/*
 * Typed shapes for map-search JSON responses. Keyword results and coordinate-to-address results
 * each arrive as a list under a "documents" array. Any JSON field that is absent leaves its
 * property at its default: null for strings and nested objects, and 0 for the decimals.
 */
using admin_web.Shared.Wrapper;
using System.Net.Http.Json;
using System.Text.Json.Serialization;

namespace admin_web.Client.Infrastructure.Managers.Lordatix.Maps
{



    public class KeywordRoot
    {
        [JsonPropertyName("documents")]
        public List<KakaoKeywordResult> Keywords { get; set; }
    }
    public class KakaoKeywordResult
    {
        [JsonPropertyName("road_address_name")]
        public string? Address { get; set; }

        [JsonPropertyName("place_name")]
        public string? PlaceName { get; set; }

        /// <summary>
        /// The JSON x coordinate binds to Lng and y binds to Lat, so swapping these attributes
        /// would silently exchange the two coordinates.
        /// </summary>
        [JsonPropertyName("x")]
        public decimal Lng { get; set; }

        [JsonPropertyName("y")]
        public decimal Lat { get; set; }

        /// <summary>
        /// LotAddress holds the "address_name" field, which is separate from the road address held
        /// in Address.
        /// </summary>
        [JsonPropertyName("address_name")]
        public string LotAddress { get; set; }
    }

    public class KakaoAddressRoot
    {
        [JsonPropertyName("documents")]
        public List<KakaoAddressResult> Address { get; set; }
    }

    public class KakaoAddressResult
    {
        /// <summary>
        /// Each result carries two nested address objects with the same shape, and either one may
        /// be null when its JSON block is absent.
        /// </summary>
        [JsonPropertyName("road_address")]
        public KakaoAddress RoadAddress { get; set; }

        [JsonPropertyName("address")]
        public KakaoAddress LotAddress { get; set; }

    }

    public class KakaoAddress
    {
        [JsonPropertyName("address_name")]
        public string AddressName { get; set; }
    }

}
