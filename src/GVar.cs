/*
 * Static shortcuts to the components held by the Singleton instance, plus a network check. Each
 * getter dereferences Singleton.Get(), so reading any of them before Singleton.Init has created
 * the instance throws a NullReferenceException.
 */
using UnityEngine;

public static class GVar
{
	//-------------------------------------------------------

	public static bool internet
	{
		get
		{
			// Any reachability other than NotReachable, carrier data or local network, counts as
			// online.
			return Application.internetReachability != NetworkReachability.NotReachable;
		}
	}

	public static GlobalConfig Config
	{
		get
		{
			return Singleton.Get().Config;
		}
	}

	public static KeyEventDispatcher KeyEvent
	{
		get
		{
			return Singleton.Get().KeyEvent;
		}
	}

	public static InApp InApp
	{
		get
		{
			return Singleton.Get().InApp;
		}
	}

	public static UnityAdManager Ads
	{
		get
		{
			return Singleton.Get().Ads;
		}
	}

	public static GameService GS
	{
		get
		{
			return Singleton.Get().GS;
		}
	}

	public static DataLoader Data
	{
		get
		{
			return Singleton.Get().GameData;
		}
	}

	public static Sound Sound
	{
		get
		{
			return Singleton.Get().Sound;
		}
	}

	public static GameInstance Game
	{
		get
		{
			return Singleton.Get().GameInstance;
		}
	}
}
