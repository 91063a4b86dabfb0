/*
 * Shows a titled message in the single pooled message box; each later call overwrites the title
 * and text of the same box.
 */
using UnityEngine;
using GameCore.Common;
using GameCore.Tools;

namespace GameCore.UI.Common
{
    public class UIMessageBox : MonoBehaviour
    {
        public UILabel title;
        public UILabel text;

        public static void Show(string title, string text)
        {
            var box = StateMachine.PanelPool.Get<UIMessageBox>();
            box.title.text = title;
            box.text.text = text;
            GameTools.SetObjActive(box.gameObject, true);
        }
    }
}
