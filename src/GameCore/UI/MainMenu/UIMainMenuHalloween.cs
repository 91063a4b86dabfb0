/*
 * Shows the Halloween menu buttons and pumpkin count, and runs the rating countdown: Set derives
 * the seconds left from server time, then Update ticks it down once per accumulated second of
 * frame time until zero.
 */
using UnityEngine;

using GameCore.Tools;
using GameCore.UI.CommonPanel;

namespace GameCore.UI.MainMenu
{
	public class UIMainMenuHalloween : MonoBehaviour
	{
		[Header("Halloween")]
		public GameObject halloween_btn;
		public GameObject halloween_plus;
		public UILabel label_pumpkins;

		[Header("Halloween Rating")]
		public GameObject halloweenRating_btn;
		public GameObject halloweenRating_timer;
		public UILabel label_timer;

		private float timer;
		private int secondsLeft;
		public int SecondsLeft => secondsLeft;


		public void Set (UIHalloweenChest.PanelData hallowen)
		{
			GameTools.SetObjActive (halloween_btn, hallowen.isActive);
			GameTools.SetObjActive (halloweenRating_btn, hallowen.isActive);
			// The plus icon appears only when pumpkins strictly exceed the chest cost, so 10
			// pumpkins against a cost of 10 keeps it hidden.
			GameTools.SetObjActive (halloween_plus, CommonPanelHeader.panel_data.pumpkin > hallowen.chestCost);
			label_pumpkins.text = CommonPanelHeader.panel_data.pumpkin.ToString();


			// A past end time gives a negative value, so UpdateTimer hides the timer object and
			// Update never counts.
			secondsLeft = hallowen.end - TimeTools.ServerTime;
			UpdateTimer(secondsLeft);
		}

		void OnDisable()
		{
			label_timer.text = string.Empty;
			// SecondsLeft is kept, so re-enabling resumes the countdown with a fresh partial
			// second.
			timer = 0;
		}

		void Update()
		{
			if(secondsLeft > 0)
			{
				timer += Time.deltaTime;
				if(timer >= 1.0f)
				{
					timer = 0;
					secondsLeft--;
					UpdateTimer (secondsLeft);
				}
			}
		}
		private void UpdateTimer(int seconds)
		{
			label_timer.text = StringTools.SecondsToCooldownTwoShortWord(seconds);
			GameTools.SetObjActive(halloweenRating_timer, seconds > 0);
		}
	}
}
