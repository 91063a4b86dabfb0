/*
 * Lists the static shared avatar list as id: price pairs joined by commas, e.g. "1: 0, 2: 50".
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using GameCore.Data;

namespace GameCore.UI
{
    public class UIChangeAvatar : MonoBehaviour
    {
        public static List<UserAvatar> avatars = new List<UserAvatar>();

        public UILabel label;

        public void Set()
        {
            label.text = string.Join(", ", avatars.Select(avatar => avatar.id + ": " + avatar.price));
        }
    }
}
