using UnityEngine;

/// <summary>
/// The BGM on "EternalObjects": its AudioSource plays the music, and volume is the BGM's own
/// volume, which SoundManager sets from the saved value.
/// </summary>
public class BGM : MonoBehaviour {
    public float volume = 0.5f;
}
