/*
 * Fills one feed row: Set shows the name, avatar and formatted message and resizes the row to fit
 * the text, Reset clears it, and OnProfile queues a profile request for the shown player. The
 * Lucker setter activates the object exactly when data is assigned, so IsActive tells whether the
 * row is in use.
 */
using UnityEngine;
using GameCore.Tools;
using GameCore.Data;
using GameCore.Net;
using GameCore.Common;

public class UILucker : MonoBehaviour
{
    public UILabel luckerName;
    public UI2DSprite luckerAvatar;
    public RUILabel luckerBBMessage;
    public UIWidget textWidget;
    public UIWidget mainWgt;

    private UIHalloweenLuckers.Lucker lucker = null;
    private int baseMainWidgetHeight;
    private int baseTextHeight;

    public UIHalloweenLuckers.Lucker Lucker
    {
        get { return lucker; }
        private set
        {
            lucker = value;
            GameTools.SetObjActive(gameObject, lucker != null);
        }
    }

    private void Awake()
    {
        // Base heights are read before any Set, so each resize starts from the prefab sizes.
        baseMainWidgetHeight = GetComponent<UIWidget>().height;
        baseTextHeight = textWidget.height;
    }

    public void Set(UIHalloweenLuckers.Lucker luckerData)
    {
        if(luckerData == null)
        {
            return;
        }
        Lucker = luckerData;
        luckerName.text = Lucker.luckerName;
        luckerAvatar.sprite2D = ArtCollection.GetPlayerAvatar(Lucker.luckerAvatarId);
        luckerBBMessage.GenerateLabelObjects(Lucker.message);
        UILabel messageLabel = luckerBBMessage.GetComponent<UILabel>();
        textWidget.height = messageLabel.height;
        // The row grows by the text's change: base row 100, base text 30 and a 50 high message
        // give 120.
        mainWgt.height = baseMainWidgetHeight + (textWidget.height - baseTextHeight); 
    }

    public void OnProfile()
    {
        if(Lucker == null)
        {
            return;
        }
        // Copied before queuing so the delegate keeps this id even if the row is reset or reused
        // first.
        int playerId = Lucker.luckerId;

        AudioManager.Play(AudioList.MenuClick);
        ActionManager.RequestClass_add(delegate {
            ActionManager.request_pool_static.GetRequest<ProfileRequest>().Send(playerId);
        }, "Player_Profile");            
    }

    public void Reset()
    {
        Lucker = null;
    }

    public int GetHeight()
    {
        return mainWgt.height;
    }

    public float GetPosY()
    {
        return gameObject.transform.localPosition.y;
    }

    public bool IsActive()
    {
        return Lucker != null;
    }
}
