// Stand-in for Unity's UI components (namespace UnityEngine.UI): the values that the scripts set.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
    }

    public class Toggle : Behaviour
    {
        public bool isOn;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
    }
}
