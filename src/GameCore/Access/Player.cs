/*
 * Keeps the current player's token, name and id in one static slot; JSONWWW appends the token to
 * each request URL while the slot is non-null.
 */
namespace GameCore.Access
{
    public static class Player
    {
        public class TempPlayer
        {
            public string token;
            public string name;
            public int id;

            public TempPlayer(string token, string name, int id)
            {
                this.token = token;
                this.name = name;
                this.id = id;
            }
        }

        public static TempPlayer TempUser;
    }
}
