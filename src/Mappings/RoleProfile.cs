/*
 * Registers AutoMapper maps between the permission and role-claim response and request types;
 * ReverseMap makes each map work in both directions.
 */
using AutoMapper;
using admin_web.Application.Requests.Identity;
using admin_web.Application.Responses.Identity;

namespace admin_web.Client.Infrastructure.Mappings
{
    public class RoleProfile : Profile
    {
        public RoleProfile()
        {
            CreateMap<PermissionResponse, PermissionRequest>().ReverseMap();
            CreateMap<RoleClaimResponse, RoleClaimRequest>().ReverseMap();
        }
    }
}
