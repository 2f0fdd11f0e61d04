// A stand-in for the Unity engine's UI controls: only the values that src/ and the start use.
namespace UnityEngine.UI;

public class Text : MonoBehaviour
{
    public string text = "";
}

public class Toggle : MonoBehaviour
{
    public bool isOn;
}

public class Image : MonoBehaviour
{
    public Sprite sprite;
}
