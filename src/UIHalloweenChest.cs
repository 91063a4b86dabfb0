/*
 * Runs a seasonal chest-buying panel. Set reads the "halloween" object from server JSON into the
 * static panel_data, passes it to the main menu, and resyncs the local pumpkin count while this
 * panel is open. Show copies the header's pumpkin total, builds the multiplier and price labels,
 * and starts a countdown. It also switches the game state and, if a pending reward is flagged,
 * queues a chest request. A purchase subtracts the cost from the shown count at once and queues a
 * server request, and the shown count stays that way until Set sees a different header value.
 * Labels and button tints are copied onto chestInfo so both views match.
 */
using GameCore.Common;
using GameCore.Net;
using GameCore.Tools;
using GameCore.UI;
using GameCore.UI.CommonPanel;
using GameCore.UI.Common;
using MiniJSON;
using UnityEngine;
using GameCore.Data;

public class UIHalloweenChest : MonoBehaviour, UIRootNode
{
    /// <summary>
    /// Held in the static panel_data, so every instance and the main menu read the same values. The
    /// end field is compared with TimeTools.ServerTime in Show.
    /// </summary>
    public class PanelData
    {
        public bool isActive = false;
        public int chestCost = 0;
        public int end = 0;
        public bool haveReward = false;
    }
    public static PanelData panel_data = new PanelData();

    public UILabel pumpkin;
    public UILabel mult_x;
    public UILabel price;
    public UI2DSprite button_sprite;
    public GameObject buttonX;
    public GameObject timer_object;
    public UILabel label_timer;
    public UIHalloweenChestInfo chestInfo;
    private int secondsLeft = 0;
    private float timer = 0;

    private int temp_pumpkin_amount = 0;
    private int current_multiplier_index = 0;
    /// <summary>
    /// Index 0 (x1) is the fallback whenever the next step is unaffordable or the multiplier has
    /// not been unlocked.
    /// </summary>
    private int[] multipliers = new int[] { 1, 10, 50, 100, 500 };

    /// <summary>
    /// The setter also writes the pumpkin label, so the number on screen is always this local
    /// value, not the header's.
    /// </summary>
    private int Temp_pumpkin_amount
    {
        get
        {
            return temp_pumpkin_amount;
        }
        set
        {
            temp_pumpkin_amount = value;
            pumpkin.text = temp_pumpkin_amount.ToString();
        }
    }

    public int Multiplier
    {
        get
        {
            return multipliers[current_multiplier_index];
        }
    }

    /// <summary>
    /// Example: chestCost 20 at multiplier index 2 gives 20 * 50 = 1000 pumpkins.
    /// </summary>
    private int FinalCost
    {
        get
        {
            return panel_data.chestCost * Multiplier;
        }
    }

    public UIHalloweenLuckers luckers;

    private void OnEnable()
    {
        // Clears any flying resource effects still on screen when the panel becomes enabled.
        FlyingResourceContainer.DestroyAll();
    }

    public void Set(JSONObject data)
    {
        if (data == null)
        {
            return;
        }
        JSONObject halloweenData = data.GetObject("halloween");
        if (halloweenData != null)
        {
            panel_data.isActive = true;
            panel_data.chestCost = halloweenData.GetInt("priceChest");
            panel_data.end = halloweenData.GetInt("end");
            // Only the presence of the key matters here, and Show consumes this flag once.
            panel_data.haveReward = halloweenData.ContainsKey("reward");
        }
        else
        {
            panel_data.isActive = false;
        }

        StateMachine.PanelPool.Get<GameCore.UI.MainMenu.UIMainMenu>().SetHalloween(panel_data);

        // Resyncs only while this panel is open and the header value differs, so a count just
        // lowered by a purchase stays until the server reports a new total.
        if (StateMachine.PanelPool.Get<UIHalloweenChest>().isActiveAndEnabled)
        {
            if (CommonPanelHeader.panel_data.pumpkin != Temp_pumpkin_amount)
            {
                Temp_pumpkin_amount = CommonPanelHeader.panel_data.pumpkin;
                UpdateButton();
            }
        }
    }

    //====================
    //buying
    //====================

    private void UpdateButton()
    {
        // Both buy buttons turn grey when the local count cannot cover the cost at the current
        // multiplier.
        if(Temp_pumpkin_amount < FinalCost)
        {
            MaterialsCollection.SetGrayScale(button_sprite);
            MaterialsCollection.SetGrayScale(chestInfo.button_sprite);
        }
        else
        {
            MaterialsCollection.ResetMaterial(button_sprite);
            MaterialsCollection.ResetMaterial(chestInfo.button_sprite);
        }
    }

    public void UpdatePumpkins()
    {
        // Subtracts from the header total rather than the local value, so the result is correct
        // only while the header still holds the count from before the purchase.
        Temp_pumpkin_amount = CommonPanelHeader.panel_data.pumpkin - FinalCost;
        UpdateButton();
    }

    void SetButtons()
    {
        //is multiplier active
        bool isMult = SaveManager.GetSaveInt(SaveManager.Keys.Halloween_Multiplier, 0) != 0;
        // Unlocks the multiplier permanently in saved data once pumpkins exceed ten chests' worth.
        // For example, cost 20 needs more than 200. The chestCost > 0 check stops an unlock when
        // the price is zero.
        if (!isMult && panel_data.chestCost > 0 && CommonPanelHeader.panel_data.pumpkin > panel_data.chestCost * multipliers[1])
        {
            SaveManager.SetSaveInt(SaveManager.Keys.Halloween_Multiplier, 1);
            isMult = true;
        }

        // Without the unlock the index goes back to x1, so FinalCost equals the base price.
        if (!isMult)
        {
            current_multiplier_index = 0;
        }

        GameTools.SetObjActive(buttonX, isMult);
        GameTools.SetObjActive(chestInfo.buttonX, isMult);

        string xstr = "x" + Multiplier.ToString();
        mult_x.text = xstr;
        chestInfo.mult_x.text = xstr;

        // The localized text is used as a format pattern, with the pumpkin icon markup followed by
        // FinalCost as its first argument.
        string priceStr = string.Format(
            "[center]" + I2Loc.Get("Открыть за 0") + "[/center]",
            string.Format("[img=28]#HALLOWEEN#[/img][img=4]#SPACE#[/img]{0}", FinalCost));
        price.GetComponent<RUILabel>().GenerateLabelObjects(priceStr);
        chestInfo.price.GetComponent<RUILabel>().GenerateLabelObjects(priceStr);

        UpdateButton();
    }

    public void Show()
    {
        if (!panel_data.isActive)
            return;
        chestInfo.Hide();
        Temp_pumpkin_amount = CommonPanelHeader.panel_data.pumpkin;
        SetButtons();

        //chest content timer
        int td = panel_data.end - TimeTools.ServerTime;
        int tc = StateMachine.PanelPool.Get<GameCore.UI.MainMenu.UIMainMenu>().halloween_controller.SecondsLeft;
        secondsLeft = tc < td ? tc : td;
        UpdateTimer(secondsLeft);

        StateMachine.State = StateMachine.GameState.Halloween;

        luckers.Init();

        // The flag is cleared before the request is queued, so reopening the panel does not ask
        // for the reward again. The request uses 1 and 1 as arguments.
        if (panel_data.haveReward)
        {
            panel_data.haveReward = false;
            ActionManager.RequestClass_add(delegate {
                ActionManager.request_pool_static.GetRequest<HalloweenRequest>().SendBuyChest(1, 1);
            }, "get_halloween_chest");
        }
    }

    public void OnClose()
    {
        AudioManager.Play(AudioList.ActionExit);
        StateMachine.State = StateMachine.GameState.MainMenu;
        //update button on main menu
        StateMachine.PanelPool.Get<GameCore.UI.MainMenu.UIMainMenu>().
            SetHalloweenPumpkinIco(Temp_pumpkin_amount, panel_data.chestCost);
    }

    public void OnBuy()
    {
        //check requirements
        if (Temp_pumpkin_amount < FinalCost)
        {
            // The hint bubble points at whichever buy button is currently visible.
            GameObject target = chestInfo.gameObject.activeSelf ? chestInfo.button_sprite.gameObject : button_sprite.gameObject;
            Bubble.Set(target,
                    I2Loc.Get("У вас не хватает тыкв!"), 3f, Bubble.BubbleDir.Up_HorizontalAuto, Vector2.up * 10);
        }
        else
        {
            UpdatePumpkins();
            AudioManager.Play(AudioList.ShopBuy);
            ActionManager.RequestClass_add(delegate{
                ActionManager.request_pool_static.GetRequest<HalloweenRequest>().SendBuyChest(1, Multiplier);
            }, "buy_halloween_chest");
        }
    }

    public void OnMultX()
    {
        int oldMultIndex = current_multiplier_index;
        // Cycles x1, x10, x50, x100, x500, then back to x1. A step is taken only if the local
        // count is strictly above its cost, otherwise it drops to x1. For example, cost 20 with
        // 600 pumpkins at x10: the next step, x50, costs 1000, so the index resets to x1.
        int nextX = current_multiplier_index + 1;
        if (nextX > multipliers.Length-1)
        {
            nextX = 0; //x0-return
        }
        int nextCost = multipliers[nextX] * panel_data.chestCost;
        current_multiplier_index = Temp_pumpkin_amount > nextCost ? nextX : 0;
        if (oldMultIndex != current_multiplier_index)
        {
            SetButtons();
        }
    }

    public void OnChestInfo()
    {
        AudioManager.Play(AudioList.MenuClick);
        chestInfo.Show();
    }

    //====================
    //other
    //====================
    public void OnInfo()
    {
        AudioManager.Play(AudioList.MenuClick);
        ActionManager.RequestClass_add(delegate {
            ActionManager.request_pool_static.GetRequest<InformationRequest>().Send(I2Loc.Get("Halloween"), HelpData.HalloweenServer, true, false);
        }, "information_halloween");
    }

    public void OnPumpkins()
    {
        Bubble.Set(pumpkin, I2Loc.Get("Ваши тыквы"), 5f, Bubble.BubbleDir.DownLeft, Vector3.up * 7);
    }

    public void OnAdminGetPumpkins()
    {
        ActionManager.RequestClass_add(delegate {
            ActionManager.request_pool_static.GetRequest<MainMenuRequest>().SendGetPumpkin();
        }, "ADMIN_GIVE_PUMPKINS");
    }

    //===========
    //timer update
    //===========
    void Update()
    {
        // Counts down in whole seconds built up from deltaTime and stops at zero. UpdateTimer then
        // hides timer_object.
        if (secondsLeft <= 0)
            return;
        timer += Time.deltaTime;
        if (timer >= 1)
        {
            timer = 0;
            secondsLeft--;
            UpdateTimer(secondsLeft);
        }
    }

    void UpdateTimer(int seconds)
    {
        label_timer.text = StringTools.SecondsToCooldownTwoShortWord(seconds);
        GameTools.SetObjActive(timer_object, seconds > 0);
    }
}
