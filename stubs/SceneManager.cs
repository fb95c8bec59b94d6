// A plain stand-in for the Unity engine's scene loads: the scene goes at the end of the frame and
// the one asked for is built by the builder that the start registered.
namespace UnityEngine.SceneManagement;

public static class SceneManager
{
    public static void LoadScene(int sceneBuildIndex) => Engine.Request(sceneBuildIndex);

    public static void LoadSceneAsync(int sceneBuildIndex) => Engine.Request(sceneBuildIndex);
}
