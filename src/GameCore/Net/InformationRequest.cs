/*
 * Asks the help endpoint for the text stored under a key, then shows it in a message box with the
 * caller's title once the reply arrives.
 */
using UnityEngine;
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
            StartCoroutine(JSONWWW.ProcessRequest(url, response => UIMessageBox.Show(title, response.GetString("text"))));
        }
    }
}
