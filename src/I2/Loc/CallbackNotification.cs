/*
 * Fills the {PLAYER_COLOR} placeholder in Localize.MainTranslation with the translation of the
 * Color/Red term.
 */
using UnityEngine;

namespace I2.Loc
{
	public class CallbackNotification : MonoBehaviour
	{
		public void OnModifyLocalization ()
		{
			// Without this check, null text would make Replace throw.
			if (string.IsNullOrEmpty (Localize.MainTranslation))
				return;

			string playerColor = LocalizationManager.GetTermTranslation ("Color/Red");
			Localize.MainTranslation = Localize.MainTranslation.Replace ("{PLAYER_COLOR}", playerColor);
		}
	}

}
