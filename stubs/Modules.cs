// A plain stand-in for Unity's UI, scene and text modules, not Unity.
namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Material material = new Material();
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static System.Action<int> builder;
        public static int? pending;
        public static void LoadScene(int sceneBuildIndex) => pending = sceneBuildIndex;
    }
}

namespace TMPro
{
    public class TMP_Text : UnityEngine.Component
    {
        public string text;
    }
}
