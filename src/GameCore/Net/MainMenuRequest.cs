using System.Collections;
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
            StartCoroutine(ProcessRequest(Conf.server_api + "/api/main/mainMenu"));
        }

        public void SendGetPumpkin()
        {
            StartCoroutine(ProcessRequest(Conf.server_api + "/api/main/getPumpkin"));
        }

        #region Server
        public IEnumerator ProcessRequest(string url)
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

            ActionManager.is_request_wait = false;
            if (response != null)
            {
                CommonPanelHeader.panel_data.pumpkin = response.GetInt("pumpkin");
                StateMachine.PanelPool.Get<UIHalloweenChest>().Set(response);
            }
        }
        #endregion
    }
}
