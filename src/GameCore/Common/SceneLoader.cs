/*
 * PreLoad creates the listed panels in the shared PanelPool; IsReady is true when all of them
 * exist, which includes an empty list.
 */
using System;
using System.Linq;

namespace GameCore.Common
{
    public static class SceneLoader
    {
        public static void PreLoad(params Type[] panels)
        {
            foreach (var panel in panels)
                StateMachine.PanelPool.Get(panel);
        }

        public static bool IsReady(params Type[] panels)
        {
            return panels.All(StateMachine.PanelPool.Contains);
        }
    }
}
