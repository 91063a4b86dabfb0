// Stand-in for the NGUI plug-in: widgets, labels, sprites, panels and their helpers.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public int height = 100;
    public Material material;
}

public class UILabel : UIWidget
{
    public string text;
}

public class UI2DSprite : UIWidget
{
    public Sprite sprite2D;
}

public class UIPanel : MonoBehaviour
{
    public float height = 720;

    public Vector3[] localCorners
    {
        get
        {
            var p = transform.localPosition;
            float h = height / 2;
            return new[] { p + new Vector3(-h, -h, 0), p + new Vector3(-h, h, 0), p + new Vector3(h, h, 0), p + new Vector3(h, -h, 0) };
        }
    }
}

public class UIScrollView : MonoBehaviour
{
    public void ResetPosition()
    {
        transform.localPosition = Vector3.zero;
    }
}

public static class SpringPanel
{
    /// <summary>
    /// Moves the object at once and ignores strength, unlike NGUI, whose SpringPanel springs it
    /// toward the position over several frames.
    /// </summary>
    public static void Begin(GameObject go, Vector3 pos, float strength)
    {
        go.transform.localPosition = pos;
    }
}

public static class NGUITools
{
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        var go = Object.Instantiate(prefab);
        go.transform.parent = parent.transform;
        return go;
    }

    public static T AddMissingComponent<T>(this GameObject go) where T : Component
    {
        return go.GetComponent<T>();
    }
}
