/*
 * Renders label text with inline images. Each [img=N]#name#[/img] tag becomes a child sprite
 * loaded from Resources by that name, and the tag is cut from the text. Center tags are dropped.
 * Images from the previous call are destroyed first, so the method can be called repeatedly.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

public class RUILabel : MonoBehaviour
{
    private static readonly Regex image_tag = new Regex(@"\[img=\d+\]#(\w+)#\[/img\]");
    private List<GameObject> images = new List<GameObject>();

    public void GenerateLabelObjects(string text)
    {
        foreach (var image in images)
            Destroy(image);
        images.Clear();
        text = text.Replace("[center]", "").Replace("[/center]", "");
        foreach (Match match in image_tag.Matches(text))
        {
            var image = new GameObject(match.Groups[1].Value);
            image.transform.parent = transform;
            image.AddComponent<UI2DSprite>().sprite2D = Resources.Load<Sprite>(match.Groups[1].Value);
            images.Add(image);
        }
        GetComponent<UILabel>().text = image_tag.Replace(text, "");
    }
}
