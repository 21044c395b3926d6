/*
 * An interface with no members, so it requires nothing of implementers.
 */
namespace admin_web.Shared.Settings
{
    public interface IPreference
    {
    }
}
