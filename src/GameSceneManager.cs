/*
 * A singleton for scene changes. It sends play modes through a loading scene, and goes to the menu
 * after writing the menu type and level range into other singletons. It also has a static helper
 * that lowers the screen resolution on wide screens and runs again when the app resumes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameSceneManager : MonoBehaviour {
	public static GameSceneManager share = null;

	private SMGameEnvironment _smEnvironment;
	private string _nextScene = "";

	public string NextScene
	{
		get
		{
			return this._nextScene;
		}
		set
		{
			this._nextScene = value;
		}
	}

	void Awake()
	{
		GameSceneManager.share = this;	
	}


	void Start () {
	
	}

	/// <summary>
	/// Stores the target scene before loading the loading scene, which can then read it from
	/// NextScene.
	/// </summary>
	public void Loading(string sceneName){
		NextScene = sceneName;
		SceneManager.LoadScene ("LoadingScene");	
	}

	public void GotoScene (string sceneName) {
		SceneManager.LoadScene (sceneName);
	}

	/// <summary>
	/// The menu type is written before the load so the menu scene can read it.
	/// </summary>
	public void GotoMainMenuScene(MenuType type = MenuType.Main)
	{
		MainMenuManager.share.currentMenu = type;
		GotoLevelScene ();
	}

	public void GotoLevelScene (int from = -1, int to = -1) {

		GameManager.share.fromLevel = from;
		GameManager.share.toLevel = to;
		SceneManager.LoadScene("MenuScene");
	}

	public void GotoStartScene () {
        SceneManager.LoadScene("StartScene");
    }

	public void GotoClassicModel() {
		GotoModel(ControllerMode.Classic);
	}

	public void GotoSingleModel(){
		GotoModel(ControllerMode.Single);
	}

	public void GotoChampionshipsModel(){	
		GotoModel(ControllerMode.Tourament);
	}

	/// <summary>
	/// The game scenes are named S1 to S5 after sceneID.
	/// </summary>
	void GotoModel(ControllerMode mode) {
		// The mode is set before loading. With a sceneID of 3, the loading scene is asked for
		// "S3".
		GameManager.share.playMode = mode;
		Loading("S" + GameManager.share.sceneID);
	}

    //設定 Design Content Scale
    public static void setDesignContentScale()
    {
        // The size is computed only while both stored values are 0. For a 1080x1920 screen: the
        // design ratio 0.667 is greater than the screen ratio 0.5625, so the height becomes
        // floor(640 / 0.5625), which is 1137.
        if (scaleWidth == 0 && scaleHeight == 0)
        {
            int screenWidth = Screen.currentResolution.width;
            int screenHeight = Screen.currentResolution.height;

            int designWidth = 640;
            int designHeight = 960;

            float designRatio = (float)designWidth / (float)designHeight;
            float screenRatio = (float)screenWidth / (float)screenHeight;

            if (designRatio < screenRatio)
            {
                designWidth = Mathf.FloorToInt(designHeight * screenRatio);
            }
            else if (designRatio > screenRatio)
            {
                designHeight = Mathf.FloorToInt(designWidth / screenRatio);
            }

            float designScale = (float)designWidth / (float)screenWidth;

            // Sizes are stored only when the design width is below the screen width: 640 / 1080 is
            // about 0.59. Otherwise both stay 0 and the resolution is left as it is.
            if (designScale < 1)
            {
                scaleWidth = designWidth;
                scaleHeight = designHeight;
            }
        }

        if (scaleWidth > 0 && scaleHeight > 0)
        {
            // Each call moves the stored width by one: 640 becomes 641, and on the next call 641
            // becomes 640.
            if (scaleWidth % 2 == 0)
            {
                scaleWidth++;
            }
            else
            {
                scaleWidth--;
            }

            Screen.SetResolution(scaleWidth, scaleHeight, true);
        }

    }

    //如果恢復程序的話 需要重新設置 解析度
    void OnApplicationPause(bool paused)
    {
        // This runs only when the app resumes, not when it pauses.
        if (!paused)
        {
            setDesignContentScale();
        }
    }

    /// <summary>
    /// These are static, so the computed size is shared across scenes and computed only once.
    /// </summary>
    private static int scaleWidth = 0;
    private static int scaleHeight = 0;

}
