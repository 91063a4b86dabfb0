/*
 * Shows one shared text bubble near a target for a set time. Set reuses the single pooled Bubble,
 * places it at the target's local position plus the offset, and activates it. Update counts the
 * time down and hides the bubble at zero.
 */
using UnityEngine;
using GameCore.Common;
using GameCore.Tools;

namespace GameCore.UI
{
    public class Bubble : MonoBehaviour
    {
        public enum BubbleDir
        {
            Up_HorizontalAuto,
            DownLeft
        }

        public UILabel label;
        private float seconds_left = 0;

        public static void Set(Component target, string text, float seconds, BubbleDir dir, Vector3 offset)
        {
            Set(target.gameObject, text, seconds, dir, offset);
        }

        public static void Set(GameObject target, string text, float seconds, BubbleDir dir, Vector3 offset)
        {
            var bubble = StateMachine.PanelPool.Get<Bubble>();
            bubble.label.text = text;
            bubble.transform.localPosition = target.transform.localPosition + offset;
            bubble.seconds_left = seconds;
            GameTools.SetObjActive(bubble.gameObject, true);
        }

        private void Update()
        {
            // Runs only while the bubble is active, so the countdown stops once the bubble is
            // hidden.
            seconds_left -= Time.deltaTime;
            if (seconds_left <= 0)
                GameTools.SetObjActive(gameObject, false);
        }
    }
}
