using UnityEngine;
using System.Collections;

public class SceneLoadingCore : MonoBehaviour {

    //Objects to activate and the count of activated ones
    public GameObject[] Objects;
    private int load_index = 0;


    void Start() {
        StartCoroutine(loadObject());

    }

    // activate all objects at once
    IEnumerator loadObject() {
        // load_index ends equal to Objects.Length. The single yield comes only after all objects
        // are active.
        foreach (GameObject g in Objects) {
            g.SetActive(true);
            load_index++;
        }
        yield return 0;
    }

}
