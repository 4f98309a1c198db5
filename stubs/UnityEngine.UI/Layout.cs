// Stand-in for Unity UI's layout components (UnityEngine.UI layout groups, ContentSizeFitter, LayoutRebuilder):
// settings are kept, no layout is computed.
namespace UnityEngine.UI
{
    public abstract class LayoutGroup : MonoBehaviour { }
    public abstract class HorizontalOrVerticalLayoutGroup : LayoutGroup { }
    public class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup { }
    public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup { }

    public class GridLayoutGroup : LayoutGroup
    {
        public int constraintCount { get; set; } = 2;
    }

    public class ContentSizeFitter : MonoBehaviour { }

    public static class LayoutRebuilder
    {
        public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot) { }
    }
}
