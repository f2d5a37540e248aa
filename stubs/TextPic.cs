// Stand-in for TextPic of the UI Extensions package (not the real package): a Text whose onHrefClick gets a clicked link's name.
using UnityEngine.Events;

namespace UnityEngine.UI.Extensions
{
    public class TextPic : Text
    {
        public class HrefClickEvent : UnityEvent<string> { }

        public HrefClickEvent onHrefClick = new HrefClickEvent();
    }
}
