/*
 * Fetches the Halloween event log from the server and hands the parsed entries to the Halloween
 * chest panel's luckers list. Send starts the ProcessRequest coroutine. The coroutine waits for
 * the response and ignores it if ActionManager.Request_number changed in the meantime. Otherwise
 * it builds one Lucker per log entry.
 */
using System.Collections;
using System.Collections.Generic;
using GameCore.Common;
using GameCore.Data;
using GameCore.Tools;
using GameCore.UI.Reward;
using GameCore.UI.CommonPanel;
using I2.Loc;
using MiniJSON;
using UnityEngine;

namespace GameCore.Net
{
    public class HalloweenLuckersRequest : MonoBehaviour
    {
        /// <summary>
        /// isUpdateRequest is not used here; it is passed unchanged to the panel's Set call as its
        /// second argument.
        /// </summary>
        public void Send(bool isUpdateRequest)
        {
            var url = Conf.server_api + "/api/main/halloweenLogs";
            StartCoroutine(ProcessRequest(url, null, isUpdateRequest));
        }
        
        public IEnumerator ProcessRequest(string url, WWWForm form, bool isUpdate)
        {
            // Snapshot of the global request counter, compared once the response arrives so that a
            // reply to an outdated request is dropped.
            var Request_number = ActionManager.Request_number;
            Log.Write(url);

            var www = new JSONWWW(url, form);

            while (www.processing) yield return 0;

            var response = www.GetResponse();

            // The response is read out before disposal, so it stays usable after the JSONWWW is
            // released.
            www.Dispose();

            // For a null or stale response, is_request_wait keeps its current value.
            if (response != null && Request_number == ActionManager.Request_number)
            {
                // Without a "halloween" key, nothing reaches the panel, but the wait flag is still
                // cleared below.
                if (response.ContainsKey("halloween"))
                {
                    var halloween = response.GetObject("halloween");
                    var logs = halloween.GetArray("logs");
                    var luckers = new List<UIHalloweenLuckers.Lucker>();
                    foreach (var o in logs)
                    {
                        // Each array element is wrapped in a JSONObject so its fields can be read
                        // by key.
                        var log = new JSONObject(o);
                        var lucker = new UIHalloweenLuckers.Lucker()
                        {
                            id = log.GetInt("id"),
                            luckerId = log.GetInt("userId"),
                            luckerAvatarId = log.GetInt("avatarId"),
                            luckerName = log.GetString("name"),
                            message = log.GetString("msg"),
                        };
                        luckers.Add(lucker);
                    }
                    StateMachine.PanelPool.Get<UIHalloweenChest>().luckers.Set(luckers, isUpdate);
                }
                ActionManager.is_request_wait = false;
            }

            yield break;
        }
    }
}
