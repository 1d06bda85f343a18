// Stands in for Unity's uGUI (UnityEngine.UI): Graphic colour, Text and Image keep what is set; nothing is drawn.
namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color { get; set; } = Color.white;
    }

    public class MaskableGraphic : Graphic { }

    public class Text : MaskableGraphic
    {
        public string text { get; set; } = "";
    }

    public class Image : MaskableGraphic
    {
        float mFill = 1f;
        public Sprite sprite { get; set; }
        public float fillAmount { get { return mFill; } set { mFill = Mathf.Clamp01(value); } }
        public void SetNativeSize() { }
    }
}
