// A stand-in for the Unity engine: TextMesh Pro's UI text.
using UnityEngine.UI;

namespace TMPro
{
    public class TextMeshProUGUI : Graphic
    {
        /// <summary>
        /// A plain field here, while TMP's text property also marks the mesh for redraw.
        /// </summary>
        public string text;
        public float fontSize = 36;
    }
}
