/*
 * DestroyAll removes the whole GameObject of every active container in the scene.
 */
using UnityEngine;

namespace GameCore.UI
{
    public class FlyingResourceContainer : MonoBehaviour
    {
        public static void DestroyAll()
        {
            foreach (var container in FindObjectsOfType<FlyingResourceContainer>())
                Destroy(container.gameObject);
        }
    }
}
