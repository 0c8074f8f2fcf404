// Stands in for the Unity engine: UnityEngine.SceneManagement (only named by a using; one scene here).
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
    }
}
