/*
 * Fetches main menu data or claims a pumpkin; both replies go through SetMainMenu, which stores
 * the pumpkin count in the header data and passes the whole reply to the Halloween chest panel.
 */
using UnityEngine;
using MiniJSON;
using GameCore.Common;
using GameCore.UI.CommonPanel;

namespace GameCore.Net
{
    public class MainMenuRequest : MonoBehaviour
    {
        public void Send()
        {
            StartCoroutine(JSONWWW.ProcessRequest(Conf.server_api + "/api/main/mainMenu", SetMainMenu));
        }

        public void SendGetPumpkin()
        {
            StartCoroutine(JSONWWW.ProcessRequest(Conf.server_api + "/api/main/getPumpkin", SetMainMenu));
        }

        private void SetMainMenu(JSONObject response)
        {
            CommonPanelHeader.panel_data.pumpkin = response.GetInt("pumpkin");
            StateMachine.PanelPool.Get<UIHalloweenChest>().Set(response);
        }
    }
}
