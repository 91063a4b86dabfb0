/*
 * Applies a reward reply: stores the pumpkin count in the header data, refreshes the Halloween
 * chest only for the Halloween option, and shows the reward array with its multiplier on the
 * reward panel.
 */
using UnityEngine;
using MiniJSON;
using GameCore.Common;
using GameCore.UI.CommonPanel;
using GameCore.UI.Reward;

namespace GameCore.Net
{
    public class ShopMainRequest : MonoBehaviour
    {
        public enum RequestOptions
        {
            None,
            Halloween
        }

        public static void SetReward(JSONObject response, RequestOptions options, int multiplier)
        {
            CommonPanelHeader.panel_data.pumpkin = response.GetInt("pumpkin");
            if (options == RequestOptions.Halloween)
                StateMachine.PanelPool.Get<UIHalloweenChest>().Set(response);
            StateMachine.PanelPool.Get<UIReward_v03>().Set(response.GetArray("reward"), multiplier);
        }
    }
}
