/*
 * Checks model behaviour that needs no running backend: a RoleProfile round trip between the
 * permission response and request, the default language of a new ClientPreference, and reading
 * keyword and address search JSON. Each test builds its own inputs, so the tests share no state.
 */
using admin_web.Application.Requests.Identity;
using admin_web.Application.Responses.Identity;
using admin_web.Client.Infrastructure.Managers.Lordatix.Maps;
using admin_web.Client.Infrastructure.Mappings;
using admin_web.Client.Infrastructure.Settings;
using admin_web.Shared.Constants.Localization;
using AutoMapper;
using System.Text.Json;

namespace admin_web.Client.Infrastructure.Tests
{
    public class ModelTests
    {
        [Fact]
        public void RolePermissionsMapBothWaysWithTheirClaims()
        {
            // The configuration holds only RoleProfile, so AutoMapper throws on either Map call
            // below if that profile lacks that direction.
            var mapper = new MapperConfiguration(cfg => cfg.AddProfile<RoleProfile>()).CreateMapper();
            var response = new PermissionResponse
            {
                RoleId = "admin",
                RoleClaims = { new RoleClaimResponse { Id = 3, RoleId = "admin", Type = "Permission", Value = "Permissions.Orders.View", Selected = true } }
            };

            var request = mapper.Map<PermissionRequest>(response);
            // Mapping back from the request checks that the claim's Id and Selected flag survive
            // both directions.
            var back = mapper.Map<PermissionResponse>(request);

            Assert.Equal("admin", request.RoleId);
            Assert.Equal("Permissions.Orders.View", Assert.Single(request.RoleClaims).Value);
            Assert.True(Assert.Single(back.RoleClaims).Selected);
            Assert.Equal(3, back.RoleClaims[0].Id);
        }

        [Fact]
        public void NewPreferenceTakesTheFirstSupportedLanguage()
        {
            Assert.Equal(LocalizationConstants.SupportedLanguages[0].Code, new ClientPreference().LanguageCode);
        }

        [Fact]
        public void KakaoSearchResultsReadWithTheWebDefaults()
        {
            // The web defaults make property matching case-insensitive and allow numbers to be
            // read from strings, which is how the quoted coordinates compare equal to decimals
            // below.
            var web = new JsonSerializerOptions(JsonSerializerDefaults.Web);
            var keywords = JsonSerializer.Deserialize<KeywordRoot>(
                """{"documents":[{"place_name":"Gangnam Station","road_address_name":"Gangnam-daero 396","address_name":"Yeoksam-dong 858","x":"127.027610","y":"37.497942"}]}""", web);
            var addresses = JsonSerializer.Deserialize<KakaoAddressRoot>(
                """{"documents":[{"address":{"address_name":"Yeoksam-dong 858"},"road_address":{"address_name":"Gangnam-daero 396"}}]}""", web);

            var place = Assert.Single(keywords.Keywords);
            Assert.Equal(127.027610m, place.Lng);
            Assert.Equal(37.497942m, place.Lat);
            // The JSON supplies both a road and a lot address, and Address is expected to take the
            // road one.
            Assert.Equal("Gangnam-daero 396", place.Address);
            Assert.Equal("Yeoksam-dong 858", Assert.Single(addresses.Address).LotAddress.AddressName);
            Assert.Equal("Gangnam-daero 396", addresses.Address[0].RoadAddress.AddressName);
        }
    }
}
