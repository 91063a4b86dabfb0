/*
 * Fetches the exploration endpoint as a coroutine on this component through
 * JSONWWW.ProcessRequest.
 */
using UnityEngine;
using GameCore.Common;

namespace GameCore.Net
{
    public class ExplorationRequest : MonoBehaviour
    {
        public void Send(bool isBosses)
        {
            StartCoroutine(JSONWWW.ProcessRequest(Conf.server_api + "/api/main/exploration", response => { }));
        }
    }
}
