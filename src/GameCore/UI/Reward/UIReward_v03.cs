/*
 * Writes the multiplier, then each reward's type and count, so multiplier 2 and one gold entry of
 * 5 give "x2 gold +5".
 */
using UnityEngine;
using MiniJSON;

namespace GameCore.UI.Reward
{
    public class UIReward_v03 : MonoBehaviour
    {
        public UILabel label;

        public void Set(JSONArray reward, int multiplier)
        {
            label.text = "x" + multiplier;
            foreach (var node in reward)
            {
                var item = new JSONObject(node);
                label.text += " " + item.GetString("type") + " +" + item.GetInt("count");
            }
        }
    }
}
