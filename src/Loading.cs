using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The loading screen: LoadScene opens it (with an interstitial unless showAd is false), and it goes
/// on to the scene asked for.
/// </summary>
public class Loading : MonoBehaviour
{
    public static string nextScene;
    public float waitTime = 1f;

    public static void LoadScene(string scene, string loadingScene, bool showAd = true)
    {
        nextScene = scene;
        if (showAd)
        {
            ZallalinSDK.Instance().ShowInterstisialAdmob();
        }
        SceneManager.LoadScene(loadingScene);
    }

    void Start()
    {
        ChangeScene.StartChange(nextScene, waitTime);
    }
}
