/*
 * Loads a user's profile by id and shows a message box with the name as the title and the pumpkin
 * count as the text.
 */
using UnityEngine;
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
            StartCoroutine(JSONWWW.ProcessRequest(url, response =>
            {
                var user = response.GetObject("user");
                UIMessageBox.Show(user.GetString("name"), user.GetInt("pumpkin").ToString());
            }));
        }
    }
}
