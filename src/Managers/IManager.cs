/*
 * A marker interface with no members; IDortevexPolicyManager extends it.
 */
namespace admin_web.Client.Infrastructure.Managers
{
    public interface IManager
    {
    }
}
