/*
 * Builds single components on bare game objects and checks each against its wiring. It then tests
 * the design-resolution scaler through its private static fields and the ball launcher in a scene
 * built by hand. Make creates a named object and adds one component to it.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PartsTests
{
	static T Make<T>(string name) where T : Component
	{
		return new GameObject(name).AddComponent<T>();
	}

	[Fact]
	public void DialogsAndSmallPartsDoWhatTheirCommentsSay()
	{
		Play.Boot();
		GameObject parent = new GameObject("Parent");
		ConfirmDialog confirm = Make<ConfirmDialog>("Confirm");
		confirm._content = Make<Text>("Content");
		confirm.transform.SetParent(parent.transform, false);
		// The offset shows the dialog resetting its local position to zero after a frame; its size
		// is expected to be 4 by 4.
		confirm.transform.localPosition = new Vector3(5, 5, 0);
		string said = "";
		confirm.AddConfirmListener(go => said += "confirm ");
		confirm.AddCancelListener(go => said += "cancel ");
		confirm.SetContent("Sure?");
		EngineHost.Frame();
		Assert.Equal(Vector3.zero, confirm.transform.localPosition);
		Assert.Equal(new Vector2(4, 4), ((RectTransform)confirm.transform).sizeDelta);
		confirm.ConfirmCallback();
		// Confirm runs its listener but keeps the dialog open. Cancel runs its listener, and one
		// frame later the dialog is gone, which Unity's null comparison reports as false.
		Assert.True(confirm.gameObject.activeSelf);
		confirm.CancelCallBack();
		EngineHost.Frame();
		Assert.Equal("confirm cancel ", said);
		Assert.False(confirm);

		TextDialogPanel text = Make<TextDialogPanel>("Tip");
		text._tipsText = Make<Text>("TipText");
		text.SetText("Hello");
		Assert.Equal("Hello", text._tipsText.text);
		text.CloseDialog();
		EngineHost.Frame();
		Assert.False(text);

		MessageDialog message = Make<MessageDialog>("Message");
		message.dialog = Make<Image>("Box");
		message.message = Make<Text>("Line");
		message.dialog.transform.localPosition = new Vector3(0, 300, 0);
		message.SetContent("Saved");
		// Even with timeScale 0, the message must slide from 300 to zero within 0.6 s and remove
		// itself by 0.7 s, so its timing does not follow scaled time. The scale is set back to 1
		// afterwards for the later steps.
		Time.timeScale = 0;
		Play.Wait(0.6f);
		Assert.Equal(Vector3.zero, message.dialog.transform.localPosition);
		Play.Wait(0.1f);
		Assert.False(message);
		Time.timeScale = 1;

		AnimateComplete anim = Make<AnimateComplete>("Anim");
		anim.Hide();
		Assert.False(anim.gameObject.activeSelf);

		SceneLoadingCore loader = Make<SceneLoadingCore>("Loader");
		loader.Objects = new[] { new GameObject("A"), new GameObject("B") };
		foreach (GameObject go in loader.Objects) go.SetActive(false);
		// One frame of the loader turns every listed object back on.
		EngineHost.Frame();
		Assert.True(loader.Objects[0].activeSelf && loader.Objects[1].activeSelf);

		GameObject titleObject = new GameObject("Title");
		// The title object starts inactive, so the sprite is checked as it becomes active.
		titleObject.SetActive(false);
		ShopTitle title = titleObject.AddComponent<ShopTitle>();
		title._titleImage = Make<Image>("TitleImage");
		title._titleSprite = new Sprite();
		titleObject.SetActive(true);
		Assert.Same(title._titleSprite, title._titleImage.sprite);

		PlusScoreText plus = Make<PlusScoreText>("Plus");
		plus._scoreText = Make<Text>("S");
		plus._descText = Make<Text>("D");
		plus._colors = new[] { Color.white, Color.red };
		plus._descColors = new[] { Color.white, Color.black };
		// Index 1 picks the second color from each array.
		plus.SetScore("+3 pts!", 1);
		plus.SetDesc("PERFECT SHOT!", 1);
		Assert.Equal(Color.red, plus._scoreText.color);
		Assert.Equal(Color.black, plus._descText.color);
		plus.AnimationComplete();
		Assert.False(plus.gameObject.activeSelf);

		EnergyBar bar = Make<EnergyBar>("Bar");
		bar._bar = Make<Image>("Fill");
		bar._barBg = Make<Image>("Bg");
		bar._text = Make<Text>("Factor");
		bar._barSprites = new[] { new Sprite(), new Sprite() };
		bar._bgSprites = new[] { new Sprite(), new Sprite() };
		bar._textColors = new[] { Color.white, Color.red };
		bar.SetStatus(true);
		Assert.Same(bar._barSprites[1], bar._bar.sprite);
		Assert.Equal(Color.red, bar._text.color);
		// Progress maps straight onto the fill amount.
		bar.SetProgress(0.45f);
		Assert.Equal(0.45f, bar._bar.fillAmount);
		Play.NoErrors();
	}

	[Fact]
	public void DesignContentScaleKeeps640WideAndMovesOnePixelEachCall()
	{
		// The scaler keeps its state in private static fields. They are read and reset through
		// reflection so that values do not carry over into other runs.
		FieldInfo width = typeof(GameSceneManager).GetField("scaleWidth", BindingFlags.NonPublic | BindingFlags.Static);
		FieldInfo height = typeof(GameSceneManager).GetField("scaleHeight", BindingFlags.NonPublic | BindingFlags.Static);
		try
		{
			EngineHost.Reset();
			GameSceneManager.setDesignContentScale();
			Assert.Equal(640, Screen.width);
			Assert.Equal(0, (int)width.GetValue(null));
			Screen.width = 1080;
			Screen.height = 1920;
			GameSceneManager.setDesignContentScale();
			// A 1080 by 1920 screen becomes 641 by 1137, where 1137 matches 1920 × 640 / 1080 =
			// 1137.8 cut to an integer. The next call brings the width back to 640.
			Assert.Equal(641, Screen.width);
			Assert.Equal(1137, Screen.height);
			GameSceneManager.setDesignContentScale();
			Assert.Equal(640, Screen.width);
		}
		finally
		{
			width.SetValue(null, 0);
			height.SetValue(null, 0);
			EngineHost.Reset();
		}
	}

	[Fact]
	public void ShootCoreLaunchesOnALongEnoughUpwardSwipeAndTheFloorResetsIt()
	{
		EngineHost.Reset();
		// A fixed seed keeps the launcher's random choices repeatable.
		Random.InitState(3);
		ShootCore core = null;
		// The scene has a camera 12 units in front, a back wall at z 15 and a floor tagged Floor
		// at y -1.3. A ball tagged BasketBall shares a parent with a ring 1.5 units above it.
		EngineHost.RegisterScene("Standalone", () =>
		{
			Camera cam = Make<Camera>("Camera");
			cam.tag = "MainCamera";
			cam.transform.position = new Vector3(0, 1, -12);
			BoxCollider back = Make<BoxCollider>("Back");
			back.transform.position = new Vector3(0, 0, 15);
			back.size = new Vector3(60, 60, 0.2f);
			BoxCollider floor = Make<BoxCollider>("Floor");
			floor.tag = "Floor";
			floor.transform.position = new Vector3(0, -1.3f, 0);
			floor.size = new Vector3(60, 0.2f, 60);
			GameObject shooter = new GameObject("Shooter");
			GameObject ring = new GameObject("Ring");
			ring.transform.SetParent(shooter.transform, false);
			ring.transform.localPosition = new Vector3(0, 1.5f, 0);
			GameObject ball = new GameObject("Ball");
			ball.tag = "BasketBall";
			ball.transform.SetParent(shooter.transform, false);
			ball.AddComponent<SphereCollider>().radius = 0.13f;
			core = ball.AddComponent<ShootCore>();
			core._ball = ball.AddComponent<Rigidbody>();
			core._ringTrans = ring.transform;
		});
		EngineHost.LoadScene("Standalone");
		EngineHost.Frame();
		Assert.True(core._ball.isKinematic);

		// A 60 px upward drag is too short to launch, while a 260 px drag releases the ball with
		// real speed.
		Host.Drag(320, 300, 320, 360);
		Assert.True(core._ball.isKinematic);
		Host.Drag(320, 300, 300, 560);
		Assert.False(core._ball.isKinematic);
		Assert.True(core._ball.velocity.sqrMagnitude > 1);
		// Gives the ball up to 300 frames to fall to the floor, where it is reset to kinematic
		// with zero velocity.
		for (int i = 0; i < 300 && !core._ball.isKinematic; i++) EngineHost.Frame();
		Assert.True(core._ball.isKinematic);
		Assert.Equal(Vector3.zero, core._ball.velocity);
		Play.NoErrors();
	}
}
