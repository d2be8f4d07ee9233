using UnityEngine;
using Xunit;

public class CamerasTests
{
	static Transform T(string name) => Play.Find(name).transform;

	static void Near(float expected, float actual, float within = 0.01f) => Assert.InRange(actual, expected - within, expected + within);

	static bool InView(Camera camera, GameObject o) => GeometryUtility.TestPlanesAABB(GeometryUtility.CalculateFrustumPlanes(camera), o.collider.bounds);

	[Fact]
	public void CameraScriptPansPinchZoomsAndOrbitsThePlayerInRotationMode()
	{
		// Gymworld2's main camera carries it
		using (Play play = new Play(sceneType: 2))
		{
			play.Do("load Gymworld2", "touch began 300 200", "touch moved 360 200", "touch none");
			Near(-60, T("Main Camera").position.x);
			// a slow 3x spread from 384 gives 128; past the floor (384 / 4) it stops just above it
			Camera main = Camera.main;
			play.Do("touch began 400 384 600 384", "touch moved 350 384 650 384", "touch moved 300 384 700 384", "touch moved 200 384 800 384", "touch none");
			Near(128, main.orthographicSize);
			play.Do("touch began 400 384 600 384", "touch moved 0 384 1000 384", "touch none");
			Near(96.1f, main.orthographicSize);
			play.Do("touch began 0 384 1000 384", "touch moved 450 384 550 384", "touch none");
			Near(383.9f, main.orthographicSize);

			// no rotation button in a rival's gym
			Play.Game.isVisitingOthersGym = true;
			play.Do("gui CameraRotation OFF");
			Play.Game.isVisitingOthersGym = false;
			Assert.False(play.Printed("Button Clicked"));
			Vector3 before = T("Main Camera").position;
			play.Do("gui CameraRotation OFF", "touch began 400 384 600 384", "touch moved 400 384 700 384", "touch moved 400 384 800 384", "touch none");
			Near(2, T("Main Camera").eulerAngles.y);
			Near(before.magnitude, T("Main Camera").position.magnitude);
			Near(383.9f, main.orthographicSize);
			play.Do("gui CameraRotation ON", "touch began 400 384 600 384", "touch moved 300 384 700 384", "touch none");
			Near(191.95f, main.orthographicSize);
			Assert.False(play.Printed("Exception"));
		}
	}

	[Fact]
	public void OrthoCameraControllerZoomsPansWithMomentumAndKeepsItsStartArea()
	{
		using (Play play = new Play())
		{
			Camera camera = Camera.main;
			play.Do("mouse 512 384", "wheel 0.05", "wheel 0.05");
			Near(192, camera.orthographicSize);
			play.Do("touch began 500 400", "touch moved 490 400");
			Near(5, T("Main Camera").position.x);
			play.Do("touch none", "wait 4");
			Near(55, T("Main Camera").position.x, 0.1f);
			play.Do("touch began 412 384 612 384", "touch moved 362 384 662 384", "touch none");
			Near(128, camera.orthographicSize);
			play.Do("wait 4");
			Near(150, camera.orthographicSize, 0.1f);
			play.Do("send \"Main Camera\" CanPanCamera false", "touch began 100 400", "touch moved 900 400", "touch none", "wait 1");
			Near(55, T("Main Camera").position.x, 0.1f);
			Assert.False(play.Printed("Exception"));
		}
	}

	// The view stays inside the area the camera covered at Start (x within ±512 at size 384).
	[Fact]
	public void OrthoCameraStopsAtTheEdgesOfItsStartArea()
	{
		using (Play play = new Play())
		{
			play.Do("mouse 512 384", "wheel 0.05", "wheel 0.05", "touch began 900 400", "touch moved 100 400", "touch none", "wait 2");
			Near(512 - 192 * 4 / 3f, T("Main Camera").position.x);
			play.Do("touch began 100 400", "touch moved 1000 400", "touch moved 1020 400", "touch none", "wait 2");
			Near(-256, T("Main Camera").position.x);
			play.Do("wheel -0.05", "wheel -0.05");
			Near(384, Camera.main.orthographicSize);
			Near(0, T("Main Camera").position.x);
			// each wheel gesture zooms from where the one before left off
			play.Do("frames 1", "wheel 0.01", "wheel 0.01");
			Near(320, Camera.main.orthographicSize);
			play.Do("frames 1", "wheel 0.01", "wheel 0.01");
			Near(320 / 1.2f, Camera.main.orthographicSize);
		}
	}

	[Fact]
	public void PerspectiveCameraController1ZoomsInTheTutorialPansTurnsAndGlidesToThePlayer()
	{
		using (Play play = new Play())
		{
			play.Do("load Gymworld1", "wait 1");
			Camera main = Camera.main;
			Play.Game.tutorialStep = 8;
			play.Do("touch began 400 300 600 300", "touch moved 390 300 610 300", "touch moved 380 300 620 300", "touch none");
			Near(20, main.fieldOfView);
			Assert.Equal(9, Play.Game.tutorialStep);
			// each frame of a pinch steps the field of view by one, within [7, 22]
			play.Do("touch began 400 300 600 300");
			for (int i = 1; i <= 20; i++)
				play.Do("touch moved " + (400 - i) + " 300 " + (600 + i) + " 300");
			Near(7, main.fieldOfView);
			for (int i = 1; i <= 20; i++)
				play.Do("touch moved " + (380 + i) + " 300 " + (620 - i) + " 300");
			Near(22, main.fieldOfView);

			// past the tutorial a finger pans (from its second move), the buttons turn the view
			// about its centre on the floor
			Play.Game.isInTutorialMode = false;
			play.Do("touch none", "touch began 600 300", "touch moved 580 300", "touch moved 560 300", "touch none");
			Near(1, main.transform.position.x);
			Vector3 centre = main.GetComponent<PerspectiveCameraController1>().camCenterpos;
			float radius = Vector3.Distance(main.transform.position, centre);
			play.Do("send \"Main Camera\" rotateRight", "frames 10", "send \"Main Camera\" stopRotation", "wait 2");
			Near(10, main.transform.eulerAngles.y);
			Near(radius, Vector3.Distance(main.transform.position, centre));
			// at 32 frames a second each one-second turn ends with its step exactly at 1; a finger
			// pans after it
			float frame = EngineHost.DeltaTime;
			EngineHost.DeltaTime = 1 / 32f;
			try { play.Do("send \"Main Camera\" rotateRight", "frames 10", "send \"Main Camera\" stopRotation", "wait 2"); }
			finally { EngineHost.DeltaTime = frame; }
			float x = main.transform.position.x;
			play.Do("touch began 600 300", "touch moved 580 300", "touch moved 560 300", "touch none");
			Assert.NotEqual(x, main.transform.position.x);

			// it zooms in on the player (0.1 a frame down to 7, then out past 23) looking at him
			play.Do("send \"Main Camera\" startZoomToPlayer", "wait 1");
			Near(19, main.fieldOfView, 0.11f);
			Vector3 player = main.WorldToScreenPoint(T("PlayerObject").position);
			Near(512, player.x, 0.5f);
			Near(384, player.y, 0.5f);
			play.Do("wait 10");
			Near(23, main.fieldOfView, 0.11f);

			Assert.False(play.Printed("Exception"));
		}
	}

	[Fact]
	public void PerspectiveCameraControllerAndCameraControllPanZoomTurnAndKeepThePlayerInView()
	{
		using (Play play = new Play())
		{
			play.Do("load Gymworld1", "wait 1");
			Camera main = Camera.main;
			Transform own = T("PerspectiveCamera");
			play.Do("touch began 600 300", "touch moved 580 300", "touch moved 560 300", "touch none");
			Near(2, own.position.x);
			// a pinch (the fingers' angle turning less than 3 degrees in 0.2 s) zooms the main camera
			play.Do("touch began 400 300 600 300");
			for (int i = 1; i <= 12; i++)
				play.Do("touch moved " + (400 - 10 * i) + " 300 " + (600 + 10 * i) + " 301");
			play.Do("touch none");
			Near(18, main.fieldOfView);
			// a twist turns its camera about the centre of the main camera's view
			float radius = own.position.magnitude;
			play.Do("touch began 400 300 600 300");
			for (int i = 1; i <= 12; i++)
				play.Do("touch moved 400 300 600 " + (300 + 3 * i));
			play.Do("touch none", "wait 3");
			Assert.NotInRange(own.eulerAngles.y, -0.1f, 0.1f);
			Near(radius, own.position.magnitude);
			Near(30, own.position.y);
			// the same twist across the fingers' 360/0 degree line turns as far, a second after it
			float[] turned = new float[2];
			for (int k = 0; k < 2; k++)
			{
				float before = own.eulerAngles.y;
				for (int i = 0; i <= 12; i++)
				{
					float angle = (k == 0 ? 5 + 3 * i : -18 + 3 * i) * Mathf.Deg2Rad;
					play.Do(string.Format(System.Globalization.CultureInfo.InvariantCulture, "touch {0} 400 300 {1} {2}", i == 0 ? "began" : "moved", 400 + 200 * Mathf.Cos(angle), 300 + 200 * Mathf.Sin(angle)));
				}
				play.Do("touch none", "wait 1");
				turned[k] = own.eulerAngles.y - before;
				play.Do("wait 3");
			}
			Near(0, Mathf.DeltaAngle(turned[0], turned[1]), 0.5f);
			// a finger lifted within the 0.2 s probe leaves the other one panning
			Vector3 start = own.position;
			play.Do("touch began 400 300 400 500", "touch moved 400 300 400 510", "touch stationary 400 300", "wait 0.3", "touch moved 380 300", "touch moved 360 300", "touch none");
			Near(2, Vector3.Distance(start, own.position));

			// cameraControll drags the rig carrying the main camera by the floor point under the
			// mouse, and glides it back when the player leaves the main camera's view
			play.Do("mouse 600 300 down", "mouse 500 300", "mouse 500 300 up");
			Near(2.39f, T("Main Camera").position.x);
			play.Do("mouse 1000 300 down", "mouse 100 300");
			Assert.False(InView(main, Play.Find("PlayerObject")));
			float away = T("CameraRig").position.x;
			play.Do("mouse 100 300 up", "wait 1");
			Assert.True(InView(main, Play.Find("PlayerObject")));
			Assert.InRange(T("CameraRig").position.x, 2.4f, away - 5);
			// over no collider the rig stays where the last hit left it
			play.Do("mouse 512 384 down", "mouse 0 767", "mouse 0 767 up", "wait 2", "mouse 512 384 down", "mouse 500 384");
			Vector3 held = T("CameraRig").position;
			play.Do("mouse 1023 767", "frames 3", "mouse 1023 767 up");
			Assert.Equal(held, T("CameraRig").position);
			Assert.False(play.Printed("Exception"));
		}
	}

	[Fact]
	public void TimerCountsDownAndTheGlowsFade()
	{
		using (Play play = new Play())
		{
			// a stat's glow (fadein): alpha falls over 0.6 s (18 frames), then rises over the next 0.6 s
			play.Do("load Gymworld1", "frames 12");
			tk2dSprite glow = Play.Find("fatGlow").GetComponent<tk2dSprite>();
			Near(1 - 12 / 18f, glow.color.a, 0.06f);
			play.Do("frames 18");
			Near(12 / 18f, glow.color.a, 0.06f);

			// the battle's timer (LBUIManager.startTimer) counts a minute down and holds at 00:00
			play.Do("send Code startTimer", "wait 1");
			Assert.Equal("00:59", play.Print("Timer Timer timerDisplay.text"));
			play.Do("wait 61");
			Assert.Equal("00:00", play.Print("Timer Timer timerDisplay.text"));
			Assert.False(play.Printed("Exception"));
		}
	}

	[Fact]
	public void SceneBehavioursSpinBobFlyLogAndGoBack()
	{
		using (Play play = new Play())
		{
			play.Do("wait 4", "send BaseFloor loginToFacebook", "frames 3");
			Near(330, T("ActivityIndicator").eulerAngles.z);
			Near(-2221.024f, T("TransparentBg(Clone)").position.z);
			play.Do("send BaseFloor isFacebookLoggedIn false", "frames 1");
			Assert.Null(Play.Find("ActivityIndicator"));
			Assert.Null(Play.Find("TransparentBg(Clone)"));

			// Back, in the loading scene, loads Gymworld<n>
			play.Do("load LoadingScene", "gui Back", "frames 1");
			Assert.Equal("Gymworld1", Application.loadedLevelName);

			// the gym's scene objects, 3 frames in: the coin particle flies 800 a second to the
			// coins at (-512, -384) and goes; the marker 5 over the player sinks 0.8 a second for
			// 17 frames, then rises for 33, turning 20 degrees a second
			play.Do("frames 2");
			Transform marker = T("PlayerMarker");
			Near(-512 * 3 * 800 / 30f / 640, T("particleobj").position.x);
			// as far from the coins, but beyond them, farther from the world's origin: it flies on
			Vector3 coins = Play.Find("particleobj").GetComponent<MoveParticle>().targettoMove.transform.position;
			T("particleobj").position = coins * 2 - T("particleobj").position;
			play.Do("frames 14");
			Assert.NotNull(Play.Find("particleobj"));
			Near(5 - 17 * 0.8f / 30, marker.position.y);
			play.Do("frames 33");
			Assert.Null(Play.Find("particleobj"));
			Near(5 + 16 * 0.8f / 30, marker.position.y);
			Near(20 * 50 / 30f, marker.eulerAngles.y);

			// a touch logs when it begins on a collider (the floor)
			play.Do("touch moved 512 384", "touch none");
			Assert.False(play.Printed("touch detedte"));
			play.Do("touch began 512 384", "touch none");
			Assert.True(play.Printed("touch detedte"));

			// the chat spinner turns 10 degrees a frame over its overlay, and takes it along
			play.Do("send BaseFloor loadChatActivityIndicator", "frames 5");
			Near(310, T("ActivityIndicatorChat").eulerAngles.z);
			Near(368.2f, T("TransparentBgChat(Clone)").position.x);
			play.Do("send BaseFloor stopChatActivityIndicator", "frames 1");
			Assert.Null(Play.Find("TransparentBgChat(Clone)"));
			Assert.False(play.Printed("Exception"));
		}
	}
}
