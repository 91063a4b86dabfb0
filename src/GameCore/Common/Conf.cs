/*
 * Base server address that the request classes prefix to their API paths.
 */
namespace GameCore.Common
{
    public static class Conf
    {
        public static string server_api = "http://127.0.0.1:5080";
    }
}
