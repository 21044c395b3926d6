/*
 * A role id with its claim entries; each entry repeats the role id and holds a claim type, a value
 * and a Selected flag.
 */
namespace admin_web.Application.Requests.Identity
{
    public class PermissionRequest
    {
        public string RoleId { get; set; }
        public List<RoleClaimRequest> RoleClaims { get; set; } = new();
    }

    public class RoleClaimRequest
    {
        public int Id { get; set; }
        public string RoleId { get; set; }
        public string Type { get; set; }
        public string Value { get; set; }
        public bool Selected { get; set; }
    }
}
