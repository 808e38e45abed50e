/*
 * On startup, keeps the screen awake, asks for 60 frames per second and gives the four singletons
 * this object's transform as their shared root.
 */
using UnityEngine;

public sealed class Root : MonoBehaviour
{
    #region Monobehaviour

    private void Awake()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        Application.targetFrameRate = 60;
        GM gm = GM.Instance;
        Transform tr = transform;

        DataManager.Instance._root = tr;
        AudioManager.Instance._root = tr;
        UIManager.Instance._root = tr;
        gm._root = tr;
    }

    #endregion
}
