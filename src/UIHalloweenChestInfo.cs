/*
 * Shows a bonus info popup for the Halloween chest: Show fills the seven description labels from
 * localized text and then activates the object, while Hide and OnClose deactivate it, OnClose also
 * playing the menu click sound.
 */
using UnityEngine;
using GameCore.Tools;
using GameCore.Common;

public class UIHalloweenChestInfo : MonoBehaviour
{
    public UILabel mult_x;
    public UILabel price;
    public UI2DSprite button_sprite;
    public GameObject buttonX;

    public UILabel bonus_description1;
    public UILabel bonus_description2;
    public UILabel bonus_description3;
    public UILabel bonus_description4;
    public UILabel bonus_description5;
    public UILabel bonus_description6;
    public UILabel bonus_description7;

    public void Show()
    {
        // Each localized string goes through string.Format with the numbers shown here, so any
        // placeholders in the translated text receive them, for example 3 and 10000 in this line.
        bonus_description1.text = string.Format(I2Loc.Get("от 0 до 1 золота"), 3, 10000);
        bonus_description2.text = string.Format(I2Loc.Get("от 0 до 1 серебра"), 200, 10000000);
        bonus_description3.text = string.Format(I2Loc.Get("от 0 до 1 опыта случайной карте"), 100, 1000000);
        bonus_description4.text = string.Format(I2Loc.Get("от 0 до 1 энергии"), 10, 100);
        bonus_description5.text = string.Format(I2Loc.Get("Да 0 дней Героизма"), 3);
        bonus_description6.text = string.Format(I2Loc.Get("Шанс получить +1 уровень карте!"));
        bonus_description7.text = string.Format(I2Loc.Get("Шанс получить новую карту!"));
        GameTools.SetObjActive(this.gameObject, true);
    }
    
    public void Hide()
    {
        GameTools.SetObjActive(this.gameObject, false);
    }

    public void OnClose()
    {
        AudioManager.Play(AudioList.MenuClick);
        Hide();
    }
}
