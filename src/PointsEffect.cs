/*
 * Shows the score popup for one throw. Initialize sets the label's text and scale, plays a random
 * clip from the matching SoundBank array, and schedules OnFinished to destroy the object a second
 * later. The checks run in order: busted, double, triple, then single 0, 25 and 50; any other
 * single hit shows its plain number without sound. Awake must run before Initialize so the UILabel
 * is found.
 */
using UnityEngine;

public class PointsEffect : MonoBehaviour
{
	GameManager gameManager;
	UILabel mLabel;

	private void Awake()
	{
		gameManager = GameManager.Instance;
		mLabel = GetComponent<UILabel>();
	}

	public void Initialize(int points, int multiplicator, bool doubleIn, bool doubleOut, bool busted)
	{
		transform.localScale = new Vector3(120, 120, 1f);

		if(busted)
		{
			mLabel.text = "BUSTED";
			int sound = Random.Range(0, gameManager.GameplayManager.SoundBank.Busted.Length);
			NGUITools.PlaySound(gameManager.GameplayManager.SoundBank.Busted[sound]);
		}
		else
		{
			// Doubles and triples show points times multiplicator, e.g. 20 with 3 shows TRIPLE and
			// 60. doubleIn wins when both double flags are set.
			if(multiplicator == 2)
			{
				if(doubleIn)
				{
					mLabel.text = "DOUBLE IN\n" + (points * multiplicator);
					int sound = Random.Range(0, gameManager.GameplayManager.SoundBank.DoubleIn.Length);
					NGUITools.PlaySound(gameManager.GameplayManager.SoundBank.DoubleIn[sound]);
				}
				else
				{
					if(doubleOut)
					{
						mLabel.text = "DOUBLE OUT\n" + (points * multiplicator);
						int sound = Random.Range(0, gameManager.GameplayManager.SoundBank.DoubleOut.Length);
						NGUITools.PlaySound(gameManager.GameplayManager.SoundBank.DoubleOut[sound]);
					}
					else
					{
						mLabel.text = "DOUBLE\n" + (points * multiplicator);
						int sound = Random.Range(0, gameManager.GameplayManager.SoundBank.Double.Length);
						NGUITools.PlaySound(gameManager.GameplayManager.SoundBank.Double[sound]);
					}
				}
			}
			else if(multiplicator == 3)
			{
				mLabel.text = "TRIPLE\n" + (points * multiplicator);
				int sound = Random.Range(0, gameManager.GameplayManager.SoundBank.Triple.Length);
				NGUITools.PlaySound(gameManager.GameplayManager.SoundBank.Triple[sound]);
			}
			else if(points == 0)
			{
				mLabel.text = "FAIL";
				int sound = Random.Range(0, gameManager.GameplayManager.SoundBank.Fail.Length);
				NGUITools.PlaySound(gameManager.GameplayManager.SoundBank.Fail[sound]);
			}
			else if(points == 25)
			{
				mLabel.text = "BULL\n" + points;
				int sound = Random.Range(0, gameManager.GameplayManager.SoundBank.Bull.Length);
				NGUITools.PlaySound(gameManager.GameplayManager.SoundBank.Bull[sound]);
			}
			else if(points == 50)
			{
				mLabel.text = "BULL EYE\n" + points;
				int sound = Random.Range(0, gameManager.GameplayManager.SoundBank.BullEye.Length);
				NGUITools.PlaySound(gameManager.GameplayManager.SoundBank.BullEye[sound]);
			}
			else
			{
				mLabel.text = points.ToString();
			}
		}

		// Invoke runs on scaled time, so a popup stays on screen while the game is paused.
		Invoke("OnFinished", 1f);
	}

	void OnFinished()
	{
		NGUITools.Destroy(gameObject);
	}
}
