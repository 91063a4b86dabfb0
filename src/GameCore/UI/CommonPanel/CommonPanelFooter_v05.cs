/*
 * An empty Unity component with no fields or behaviour.
 */
using UnityEngine;

namespace GameCore.UI.CommonPanel
{
    public class CommonPanelFooter_v05 : MonoBehaviour
    {
    }
}
