/*
 * Holds plain game data: avatar id and price pairs, a server key constant, and a loader for avatar
 * sprites from Resources under Avatars/ plus the id, e.g. Avatars/7.
 */
using UnityEngine;

namespace GameCore.Data
{
    public class UserAvatar
    {
        public int id;
        public int price;

        public UserAvatar(int id, int price)
        {
            this.id = id;
            this.price = price;
        }
    }

    public static class HelpData
    {
        public const string HalloweenServer = "halloween";
    }

    public static class ArtCollection
    {
        public static Sprite GetPlayerAvatar(int id)
        {
            return Resources.Load<Sprite>("Avatars/" + id);
        }
    }
}
