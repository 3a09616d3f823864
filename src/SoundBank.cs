using UnityEngine;

/// <summary>
/// The scene's audio clips, found by the object name "SoundBank"; the arrays hold variants played at
/// random.
/// </summary>
public class SoundBank : MonoBehaviour
{
	public AudioClip SplashSound;
	public AudioClip MainTheme;
	public AudioClip Result;
	public AudioClip ArcadeGood;
	public AudioClip ArcadeBad;
	public AudioClip ChangeTurn;
	public AudioClip DardoLanza;
	public AudioClip DardoClava;
	public AudioClip[] DartsUp;
	public AudioClip[] Winner;
	public AudioClip[] Busted;
	public AudioClip[] DoubleIn;
	public AudioClip[] DoubleOut;
	public AudioClip[] Double;
	public AudioClip[] Triple;
	public AudioClip[] Fail;
	public AudioClip[] Bull;
	public AudioClip[] BullEye;
}
