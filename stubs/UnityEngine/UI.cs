// Stand-in for Unity's UI components (UnityEngine.UI), its scene manager
// (UnityEngine.SceneManagement) and its ad service (UnityEngine.Advertisements), which reaches
// no ad network here: no ad is ever ready.
using System.Linq;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }

    public class Image : Behaviour
    {
        public float fillAmount = 1;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Loads the named scene over a few frames; null when the build lacks it.</summary>
        public static AsyncOperation LoadSceneAsync(string sceneName) =>
            Engine.Pend(Engine.scenes.FirstOrDefault(s => s.name == sceneName), sceneName, new AsyncOperation());
    }
}

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static bool IsReady() => false;
        public static void Show() { }
    }
}
