/*
 * BGM volume lives in two places. mBGM.volume is the chosen level; the AudioSource volume is what
 * is heard. UpdateBGMVolume sets the AudioSource to that level, or to 0 when BGM is off in
 * PlayerOption or the player's sound is muted. SetBGMVolume only stores the level, so
 * UpdateBGMVolume or Play(BGM_TRACK) must follow before the change is heard.
 */
using UnityEngine;

namespace EvvaRio
{
	// 効果音の種類
	public enum SE_TRACK
	{
		OK,
		NOT_PLAY,
	}

	// BGMの種類
	public enum BGM_TRACK
	{
		TITLE,
	}

	/// <summary>
	/// サウンド管理クラス. 音量はGameDataが保存し、Awake前に設定されることもある.
	/// </summary>
	public class SoundManager : EL_Singleton<SoundManager>
	{
		public BGM mBGM;				// BGM（音量と再生するAudioSourceを持つ）
		public AudioSource mSESource;	// 効果音を鳴らすAudioSource
		public AudioClip[] mBGMClips;	// BGM_TRACKの順
		public AudioClip[] mSEClips;	// SE_TRACKの順

		private float mSEVolume = 1.0f;

		public void SetBGMVolume(float iVolume)
		{
			mBGM.volume = iVolume;
		}

		public float GetBGMVolume()
		{
			return mBGM.volume;
		}

		public void SetSEVolume(float iVolume)
		{
			mSEVolume = iVolume;
		}

		public float GetSEVolume()
		{
			return mSEVolume;
		}

		// 効果音を再生（効果音が無効かミュートなら鳴らさない）
		public void Play(SE_TRACK iTrack)
		{
			if (!PlayerOption.GetInstance().mSE || !Player.GetPlayer().GetIsSoundPlay()) return;
			mSESource.volume = mSEVolume;
			// The enum value is the array index, so mSEClips must follow SE_TRACK order.
			mSESource.clip = mSEClips[(int)iTrack];
			mSESource.Play();
		}

		// BGMを再生（同じ曲が流れていれば始めからにしない）
		public void Play(BGM_TRACK iTrack)
		{
			AudioSource lSource = mBGM.GetComponent<AudioSource>();
			if (lSource.clip != mBGMClips[(int)iTrack])
			{
				lSource.clip = mBGMClips[(int)iTrack];
				lSource.loop = true;
				lSource.Play();
			}
			UpdateBGMVolume();
		}

		// BGMの有効フラグとプレイヤーのミュートを音量に反映
		public void UpdateBGMVolume()
		{
			mBGM.GetComponent<AudioSource>().volume = PlayerOption.GetInstance().mBGM && Player.GetPlayer().GetIsSoundPlay() ? mBGM.volume : 0.0f;
		}

		// 初期化
		protected override void Initialize()
		{
			UpdateBGMVolume();
		}
	}
}
