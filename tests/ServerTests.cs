using System;
using System.Linq;
using UnityEngine;
using Xunit;
using GameCore.Access;
using GameCore.Common;
using GameCore.Net;
using GameCore.UI;
using GameCore.UI.Common;
using GameCore.UI.CommonPanel;
using GameCore.UI.MainMenu;
using GameCore.UI.Rating;
using GameCore.UI.Reward;

public class ServerTests
{
    /// <summary>
    /// Each property fetches its panel from the pool on every use instead of keeping a reference.
    /// </summary>
    private static UIHalloweenChest Chest => StateMachine.PanelPool.Get<UIHalloweenChest>();
    private static UIMessageBox Box => StateMachine.PanelPool.Get<UIMessageBox>();
    private static UILabel Reward => StateMachine.PanelPool.Get<UIReward_v03>().label;

    private static void Queue(Action request)
    {
        // Queues the request under the tag "test", then waits with Host.Requests.
        ActionManager.RequestClass_add(request, "test");
        Host.Requests();
    }

    private static T Request<T>() where T : Component
    {
        return ActionManager.request_pool_static.GetRequest<T>();
    }

    private static UIMainMenu Login(string name, int id)
    {
        Queue(() => Request<TempLogin>().SendLogin(name, id));
        return StateMachine.PanelPool.Get<UIMainMenu>();
    }

    private static UIHalloweenChest Show()
    {
        // Clears the reward label first, so a later check sees only what this opening wrote.
        // Opening sends requests, so Show waits for them before returning the panel.
        Reward.text = "";
        Chest.Show();
        Host.Requests();
        return Chest;
    }

    private static UILucker Row(string name)
    {
        // Finds a lucker row by its name label, or null when no row shows that name.
        return UnityEngine.Object.FindObjectsOfType<UILucker>().FirstOrDefault(row => row.luckerName.text == name);
    }

    [Fact]
    public void LoginSetsTempUserAndFillsMainMenu()
    {
        // The state and pumpkin label are set to other values first, so the assertions prove the
        // login changed them; 100 is the server's starting pumpkin count.
        StateMachine.State = StateMachine.GameState.Halloween;
        StateMachine.PanelPool.Get<UIMainMenu>().halloween_controller.label_pumpkins.text = "";
        var menu = Login("Ann", 701);
        Assert.Equal(701, Player.TempUser.id);
        Assert.Equal("Ann", Player.TempUser.name);
        Assert.Equal(1, SaveManager.GetSaveInt(SaveManager.Keys.Tutorials_Skipped, 0));
        Assert.Equal(StateMachine.GameState.MainMenu, StateMachine.State);
        Assert.True(menu.isActiveAndEnabled);
        Assert.Equal("100", menu.halloween_controller.label_pumpkins.text);
    }

    [Fact]
    public void MainMenuBlockShowsButtonsAndCountsDown()
    {
        var block = Login("Bob", 702).halloween_controller;
        Assert.True(block.halloween_btn.activeSelf);
        Assert.True(block.halloweenRating_btn.activeSelf);
        Assert.True(block.halloween_plus.activeSelf);
        Assert.True(block.halloweenRating_timer.activeSelf);
        // Across 1.1 simulated seconds, SecondsLeft drops by 1 or 2, depending on where the
        // whole-second boundaries fall.
        int left = block.SecondsLeft;
        Host.Frames(1.1f);
        Assert.InRange(left - block.SecondsLeft, 1, 2);
    }

    [Fact]
    public void ShowClaimsPendingFreeChest()
    {
        Login("Cid", 703);
        // Opening claims a new user's free chest. The server clears the flag without charging, so
        // pumpkins stay at 100 and the reward is 5 gold for one chest.
        var chest = Show();
        Assert.Equal(StateMachine.GameState.Halloween, StateMachine.State);
        Assert.Equal("100", chest.pumpkin.text);
        Assert.Equal("Открыть за 10", chest.price.text);
        Assert.True(chest.timer_object.activeSelf);
        Assert.NotEmpty(chest.label_timer.text);
        Assert.Equal("x1 gold +5", Reward.text);
    }

    [Fact]
    public void BuyTakesPumpkinsAndShowsReward()
    {
        Login("Dee", 704);
        var chest = Show();
        // Cleared again so only the bought chest's reward shows. The panel shows 90 (100 − 10)
        // before any answer arrives, and the header takes 90 from the server after Requests.
        Reward.text = "";
        chest.OnBuy();
        Assert.Equal("90", chest.pumpkin.text);
        Host.Requests();
        Assert.Equal(90, CommonPanelHeader.panel_data.pumpkin);
        Assert.Equal("x1 gold +5", Reward.text);
    }

    [Fact]
    public void BuyWithTooFewPumpkinsIsRefused()
    {
        Login("Eve", 705);
        var chest = Show();
        // With 100 pumpkins at 10 each, the server refuses 11 chests (110) with error 461. Ten
        // chests spend exactly 100 and leave 0.
        Queue(() => Request<HalloweenRequest>().SendBuyChest(11, 1));
        Assert.Equal("Недостаточно тыкв", Box.text.text);
        Queue(() => Request<HalloweenRequest>().SendBuyChest(10, 1));
        Assert.Equal("0", chest.pumpkin.text);
        Assert.Equal("GrayScale", chest.button_sprite.material.name);
        // With no pumpkins, OnBuy shows the bubble 10 units above the button instead of buying,
        // and the count stays 0.
        chest.button_sprite.transform.localPosition = new Vector3(1, 0, 0);
        chest.OnBuy();
        Assert.Equal("У вас не хватает тыкв!", StateMachine.PanelPool.Get<Bubble>().label.text);
        Assert.Equal(new Vector3(1, 10, 0), StateMachine.PanelPool.Get<Bubble>().transform.localPosition);
        Assert.Equal(0, CommonPanelHeader.panel_data.pumpkin);
    }

    [Fact]
    public void InfoShowsHelpText()
    {
        // No login is done here: the help text comes back for the key halloween, under the title
        // Halloween.
        Chest.OnInfo();
        Host.Requests();
        Assert.Equal("Halloween", Box.title.text);
        Assert.Equal("Открывайте сундуки за тыквы и попадите в рейтинг Хэллоуина!", Box.text.text);
    }

    [Fact]
    public void AdminGetPumpkinsAddsHundred()
    {
        var menu = Login("Fay", 710);
        // The server adds 100 per call, taking the new user from 100 to 200.
        Chest.OnAdminGetPumpkins();
        Host.Requests();
        Assert.Equal("200", menu.halloween_controller.label_pumpkins.text);
    }

    [Fact]
    public void ChooseCardIsAnswered()
    {
        // Drains leftover work first; the card answer must then clear is_need_resend.
        Host.Requests();
        ActionManager.is_need_resend = true;
        Queue(() => Request<HalloweenRequest>().SendChooseCard(7));
        Assert.False(ActionManager.is_need_resend);
    }

    [Fact]
    public void LuckersShowRowsAndRefreshWithNewChests()
    {
        Login("Gus", 712);
        Show();
        // The free chest opened by Show adds a server log entry of 5 gold. After 5.5 simulated
        // seconds and a wait, the row shows it without the image markup, and reopening keeps the
        // row.
        Host.Frames(5.5f);
        Host.Requests();
        Assert.Equal("Открыл сундук: 5", Row("Gus").luckerBBMessage.GetComponent<UILabel>().text);
        Show();
        Assert.NotNull(Row("Gus"));
    }

    [Fact]
    public void LuckerProfileShowsPlayer()
    {
        Login("Hal", 713);
        Show();
        Show();
        Row("Hal").OnProfile();
        Host.Requests();
        // The profile box shows the name as its title and the pumpkins as its text; the count is
        // 100 because the free chest cost nothing.
        Assert.Equal("Hal", Box.title.text);
        Assert.Equal("100", Box.text.text);
    }

    [Fact]
    public void RatingPlacesByPumpkins()
    {
        Login("Ivy", 714);
        // Three calls add 100 each, taking Ivy from 100 to 400, and the rating's first line must
        // then show Ivy in first place.
        for (int i = 0; i < 3; i++)
            Chest.OnAdminGetPumpkins();
        Queue(() => Request<RatingHalloweenRequest>().Send(0, 1, 10, false));
        Assert.Equal(StateMachine.GameState.RatingHalloween, StateMachine.State);
        Assert.Equal("1. Ivy 400", StateMachine.PanelPool.Get<UIRatingHalloween>().label.text.Split('\n')[0]);
    }

    [Fact]
    public void AvatarsListShown()
    {
        Queue(() => Request<AvatarsRequest>().Send());
        // The server offers avatars 1 to 5 at 100 × id each, and the settings label must list them
        // as id: price.
        Assert.Equal("1: 100, 2: 200, 3: 300, 4: 400, 5: 500", UIMainMenuSettings.inst.change_avatar.label.text);
    }
}
