/*
 * Main menu root panel that forwards Halloween data to its controller and shows the plus icon only
 * when pumpkins exceed the cost, so 5 against 5 hides it.
 */
using UnityEngine;
using GameCore.Tools;

namespace GameCore.UI.MainMenu
{
    public class UIMainMenu : MonoBehaviour, UIRootNode
    {
        public UIMainMenuHalloween halloween_controller;

        public void SetHalloween(UIHalloweenChest.PanelData data)
        {
            halloween_controller.Set(data);
        }

        public void SetHalloweenPumpkinIco(int pumpkins, int cost)
        {
            GameTools.SetObjActive(halloween_controller.halloween_plus, pumpkins > cost);
            halloween_controller.label_pumpkins.text = pumpkins.ToString();
        }
    }
}
