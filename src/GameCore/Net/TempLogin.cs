/*
 * Posts a name and user id to the login endpoint and waits for the JSON reply in a coroutine. On a
 * reply carrying a token, it records any temporary player, skips tutorials, queues main menu,
 * exploration and collection requests, and switches the game state to the main menu.
 */
using UnityEngine;
using System.Collections;
using GameCore.Common;
using GameCore.Access;
using GameCore.Data;
using GameCore.UI;
using GameCore.UI.Common;
using MiniJSON;
using GameCore.UI.Tutorial;

namespace GameCore.Net
{
    public class TempLogin : MonoBehaviour
    {
        public void SendLogin( string name, int tempUserId )
        {
            string url = Conf.server_api + "/api/moder/login?";
            WWWForm form = new WWWForm();
            form.AddField( "name", name );
            form.AddField( "userId", tempUserId.ToString() );

            // Any nonzero id counts as a temporary-user login, so 0 sends a plain login.
            bool tempUserLogin = !( tempUserId == 0 );
            StartCoroutine( ProcessRequest( url, form, tempUserLogin ) );
        }

        public IEnumerator ProcessRequest( string url, WWWForm form, bool tempUserlogin )
        {
            int Request_number = ActionManager.Request_number;

            JSONWWW www = new JSONWWW( url, form );
            while ( www.processing )
            {
                yield return 0;
            }

            JSONObject response = www.GetResponse();
            www.Dispose();


            // If the counter moved while waiting, the reply is dropped and the wait flags are left
            // untouched.
            if ( Request_number != ActionManager.Request_number )
            {
                yield break;
            }

            ActionManager.is_request_wait = false;
            ActionManager.is_need_resend = false;
            // A null reply, or one without a token, leaves the player and the game state
            // unchanged.
            if ( response != null && response.ContainsKey( "token" ) )
            {
                // For a plain login, or when the reply has no user object, any earlier temporary
                // player is cleared.
                if ( tempUserlogin && response.ContainsKey( "user" ) )
                    Player.TempUser = new Player.TempPlayer( response.GetString( "token" ), response.GetObject( "user" ).GetString( "name" ), response.GetObject( "user" ).GetInt( "id" ) );
                else
                    Player.TempUser = null;

                UITutorial.OnSkipTutorialsStatic();
                ActionManager.RequestClass_add( ActionManager.RequestTypes.MainMenu );
                ActionManager.RequestClass_add( () => { ActionManager.request_pool_static.GetRequest<ExplorationRequest>().Send( true ); }, "exploration_bosses" );
                ActionManager.RequestClass_add( () => { ActionManager.request_pool_static.GetRequest<CollectionRequest>().Send(); }, "Collection_request" );
                StateMachine.State = StateMachine.GameState.MainMenu;
            }
        }
    }
}
