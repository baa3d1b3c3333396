// Stand-in for the Unity engine's UI Text: only the text it shows.
namespace UnityEngine.UI;

public class Text : Component
{
    public string text;
}
