/*
 * Sends the two Halloween chest actions to one endpoint: buying chests with a count parameter and
 * choosing a card with a cardId parameter. Each action runs its own coroutine, which snapshots
 * ActionManager.Request_number and sends a JSONWWW request with a unique id. If the counter has
 * changed by the time the response arrives, the coroutine abandons the result. The buy path waits
 * for the reward and header panels, then passes the response and multiplier to
 * ShopMainRequest.SetReward, or shows a localized message for error 461. The choose-card path only
 * updates the ActionManager flags.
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
    public class HalloweenRequest : MonoBehaviour
    {
        /// <summary>
        /// Static, so it is shared by every instance; it is true only while the buy coroutine runs
        /// and is reset on each of its exits.
        /// </summary>
        public static bool in_process = false;
        
        public void SendBuyChest(int count, int multiplier)
        {
            var url = Conf.server_api + "/api/main/halloweenChest";
            // Only count goes into the URL; multiplier never reaches the server and is only passed
            // on to SetReward.
            url = NetHelper.AddGetParam(url, "count", count.ToString());
            
            StartCoroutine(ProcessRequest(url, multiplier));
        }
        
        public void SendChooseCard(int id)
        {
            var url = Conf.server_api + "/api/main/halloweenChest";
            url = NetHelper.AddGetParam(url, "cardId", id.ToString());
            
            StartCoroutine(ProcessRequest_Notify(url));
        }
        
        private IEnumerator ProcessRequest(
            string url,
            int multiplier)
        {
            Log.Write(url);
            in_process = true;
            var Request_number = ActionManager.Request_number;

            var www = new JSONWWW(url, null, JSONWWW.Options.WithUniqueIdSend);

            while (www.processing) yield return 0;

            var response = www.GetResponse();

            www.Dispose();

            // A stale reply returns before any panel preloading and still resets in_process, so
            // later buy calls are not seen as busy.
            if (Request_number != ActionManager.Request_number)
            {
                in_process = false;
                yield break;
            }

            // Panels are loaded even when the response is null, because this happens before the
            // null check.
            SceneLoader.PreLoad(
                typeof(UIReward_v03),
                typeof(CommonPanelHeader)
            );

            while (!SceneLoader.IsReady(
                typeof(UIReward_v03),
                typeof(CommonPanelHeader)
            )) yield return 0;

            if (response != null)
            {
                // These flags are cleared for every non-null response, error responses included.
                ActionManager.is_request_wait = false;
                ActionManager.is_need_resend = false;
                
                if (!response.ContainsKey("error"))
                {
                    ShopMainRequest.SetReward(response, ShopMainRequest.RequestOptions.Halloween, multiplier);
                }
                else
                {
                    var error = response.GetInt("error");
                    // Only code 461 shows a message; any other error code is dropped silently.
                    if (error == 461)
                        ActionManager.ShowError(I2Loc.Get("Недостаточно тыкв"));
                }
            }

            in_process = false;
        }
        
        private IEnumerator ProcessRequest_Notify(
            string url)
        {
            var Request_number = ActionManager.Request_number;

            // Preloading starts before the request is sent, so panel loading overlaps the network
            // wait.
            SceneLoader.PreLoad(
                typeof(CommonPanelHeader),
                typeof(CommonPanelFooter_v05)
            );
            
            Log.WriteToScreen(url);

            var www = new JSONWWW(url, null, JSONWWW.Options.WithUniqueIdSend);

            while (www.processing) yield return 0;

            var response = www.GetResponse();

            www.Dispose();

            // A stale reply returns here without clearing is_request_wait.
            if (Request_number != ActionManager.Request_number) yield break;

            while (!SceneLoader.IsReady(
                typeof(CommonPanelHeader),
                typeof(CommonPanelFooter_v05)
            )) yield return 0;

            if (response != null)
            {
                ActionManager.is_need_resend = false;
            }

            // Unlike is_need_resend, this flag is cleared even when the response is null.
            ActionManager.is_request_wait = false;
        }
    }
}
