using UnityEngine;
using MiniJSON;
using GameCore.Access;
using GameCore.Tools;

namespace GameCore.Net
{
    public class JSONWWW
    {
        public enum Options
        {
            None,
            WithUniqueIdSend
        }

        private static int unique_id = 0;
        private WWW www;

        public bool processing => !www.isDone;

        public JSONWWW(string url, WWWForm form = null, Options options = Options.None)
        {
            if (options == Options.WithUniqueIdSend)
                url = NetHelper.AddGetParam(url, "uniqueId", (++unique_id).ToString());
            if (Player.TempUser != null)
                url = NetHelper.AddGetParam(url, "token", Player.TempUser.token);
            www = new WWW(url, form);
        }

        public JSONObject GetResponse()
        {
            return string.IsNullOrEmpty(www.error) ? new JSONObject(www.text) : null;
        }

        public void Dispose()
        {
            www.Dispose();
        }
    }
}
