/*
 * Static pumpkin count shared by all code; request replies overwrite it.
 */
using UnityEngine;

namespace GameCore.UI.CommonPanel
{
    public class CommonPanelHeader : MonoBehaviour
    {
        public class PanelData
        {
            public int pumpkin = 0;
        }

        public static PanelData panel_data = new PanelData();
    }
}
