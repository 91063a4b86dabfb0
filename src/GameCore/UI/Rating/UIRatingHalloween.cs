/*
 * Halloween rating root panel whose Set writes one line per entry as id, dot, name and pumpkins,
 * e.g. "3. Name 120", with lines joined by newlines; an empty list gives empty text.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace GameCore.UI.Rating
{
    public class UIRatingHalloween : MonoBehaviour, UIRootNode
    {
        public class RatingHalloween
        {
            public int id;
            public int userId;
            public string userName;
            public int avatarId;
            public int pumpkins;
        }

        public class PanelData
        {
            public List<RatingHalloween> ratingList;
        }

        public UILabel label;

        public void Set(PanelData data)
        {
            label.text = string.Join("\n", data.ratingList.Select(item => item.id + ". " + item.userName + " " + item.pumpkins));
        }
    }
}
