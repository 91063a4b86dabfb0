using System.Collections;
using UnityEngine;
using MiniJSON;
using GameCore.Common;
using GameCore.Tools;
using GameCore.UI.Common;

namespace GameCore.Net
{
    public class ProfileRequest : MonoBehaviour
    {
        public void Send(int userId)
        {
            string url = NetHelper.AddGetParam(Conf.server_api + "/api/main/profile", "userId", userId.ToString());
            StartCoroutine(ProcessRequest(url));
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
                JSONObject user = response.GetObject("user");
                UIMessageBox.Show(user.GetString("name"), user.GetInt("pumpkin").ToString());
            }
        }
        #endregion
    }
}
