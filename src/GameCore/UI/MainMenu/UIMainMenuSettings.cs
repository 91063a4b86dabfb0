/*
 * inst fetches, or creates on first use, the one pooled settings panel on every access.
 */
using UnityEngine;
using GameCore.Common;

namespace GameCore.UI.MainMenu
{
    public class UIMainMenuSettings : MonoBehaviour
    {
        public static UIMainMenuSettings inst => StateMachine.PanelPool.Get<UIMainMenuSettings>();

        public UIChangeAvatar change_avatar;
    }
}
