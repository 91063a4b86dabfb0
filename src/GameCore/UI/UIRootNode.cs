/*
 * Marker for top-level panels; PanelPool creates panels of these types inactive.
 */
namespace GameCore.UI
{
    public interface UIRootNode
    {
    }
}
