/*
 * Hands out request components of the given type from this GameObject.
 */
using UnityEngine;

namespace GameCore.Common
{
    public class RequestPool : MonoBehaviour
    {
        public T GetRequest<T>() where T : Component
        {
            return GetComponent<T>();
        }
    }
}
