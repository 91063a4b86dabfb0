/*
 * Runs queued server requests one at a time from Update, so only one reply is awaited at once.
 * Callers enqueue an action with a log name, and Update dequeues the next action whenever nothing
 * is pending. After ten seconds without an answer, Update bumps Request_number so that JSONWWW
 * drops the late reply. It then either resends the same action or moves on to the queue. JSONWWW
 * clears is_request_wait when a reply arrives in time.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using GameCore.Net;
using GameCore.Tools;
using GameCore.UI.Common;

namespace GameCore.Common
{
    public class ActionManager : MonoBehaviour
    {
        public enum RequestTypes
        {
            MainMenu
        }

        /// <summary>
        /// Incremented on each timeout; a JSONWWW coroutine that started under an older value
        /// ignores its response.
        /// </summary>
        public static int Request_number = 0;
        public static bool is_request_wait = false;
        public static bool is_need_resend = false;
        public static RequestPool request_pool_static;

        private static Queue<KeyValuePair<Action, string>> requests = new Queue<KeyValuePair<Action, string>>();
        private static KeyValuePair<Action, string> current_request;
        private static float wait_time = 0;
        private const float timeout = 10;

        private void Awake()
        {
            // The MainMenu action reads this pool when Update runs it, so Awake must have run by
            // then.
            request_pool_static = gameObject.AddComponent<RequestPool>();
        }

        public static void RequestClass_add(Action request, string name)
        {
            requests.Enqueue(new KeyValuePair<Action, string>(request, name));
        }

        public static void RequestClass_add(RequestTypes type)
        {
            if (type == RequestTypes.MainMenu)
                RequestClass_add(() => { request_pool_static.GetRequest<MainMenuRequest>().Send(); }, type.ToString());
        }

        public static void ShowError(string text)
        {
            UIMessageBox.Show(I2Loc.Get("Ошибка"), text);
        }

        private void Update()
        {
            if (is_request_wait)
            {
                wait_time += Time.deltaTime;
                if (wait_time < timeout)
                    return;
                Request_number++;
                is_request_wait = false;
                if (is_need_resend)
                {
                    StartRequest(current_request);
                    return;
                }
            }
            if (requests.Count > 0)
                StartRequest(requests.Dequeue());
        }

        private static void StartRequest(KeyValuePair<Action, string> request)
        {
            current_request = request;
            is_request_wait = true;
            wait_time = 0;
            Log.Write(request.Value);
            request.Key();
        }
    }
}
