using UnityEngine;
using System.Collections;

public class GlobalSceneCore : MonoBehaviour {
    public GameObject _globalData;

    void Awake() {
        GameSceneManager.setDesignContentScale();
    }

    // Use this for initialization
    void Start () {
        if (_globalData != null) {
            DontDestroyOnLoad(_globalData);
        }
        // Waiting for Global SINGLTON Module awake functions called.
        StartCoroutine(Wait());
    }

    IEnumerator Wait() {
        // Waits about one frame so the global singletons have finished Awake before the start
        // scene loads.
        yield return new WaitForSeconds(Time.deltaTime);
        GameSceneManager.share.GotoStartScene();
    }
}
