// Stand-in for Unity's UI components that src/ sets (no renderer on these machines): Text and Image.

namespace UnityEngine.UI;

public class Text : Behaviour
{
    public string text;
}

public class Image : Behaviour
{
    public float fillAmount = 1;
}
