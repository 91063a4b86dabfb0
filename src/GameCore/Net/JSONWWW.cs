/*
 * Wraps one WWW request and appends an optional incrementing uniqueId and the player's token as
 * query parameters. ProcessRequest is the coroutine that the request classes run. It polls once
 * per frame until the download is done. It then hands the parsed JSON to the callback, but only if
 * ActionManager has not timed the request out in the meantime.
 */
using System;
using System.Collections;
using UnityEngine;
using MiniJSON;
using GameCore.Access;
using GameCore.Common;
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
            // A transport or HTTP error gives null, which ProcessRequest treats as no response.
            return string.IsNullOrEmpty(www.error) ? new JSONObject(www.text) : null;
        }

        public void Dispose()
        {
            www.Dispose();
        }

        public static IEnumerator ProcessRequest(string url, Action<JSONObject> onResponse)
        {
            int Request_number = ActionManager.Request_number;
            Log.Write(url);

            JSONWWW www = new JSONWWW(url);
            while (www.processing)
            {
                yield return 0;
            }

            JSONObject response = www.GetResponse();
            www.Dispose();

            if (Request_number != ActionManager.Request_number)
            {
                yield break;
            }

            // A reply that arrives in time releases ActionManager's queue even when the request
            // failed and no callback runs.
            ActionManager.is_request_wait = false;
            if (response != null)
            {
                onResponse(response);
            }
        }
    }
}
