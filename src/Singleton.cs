/*
 * Creates, once, a persistent instance from the Prefabs/Common/_Singleton resource, sets frame
 * rate and resolution, then fetches and initializes the global components on that prefab in a
 * fixed order. Init must run before Get or any GVar property is used, since Get returns null until
 * then. IsReady is true only when in-app purchasing is valid, ads are ready and the player is
 * signed in.
 */
using UnityEngine;

public class Singleton : MonoBehaviour
{
	public static bool IsInitialized()
	{
		return s_instance != null;
	}

	public static void Init()
	{
		// Later calls do nothing once s_instance is set.
		if (!IsInitialized())
		{
			var go = Resources.Load<GameObject>("Prefabs/Common/_Singleton");
			var obj = GameObject.Instantiate(go);
			GameObject.DontDestroyOnLoad(obj);

			var singleton = obj.GetComponent<Singleton>();
			// Assigned before InitComponents, so component code reaching GVar during setup, such
			// as Sound.PlayBGM reading GVar.Config, finds the instance.
			s_instance = singleton;

			// global settings
			singleton.InitScreen();

			// components
			singleton.InitComponents();
		}
	}

	public static Singleton Get()
	{
		return s_instance;
	}

	public static bool IsReady()
	{
		if (!IsInitialized())
		{
			return false;
		}

		return s_instance.InApp.IsValid() && s_instance.Ads.IsReady() && s_instance.GS.IsSigned();
	}

	//-------------------------------------------------------

	private void InitComponents()
	{
		//---
		// Global.

		// 앱 설정.
		Config = GetComponent<GlobalConfig>();
		// Config must be loaded before Sound.PlayBGM below, which reads its BGM flag.
		Config.Load();

		// 입력 이벤트.
		KeyEvent = GetComponent<KeyEventDispatcher>();

		// 인앱 결제.
		InApp = GetComponent<InApp>();
		InApp.Initialize();

		// 광고
		Ads = GetComponent<UnityAdManager>();
		Ads.Initialize();

		// gs
		GS = GetComponent<GameService>();
		GS.Init();

		//---
		// Game.

		// 게임 바이너리 데이터.
		GameData = GetComponent<DataLoader>();
		GameData.Load();

		// 사운드 재생.
		Sound = GetComponent<Sound>();
		Sound.PlayBGM();

		// 게임 인스턴스 데이터.
		GameInstance = GetComponent<GameInstance>();
	}

	public GlobalConfig Config { get; private set; }
	public KeyEventDispatcher KeyEvent { get; private set; }
	public InApp InApp { get; private set; }
	public UnityAdManager Ads { get; private set; }
	public GameService GS { get; private set; }
	public DataLoader GameData { get; private set; }
	public Sound Sound { get; private set; }
	public GameInstance GameInstance { get; private set; }

	private static Singleton s_instance = null;

	/// <summary>
	/// Caps the frame rate at 30 and re-applies the current width and height in full screen with a
	/// preferred refresh rate of 30.
	/// </summary>
	private void InitScreen()
	{
		// 프레임.(30프레임)
		Application.targetFrameRate = 30;

		// 해상도.
		Screen.SetResolution(Screen.width, Screen.height, true, 30);
	}
}
