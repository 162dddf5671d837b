// Stand-in for TextMesh Pro (TMPro): a text component holding its string, for running the game's scripts in a console host.
namespace TMPro;

public class TextMeshProUGUI : UnityEngine.Behaviour
{
    public string text;
}
