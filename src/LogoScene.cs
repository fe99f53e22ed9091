/*
 * Turns on Bugly crash reporting in debug mode with its exception handler, waits three seconds,
 * then loads the scene named "GloabalScene".
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class LogoScene : MonoBehaviour {

	void Start()
    {
        BuglyAgent.ConfigDebugMode(true);
        BuglyAgent.EnableExceptionHandler();
        StartCoroutine(Wait());
    }

    IEnumerator Wait()
    {
        yield return new WaitForSeconds(3);
        SceneManager.LoadScene("GloabalScene");
    }
}
