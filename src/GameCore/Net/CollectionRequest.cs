using System.Collections;
using UnityEngine;
using GameCore.Common;

namespace GameCore.Net
{
    public class CollectionRequest : MonoBehaviour
    {
        public void Send()
        {
            StartCoroutine(ProcessRequest(Conf.server_api + "/api/main/collection"));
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
            www.Dispose();

            if (Request_number == ActionManager.Request_number)
            {
                ActionManager.is_request_wait = false;
            }
        }
        #endregion
    }
}
