// Stand-in for the Unity engine: the UI components that the scripts fill in.
namespace UnityEngine.UI;

public class Text : Component
{
    public string text;
}

public class Image : Component
{
    public Sprite sprite;
}
