/*
 * Fetches a page of the Halloween rating from the server and shows it in the rating panel. Send
 * builds a GET URL from the from, way and limit values, marks the request for resending, and
 * starts ProcessRequest as a coroutine. ProcessRequest polls the JSON request each frame and
 * discards the reply if the shared request counter changed meanwhile. Otherwise it fills the panel
 * data and may switch the game state.
 */
using UnityEngine;

using MiniJSON;
using System.Collections;
using System.Collections.Generic;

using GameCore.Tools;
using GameCore.Common;
using GameCore.Data;
using GameCore.UI.Rating;

namespace GameCore.Net
{
    public class RatingHalloweenRequest : MonoBehaviour
    {
        #region Object fields

        /// <summary>
        /// Static, so it is shared by every instance; it is set when a request starts and cleared
        /// on both exit paths of ProcessRequest.
        /// </summary>
        public static bool in_process = false;

        #endregion

        #region Methods

        public void Send(int from, int way, int limit, bool isUpdate = true)
        {
            string url = Conf.server_api + "/api/main/halloweenRating";
            url = NetHelper.AddGetParam(url, "from", from.ToString());
            url = NetHelper.AddGetParam(url, "way", way.ToString());
            url = NetHelper.AddGetParam(url, "limit", limit.ToString());

            // Cleared only when a non-null response arrives, so a null response leaves it set.
            ActionManager.is_need_resend = true;
            StartCoroutine(ProcessRequest(url, isUpdate));
        }

        public IEnumerator ProcessRequest(string url, bool isUpdate)
        {
            // Snapshot of the shared counter; if it differs once the reply arrives, another
            // request has superseded this one and the reply is dropped.
            int Request_number = ActionManager.Request_number;

            in_process = true;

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
                in_process = false;
                yield break;
            }

            if (response != null)
            {
                ActionManager.is_need_resend = false;
                ActionManager.is_request_wait = false;

                UIRatingHalloween.PanelData pData = new UIRatingHalloween.PanelData();
                pData.ratingList = new List<UIRatingHalloween.RatingHalloween>();
                JSONArray ratingArray = response.GetArray("rating");
                foreach (object ratingNodeObj in ratingArray)
                {
                    JSONObject ratingNode = new JSONObject(ratingNodeObj);
                    UIRatingHalloween.RatingHalloween ratingItem = new UIRatingHalloween.RatingHalloween();
                    ratingItem.id = ratingNode.GetInt("id");
                    ratingItem.userId = ratingNode.GetInt("userId");
                    ratingItem.userName = ratingNode.GetString("name");
                    ratingItem.avatarId = ratingNode.GetInt("avatarId");
                    ratingItem.pumpkins = ratingNode.GetInt("pumpkin");
                    pData.ratingList.Add(ratingItem);
                }

                StateMachine.PanelPool.Get<UIRatingHalloween>().Set(pData);

                // With isUpdate true only the panel contents refresh; false also opens the rating
                // screen.
                if (!isUpdate)
                {
                    StateMachine.State = StateMachine.GameState.RatingHalloween;
                }
            }

            in_process = false;
        }

        #endregion
    }
}
