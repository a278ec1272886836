// Stand-in for Unity's UI (UnityEngine.UI), not its code: the text and fill that the HUD sets.
namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }

    public class Image : Component
    {
        public float fillAmount;
    }
}
