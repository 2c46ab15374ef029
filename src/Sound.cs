/*
 * Plays looping background music and one-shot effects from clips assigned on the component,
 * through two AudioSources it adds to its own GameObject in Awake. Music and effects are gated by
 * the BGM and SoundFX flags of the global config, read through GVar, so Singleton must have loaded
 * the config before any play call. Each named Play method only passes its clip to PlayFX.
 */
using UnityEngine;

public class Sound : MonoBehaviour
{
	public AudioClip BGM;

	public AudioClip Attack;
	public AudioClip Boss;
	public AudioClip Click;
	public AudioClip Coin;
	public AudioClip Dash;
	public AudioClip Dead;
	public AudioClip Door;
	public AudioClip Eat;
	public AudioClip Equip;
	public AudioClip Heal;
	public AudioClip Inventory;
	public AudioClip Miss;
	public AudioClip Move;
	public AudioClip Poison;
	public AudioClip Positive;
	public AudioClip Throw;
	public AudioClip Up1;
	public AudioClip Win;

	/// <summary>
	/// m_bgm holds the looping music at half volume; m_fx plays effects with PlayOneShot so they
	/// can overlap.
	/// </summary>
	AudioSource m_bgm;
	AudioSource m_fx;

	//---------------------------------------------------

	void Awake()
	{
		m_bgm = gameObject.AddComponent<AudioSource>();
		m_fx = gameObject.AddComponent<AudioSource>();
	}

	public void PlayBGM()
	{
		if (!GVar.Config.BGM)
			return;

		// 재생 중.
		if (m_bgm.isPlaying)
			return;

		m_bgm.volume = 0.5f;
		m_bgm.clip = BGM;
		m_bgm.loop = true;

		m_bgm.Play();
	}

	/// <summary>
	/// The config flag is untouched, so a later PlayBGM resumes only if Config.BGM is still true.
	/// </summary>
	public void StopBGM()
	{
		// 재생 중.
		if (m_bgm.isPlaying)
		{
			m_bgm.Stop();
		}
	}

	public void PlayAttack() { PlayFX(Attack); }
	public void PlayBoss() { PlayFX(Boss); }
	/// <summary>
	/// force lets the click play even with SoundFX off.
	/// </summary>
	public void PlayClick(bool force = false) { PlayFX(Click, force); }
	public void PlayCoin() { PlayFX(Coin); }
	public void PlayDash() { PlayFX(Dash); }
	public void PlayDead() { PlayFX(Dead); }
	public void PlayDoor() { PlayFX(Door); }
	public void PlayEat() { PlayFX(Eat); }
	public void PlayEquip() { PlayFX(Equip); }
	public void PlayHeal() { PlayFX(Heal); }
	public void PlayInventory() { PlayFX(Inventory); }
	public void PlayMiss() { PlayFX(Miss); }
	public void PlayMove() { PlayFX(Move); }
	public void PlayPoison() { PlayFX(Poison); }
	public void PlayPositive() { PlayFX(Positive); }
	public void PlayThrow() { PlayFX(Throw); }
	public void PlayUp1() { PlayFX(Up1); }
	public void PlayWin() { PlayFX(Win); }

	public void PlayFX(AudioClip clip, bool force = false)
	{
		// A false SoundFX silences new effects unless force is true.
		if (!GVar.Config.SoundFX && !force)
			return;

		// 중첩해서 재생한다.
		m_fx.PlayOneShot(clip);
	}
}
