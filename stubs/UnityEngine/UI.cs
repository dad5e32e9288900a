// A stand-in for the Unity engine (Unity can't run here): the UI and scene management that the scripts use.
namespace UnityEngine.UI
{
    public struct ColorBlock
    {
        public Color normalColor, selectedColor;
    }

    public class Button : MonoBehaviour
    {
        public ColorBlock colors;

        /// <summary>The selected button, as Unity's event system keeps it.</summary>
        public void Select() => Engine.selected = this;
    }

    public class Image : MonoBehaviour
    {
        public Color color;
    }

    public class Text : MonoBehaviour
    {
        public string text;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex => Engine.scene;
    }

    public static class SceneManager
    {
        /// <summary>The load takes effect at the end of the frame.</summary>
        public static void LoadScene(int sceneBuildIndex) => Engine.pending = sceneBuildIndex;

        public static Scene GetActiveScene() => new Scene();
    }
}
