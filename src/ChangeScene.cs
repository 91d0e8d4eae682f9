using DG.Tweening;
using UnityEngine.SceneManagement;

/// <summary>
/// Loads a scene after the given seconds.
/// </summary>
public static class ChangeScene
{
    public static void StartChange(string scene, float seconds)
    {
        DOVirtual.DelayedCall(seconds, () => SceneManager.LoadScene(scene));
    }
}
