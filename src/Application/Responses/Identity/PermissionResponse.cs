/*
 * Same shape as PermissionRequest: a role id with claim entries, each holding a type, a value and
 * a Selected flag.
 */
namespace admin_web.Application.Responses.Identity
{
    public class PermissionResponse
    {
        public string RoleId { get; set; }
        public List<RoleClaimResponse> RoleClaims { get; set; } = new();
    }

    public class RoleClaimResponse
    {
        public int Id { get; set; }
        public string RoleId { get; set; }
        public string Type { get; set; }
        public string Value { get; set; }
        public bool Selected { get; set; }
    }
}
