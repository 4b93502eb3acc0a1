// Stand-in for Unity's UI components (UnityEngine.UI): texts, images and toggles, with nothing drawn.
using System.Linq;

namespace UnityEngine.UI
{
    public sealed class Text : Behaviour
    {
        public string text = "";
    }

    public sealed class Image : Behaviour
    {
        public Sprite sprite;
        public float fillAmount = 1f;

        public void SetNativeSize() { }
    }

    public sealed class ToggleGroup : Behaviour { }

    /// <summary>Turning one toggle of a group on turns the group's others off.</summary>
    public sealed class Toggle : Behaviour
    {
        bool on;
        public ToggleGroup group;

        public bool isOn
        {
            get { return on; }
            set
            {
                on = value;
                if (value && group)
                    foreach (var other in Host.objects.SelectMany(g => g.GetComponents<Toggle>()).Where(t => t != this && t.group == group))
                        other.on = false;
            }
        }
    }
}
