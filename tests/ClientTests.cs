/*
 * Tests the Halloween chest panel, its info popup, the pumpkins bubble, the coroutine runner and a
 * localisation callback mostly in-process, feeding the chest a hand-built answer rather than a
 * server reply. One further test checks request timeout and resend against an address with nothing
 * listening. All tests share StateMachine, its panel pool and ActionManager's statics. The first
 * call into Host also starts Host's server and its ActionManager object.
 */
using System.Collections;
using System.Threading;
using I2;
using I2.Loc;
using MiniJSON;
using UnityEngine;
using Xunit;
using GameCore.Common;
using GameCore.Net;
using GameCore.Tools;
using GameCore.UI;
using GameCore.UI.CommonPanel;
using GameCore.UI.MainMenu;

public class ClientTests
{
    /// <summary>
    /// Builds a mainMenu-style answer by hand, at 10 per chest and ending one hour past the current
    /// server time, then shows the pooled chest panel. The pumpkin count goes into the header's
    /// shared panel data before Set runs.
    /// </summary>
    private static UIHalloweenChest ShowChest(int pumpkins)
    {
        var answer = new JSONObject("{\"pumpkin\": " + pumpkins + ", \"halloween\": {\"priceChest\": 10, \"end\": " + (TimeTools.ServerTime + 3600) + "}}");
        CommonPanelHeader.panel_data.pumpkin = answer.GetInt("pumpkin");
        var chest = StateMachine.PanelPool.Get<UIHalloweenChest>();
        chest.Set(answer);
        chest.Show();
        return chest;
    }

    [Fact]
    public void MultiplierStepsAsPumpkinsAllowAndBackToOne()
    {
        // With 600 pumpkins at 10 per chest, x10 costs 100 and x50 costs 500, and both are
        // affordable; the next press goes back to x1. The info popup's labels are checked too, so
        // they must follow the chest's.
        var chest = ShowChest(600);
        Assert.Equal("x1", chest.mult_x.text);
        chest.OnMultX();
        Assert.Equal("x10", chest.mult_x.text);
        Assert.Equal("Открыть за 100", chest.price.text);
        chest.OnMultX();
        Assert.Equal("x50", chest.chestInfo.mult_x.text);
        chest.OnMultX();
        Assert.Equal("x1", chest.mult_x.text);
        Assert.Equal("Открыть за 10", chest.chestInfo.price.text);
    }

    [Fact]
    public void ChestInfoShowsBonusesThenHides()
    {
        // Opening is checked with activeInHierarchy and closing with activeSelf: after OnClose,
        // the popup's own object must be switched off.
        var chest = ShowChest(100);
        chest.OnChestInfo();
        Assert.True(chest.chestInfo.gameObject.activeInHierarchy);
        Assert.Equal("от 3 до 10000 золота", chest.chestInfo.bonus_description1.text);
        Assert.Equal("До 3 дней Героизма", chest.chestInfo.bonus_description5.text);
        chest.chestInfo.OnClose();
        Assert.False(chest.chestInfo.gameObject.activeSelf);
    }

    [Fact]
    public void CloseReturnsToMainMenuWithPumpkins()
    {
        // The 250 set by ShowChest must reach the main menu's pumpkin label after closing, with
        // the plus button shown.
        var chest = ShowChest(250);
        Assert.Equal(StateMachine.GameState.Halloween, StateMachine.State);
        chest.OnClose();
        var menu = StateMachine.PanelPool.Get<UIMainMenu>();
        Assert.Equal(StateMachine.GameState.MainMenu, StateMachine.State);
        Assert.True(menu.isActiveAndEnabled);
        Assert.False(chest.isActiveAndEnabled);
        Assert.Equal("250", menu.halloween_controller.label_pumpkins.text);
        Assert.True(menu.halloween_controller.halloween_plus.activeSelf);
    }

    [Fact]
    public void PumpkinsBubbleShowsAndHides()
    {
        ShowChest(100).OnPumpkins();
        var bubble = StateMachine.PanelPool.Get<Bubble>();
        Assert.Equal("Ваши тыквы", bubble.label.text);
        Assert.True(bubble.isActiveAndEnabled);
        Host.Frames(5.5f);
        Assert.False(bubble.isActiveAndEnabled);
    }

    /// <summary>
    /// Counts one step per resume. An array carries the count out because iterator methods cannot
    /// take ref parameters.
    /// </summary>
    private static IEnumerator Steps(int[] steps)
    {
        while (true)
        {
            steps[0]++;
            yield return null;
        }
    }

    [Fact]
    public void CoroutineManagerRunsOverFramesOnHiddenObject()
    {
        // Start runs the first step at once (count 1) and each PlayerLoop.Frame resumes it once
        // more, so two frames give 3. The manager's hidden object must use HideAndDontSave.
        var steps = new int[1];
        CoroutineManager.Start(Steps(steps));
        Assert.Equal(1, steps[0]);
        PlayerLoop.Frame(0.05f);
        PlayerLoop.Frame(0.05f);
        Assert.Equal(3, steps[0]);
        var manager = Object.FindObjectsOfType<CoroutineManager>()[0];
        Assert.Equal(HideFlags.HideAndDontSave, manager.gameObject.hideFlags);
    }

    [Fact]
    public void PlayerColorIsLocalized()
    {
        // The callback must rewrite the shared Localize.MainTranslation in place, replacing only
        // the {PLAYER_COLOR} placeholder.
        var notification = new GameObject("Localize").AddComponent<CallbackNotification>();
        Localize.MainTranslation = "Цвет: {PLAYER_COLOR}";
        notification.OnModifyLocalization();
        Assert.Equal("Цвет: Красный", Localize.MainTranslation);
    }

    [Fact]
    public void RequestToGoneServerTimesOutAndIsResent()
    {
        // Points requests at a free loopback port with nothing listening, so the rating request
        // gets no answer; the real address is put back only at the end.
        string server = Conf.server_api;
        Conf.server_api = Host.FreeAddress();
        int sent = 0;
        ActionManager.RequestClass_add(() =>
        {
            sent++;
            ActionManager.request_pool_static.GetRequest<RatingHalloweenRequest>().Send(0, 1, 10, false);
        }, "rating");
        // Host.Frames(11, 11) is a single frame with deltaTime 11 (time 0 is below 11, then 11 is
        // not). It is repeated up to 50 times until the queued action has run once.
        for (int i = 0; i < 50 && sent == 0; i++)
            Host.Frames(11, 11);
        // Waits in real time, up to about 100 × 20 ms, while the request is still in process.
        for (int i = 0; i < 100 && RatingHalloweenRequest.in_process; i++)
        {
            Thread.Sleep(20);
            Host.Frames(0.05f);
        }
        int number = ActionManager.Request_number;
        // With the request waiting, one more 11-second frame must raise Request_number by one and
        // run the queued action again, so sent becomes 2.
        Assert.True(ActionManager.is_request_wait);
        Host.Frames(11, 11);
        Assert.Equal(number + 1, ActionManager.Request_number);
        Assert.Equal(2, sent);
        // With resending switched off, the next such frame still raises Request_number but does
        // not run the action a third time.
        ActionManager.is_need_resend = false;
        Host.Frames(11, 11);
        Assert.Equal(number + 2, ActionManager.Request_number);
        Assert.Equal(2, sent);
        Conf.server_api = server;
    }
}
