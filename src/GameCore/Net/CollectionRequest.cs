/*
 * Fetches the collection endpoint as a coroutine on this component through JSONWWW.ProcessRequest.
 */
using UnityEngine;
using GameCore.Common;

namespace GameCore.Net
{
    public class CollectionRequest : MonoBehaviour
    {
        public void Send()
        {
            StartCoroutine(JSONWWW.ProcessRequest(Conf.server_api + "/api/main/collection", response => { }));
        }
    }
}
