/*
 * Shows a loading percentage while the scene named by GameSceneManager.NextScene loads in the
 * background. Start hides the banner, starts in-game music and begins the load through loadScene
 * with activation held back. Update then raises the shown number by one per frame toward the load
 * progress. When it reaches 100, Update lets the scene activate. Unity reports at most 0.9 while
 * activation is held, so Update treats 0.9 and above as 100.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LoadingScene : MonoBehaviour
{
    public Text processText;
    bool _isOver;
    AsyncOperation async;
    int _nowprocess;
    IEnumerator StartLoading()
    {
        int displayProgress = 0;
        int toProgress = 0;
        AsyncOperation op = SceneManager.LoadSceneAsync(GameSceneManager.share.NextScene);
        op.allowSceneActivation = false;
        while (displayProgress < 90)
        {
            toProgress = (int)op.progress * 100;
            while (displayProgress < toProgress)
            {
                ++displayProgress;
                SetLoadingPercentage(displayProgress);
                yield return new WaitForEndOfFrame();
            }
        }

        toProgress = 100;
        op.allowSceneActivation = true;
        while (displayProgress < toProgress)
        {
            ++displayProgress;
            SetLoadingPercentage(displayProgress);
            yield return new WaitForEndOfFrame();
        }

        yield return op;
    }

    void Start()
    {
        GameSDKManager.share.ShowBanner(false);
        GameBMGController.share.PlayInGame();
        _nowprocess = 0;
        SetLoadingPercentage(0);
        //load nextscene
        StartCoroutine(loadScene());
    }

    IEnumerator loadScene()
    {
        async = SceneManager.LoadSceneAsync(GameSceneManager.share.NextScene);
        async.allowSceneActivation = false;
        yield return async;
    }

    void SetLoadingPercentage(int p)
    {
        processText.text = p.ToString() + "%";
    }
    // Update is called once per frame
    void Update()
    {
        if (async == null)
        {
            return;
        }


        uint progress;
        if (async.progress < 0.9f)
        {
            // Below 0.9 the value maps straight to a percentage, so 0.45 lets the display climb to
            // 45.
            progress = (uint)(async.progress * 100);
        }
        else
        {
            progress = 100;
        }

        // One step per frame, so the display climbs smoothly even when the load jumps ahead.
        if (_nowprocess < progress)
        {
            ++_nowprocess;
        }
        SetLoadingPercentage(_nowprocess);
        // _isOver is set only by LoadingOver.
        if (_nowprocess == 100 && !_isOver)
        {
            async.allowSceneActivation = true;
        }


    }

    void LoadingOver()
    {
        _isOver = true;
        StartCoroutine(Over());
    }

    IEnumerator Over()
    {
        async.allowSceneActivation = true;
        yield return async;
    }
}
