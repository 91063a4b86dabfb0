using System.Collections;
using UnityEngine;
using MiniJSON;
using GameCore.Common;
using GameCore.Tools;
using GameCore.UI.Common;

namespace GameCore.Net
{
    public class InformationRequest : MonoBehaviour
    {
        public void Send(string title, string key, bool is_server, bool is_scroll)
        {
            string url = NetHelper.AddGetParam(Conf.server_api + "/api/main/help", "key", key);
            StartCoroutine(ProcessRequest(url, title));
        }

        #region Server
        public IEnumerator ProcessRequest(string url, string title)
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
                UIMessageBox.Show(title, response.GetString("text"));
            }
        }
        #endregion
    }
}
