// Stands in for the Unity engine, which is not rebuilt: only the members that the scripts and the start call.
namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }

    public class Slider : Component
    {
        public float maxValue, value;
    }
}
