/*
 * Fetches the avatar list from the server in a coroutine, turns each entry into an id and price
 * pair, stores the list in UIChangeAvatar's static field and refreshes the settings menu's avatar
 * panel. A request counter read before sending lets a stale response be dropped.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MiniJSON;
using GameCore.UI.MainMenu;
using GameCore.UI;
using GameCore.Common;
using GameCore.Data;

namespace GameCore.Net
{
    public class AvatarsRequest : MonoBehaviour
    {
        public void Send()
        {
            string url = Conf.server_api + "/api/main/avatars";
            StartCoroutine(ProcessRequest(url, null));
        }

        #region Server
        public IEnumerator ProcessRequest(string url, WWWForm form)
        {
            var Request_number = ActionManager.Request_number;
            Log.Write(url);

            JSONWWW www = new JSONWWW(url, form);

            while (www.processing)
            {
                // Polls once per frame until the request finishes.
                yield return 0;
            }

            JSONObject response = www.GetResponse();
            www.Dispose();

            // A changed counter means a newer request started meanwhile, so this result is dropped
            // and the wait flag left untouched.
            if (Request_number != ActionManager.Request_number)
                yield break;

            ActionManager.is_request_wait = false;

            // A null response updates nothing, though the wait flag is already cleared.
            if (response != null)
            {
                var avatar_arr = response.GetArray("avatars");

                List<UserAvatar> user_avatars = new List<UserAvatar>();

                foreach(var avatar_node in avatar_arr)
                {
                    var avatar_json = new JSONObject(avatar_node);

                    int id = avatar_json.GetInt("id");
                    int price = avatar_json.GetInt("price");

                    UserAvatar ua = new UserAvatar(id, price);

                    user_avatars.Add(ua);
                }

                UIChangeAvatar.avatars = user_avatars;
                // Runs after the assignment so the panel reads the new list.
                UIMainMenuSettings.inst.change_avatar.Set();
            }
        }
        #endregion
    }
}
