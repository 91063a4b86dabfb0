/*
 * Shows a feed of player entries in a scroll view through a fixed pool of row objects made in
 * Awake. Init clears the rows and the remembered ids, shows the wait indicator and queues a
 * request. Set hands a received list to UpdateContainers, which turns entries with unseen ids into
 * rows stacked upward and reuses the oldest row once the pool is full. Update queues a refresh
 * request every few seconds, but only while the view has reached lastPos.
 */
using System.Collections;
using System.Collections.Generic;
using GameCore.Common;
using GameCore.Net;
using GameCore.Tools;
using UnityEngine;

public class UIHalloweenLuckers : MonoBehaviour
{
    [SerializeField] private UIScrollView scrollView;
    [SerializeField] private UIPanel scrollPanel;
    [SerializeField] private GameObject LuckerPrefab;
    [SerializeField] private GameObject wait;
    [SerializeField] private GameObject bottomContainer;

    private List<Lucker> luckersList = new List<Lucker>();
    private List<UILucker> luckersObjects = new List<UILucker>();
    /// <summary>
    /// Ids already turned into rows; Init clears it so every id can be shown again.
    /// </summary>
    private Dictionary<int, Lucker> luckers = new Dictionary<int, Lucker>();
    /// <summary>
    /// Y of the newest row, the running sum of row heights placed since Init; lastHeight holds that
    /// row's own height.
    /// </summary>
    private float lastPos = 0;
    private float lastHeight = 0;
    private int count = 10;
    private int timeInterval = 5;
    private float timer = 0;

    public class Lucker
    {
        public int id = 0;
        public int luckerId = 0;
        public int luckerAvatarId = 0;
        public string luckerName;
        public string message;
    }

    private void Awake()
    {
        GameTools.SetObjActive(LuckerPrefab, false);
        CreateContainers();
    }

    private void CreateContainers()
    {
        for(int i = 0; i < count; i++)
        {
            GameObject luckerGO = NGUITools.AddChild(scrollView.gameObject, LuckerPrefab);
            GameTools.SetObjActive(luckerGO, false);
            UILucker lucker = luckerGO.AddMissingComponent<UILucker>();
            luckersObjects.Add(lucker);
        }
    }

    private void UpdateContainers(bool isUpdate)
    {
        // Sorting by ascending id makes new rows stack in id order, with the highest id on top.
        luckersList.Sort
        (
            delegate (Lucker x, Lucker y)
            {
                return x.id.CompareTo(y.id);
            }
        );
        List<Lucker> lstLuckers = new List<Lucker>();
        for(int i = 0; i < luckersList.Count; i++)
        {            
            if (!luckers.ContainsKey(luckersList[i].id))
            {
                luckers.Add(luckersList[i].id, luckersList[i]);
                lstLuckers.Add(luckersList[i]);
            }
        }
        if (lstLuckers.Count == 0)
        {
            return;
        }

        int cnt = 0;
        // Free rows are filled first; each height is added to lastPos before placing, so rows 40
        // and 60 high land at y 40 and 100.
        for(int i = 0; i < luckersObjects.Count; i++)
        {
            if (!luckersObjects[i].IsActive())
            {
                luckersObjects[i].Set(lstLuckers[cnt]);
                lastPos += luckersObjects[i].GetHeight();
                lastHeight = luckersObjects[i].GetHeight();
                luckersObjects[i].transform.localPosition = new Vector3(0, lastPos, 0);
                cnt++;
            }
            if (cnt >= lstLuckers.Count)
            {
                break;
            }
        }

        if (cnt < lstLuckers.Count)
        {
            // With no free row left, the front row is reused and moved to the end, so the front of
            // the list stays the oldest placed row.
            for (int i = cnt; i < lstLuckers.Count; i++)
            {
                UILucker l = luckersObjects[0];
                l.Set(lstLuckers[i]);
                lastPos += l.GetHeight();
                lastHeight = l.GetHeight();
                l.transform.localPosition = new Vector3(0, lastPos, 0);
                luckersObjects.RemoveAt(0);
                luckersObjects.Add(l);
            }
        }

        // The bottom container sits one row height below the first active row in list order.
        for (int i = 0; i < luckersObjects.Count; i++)
        {
            if (luckersObjects[i].IsActive())
            {
                float y = luckersObjects[i].GetPosY() - luckersObjects[i].GetHeight();
                bottomContainer.transform.localPosition = new Vector3(0, y, 0);
                break;
            }
        }

        // Targets the centre of the newest row, negated as the panel position, so the view springs
        // to the latest entry.
        float moveToPos = lastPos + lastHeight / 2;
        ScrollToUp(-moveToPos);
    }

    IEnumerator ResetPosition()
    {
        yield return null;
        scrollView.ResetPosition();
    }

    private void ScrollToUp(float yPos)
    {
        SpringPanel.Begin(scrollView.gameObject, new Vector3(0, yPos, 0), 4);
    }

    public void Set(List<Lucker> luckers, bool isUpdate)
    {
        // Lists arriving outside the Halloween state, and null or empty lists, are ignored and
        // leave the wait indicator as it was.
        if(StateMachine.State != StateMachine.GameState.Halloween)
        {
            return;
        }

        if(luckers == null || luckers.Count == 0)
        {
            return;
        }
        luckersList = luckers;
        GameTools.SetObjActive(wait, false);
        GameTools.SetObjActive(bottomContainer, true);
        UpdateContainers(isUpdate);
    }

    public void Init()
    {
        GameTools.SetObjActive(wait, true);
        GameTools.SetObjActive(bottomContainer, false);
        lastPos = 0;
        luckers.Clear();
        foreach(var lucker in luckersObjects)
        {
            lucker.Reset();
        }
        // Init sends false here, while Update sends true for its periodic requests.
        ActionManager.RequestClass_add(delegate {
            ActionManager.request_pool_static.GetRequest<HalloweenLuckersRequest>().Send(false);
        }, "LUCKERS");        
    }

    private void Update()
    {
        // Top edge of the panel plus half its height; while this is below lastPos the timer is
        // paused and no requests are queued.
        float posY = scrollPanel.localCorners[1].y + scrollPanel.height/2;
        if(posY < lastPos)
        {
            return;
        }
        timer += Time.deltaTime;
        // With timeInterval 5, one request is queued about every five seconds, and the timer
        // restarts at zero.
        if (timer >= timeInterval)
        {
            timer = 0;
            ActionManager.RequestClass_add(delegate {
                ActionManager.request_pool_static.GetRequest<HalloweenLuckersRequest>().Send(true);
            }, "UPDATE_LUCKERS");
        }
    }
}
