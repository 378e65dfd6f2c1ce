/*
 * Loads a scene by name through Unity's SceneManager.
 */
using UnityEngine.SceneManagement;

namespace BI.Scenes
{
    public static class SceneController
    {
        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            SceneManager.LoadScene(sceneName, mode);
        }
    }
}
