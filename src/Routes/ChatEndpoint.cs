/*
 * Builds chat API routes: a per-user history path, plus fixed paths for listing users and saving
 * messages.
 */
namespace admin_web.Client.Infrastructure.Routes
{
    public static class ChatEndpoint
    {
        public static string GetChatHistory(string userId)
            => $"api/chats/{userId}";

        public static string GetAvailableUsers = "api/chats/users";
        public static string SaveMessage = "api/chats";
    }
}
