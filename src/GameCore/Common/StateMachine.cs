/*
 * Tracks which root panel is shown: setting State hides the old state's panel and shows the new
 * one, both taken from PanelPool.
 */
using System;
using UnityEngine;
using GameCore.Tools;
using GameCore.UI.MainMenu;
using GameCore.UI.Rating;

namespace GameCore.Common
{
    public static class StateMachine
    {
        public enum GameState
        {
            MainMenu,
            Halloween,
            RatingHalloween
        }

        /// <summary>
        /// Indexed by the GameState value, so this order must match the enum: MainMenu is 0,
        /// Halloween 1, RatingHalloween 2.
        /// </summary>
        private static readonly Type[] panels = { typeof(UIMainMenu), typeof(UIHalloweenChest), typeof(UIRatingHalloween) };
        private static GameState state = GameState.MainMenu;
        public static PanelPool PanelPool = new PanelPool();

        public static GameState State
        {
            get { return state; }
            set
            {
                GameTools.SetObjActive(PanelPool.Get(panels[(int)state]).gameObject, false);
                state = value;
                GameTools.SetObjActive(PanelPool.Get(panels[(int)state]).gameObject, true);
            }
        }
    }
}
