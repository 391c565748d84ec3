// Stand-in for Unity's UI and event system (UnityEngine.UI, UnityEngine.EventSystems): the state that the
// scripts set and read; the example prints it in place of drawing it.
namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
        public Color32 color;
    }

    public class Image : Component
    {
        public Sprite sprite;
        public float fillAmount = 1f;
        public Color32 color;
    }

    public class Button : Component
    {
        public bool interactable = true;
        public Image image => GetComponent<Image>();
    }

    public class InputField : Component
    {
        public string text = "";
    }
}

namespace UnityEngine.EventSystems
{
    public interface IPointerEnterHandler
    {
        void OnPointerEnter(PointerEventData eventData);
    }

    public class PointerEventData { }
}
