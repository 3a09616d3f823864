/*
 * A dart in flight: Shoot stores the ray hit, aims the dart at OffsetPoint and sets running, and
 * FixedUpdate then moves it from DartStartPoint to OffsetPoint. On arrival it either bounces and
 * drops, scoring zero for the current player, or parses the struck collider's name into a
 * multiplier and points and reports them. The running and falling flags select the phase, so
 * nothing moves until Shoot has been called.
 */
using System;
using UnityEngine;

public class Dart : MonoBehaviour
{
	private GameManager gameManager;
	private DartsManager dartsManager;

	private bool running;
	private bool falling;

	private float throwPos;
	private float fallCounter;

	private RaycastHit hit;

	/// <summary>
	/// Degrees per second about each axis while falling, scaled by Time.deltaTime on every step.
	/// </summary>
	private Vector3 fallRotation = new Vector3(800, 100, 300);
	private Vector3 endFall;

	void Awake()
	{
		gameManager = GameManager.Instance;
		dartsManager = gameManager.GameplayManager.DartsManager;
		// Kept hidden at the start point until Shoot makes it visible.
		renderer.enabled = false;
	}

	void Start()
	{
		EZReplayManager.mark4Recording(gameObject, false);
	}
	void FixedUpdate ()
	{
		if (running)
		{
			Running();
		}
		else if (falling)
		{
			Falling();
		}
	}

	/// <summary>
	/// Mètode invocat en fase Running
	/// </summary>
	private void Running()
	{
		if (throwPos < 1)
		{
			// throwPos grows by FIRE_STRENGTH times the step time, so with a strength of 2 and
			// 0.02 s steps it gains 0.04 each step and reaches 1 after 25 steps.
			throwPos += Constants.FIRE_STRENGTH * Time.deltaTime;
			transform.position = Vector3.Lerp(dartsManager.DartStartPoint.position, dartsManager.OffsetPoint.position, throwPos);
		}
		else
		{
			// Snaps to the exact end point, because the last Lerp step may fall short of it.
			transform.position = dartsManager.OffsetPoint.transform.position;
			running = false;

			if (CheckDartsNear())
			{
				falling = true;
				// The drop target is two units straight below OffsetPoint.
				endFall = new Vector3(dartsManager.OffsetPoint.transform.position.x, dartsManager.OffsetPoint.transform.position.y - 2, dartsManager.OffsetPoint.transform.position.z);
				gameManager.GameplayManager.PlayersManager.ActualPlayer.DartCollided(0, 0);
			}
			else
			{
				// A name such as "X1_50" splits into ["X1","50"], giving multiplier 1 and 50
				// points. A name with no underscore scores 0 and 0.
				string[] zone = hit.collider.gameObject.name.Split(new char[]{'_'});
				int multiplicator = CheckMultiplicator(zone);
				int points = CheckPoints(zone);
				gameManager.GameplayManager.PlayersManager.ActualPlayer.DartCollided(multiplicator, points);
				NGUITools.PlaySound(gameManager.GameplayManager.SoundBank.DardoClava);
			}

		}
	}

	/// <summary>
	/// Mètode invocat en fase Falling
	/// </summary>
	private void Falling()
	{
		if (fallCounter < 1)
		{
			fallCounter += Constants.FALL_STRENGTH * Time.deltaTime;
			// The Lerp starts from OffsetPoint's current position, not from where the dart
			// stopped.
			transform.position = Vector3.Lerp(dartsManager.OffsetPoint.transform.position, endFall, fallCounter);
			transform.Rotate(fallRotation.x * Time.deltaTime, fallRotation.y * Time.deltaTime, fallRotation.z * Time.deltaTime);
		}
		else
		{
			transform.position = endFall;
			falling = false;
		}
	}

	/// <summary>
	/// Mètode que executa el llançament
	/// </summary>
	/// <param name="hit">Punt de col·lissió</param>
	public void Shoot(RaycastHit hit)
	{
		this.hit = hit;
		running = true;
		renderer.enabled = true;

		// Adds a random roll about the dart's own z axis after aiming it at OffsetPoint.
		float angle = UnityEngine.Random.Range(0.0f, 360.0f);
		transform.LookAt(dartsManager.OffsetPoint.position);
		transform.Rotate(new Vector3(0, 0, angle));
		NGUITools.PlaySound(gameManager.GameplayManager.SoundBank.DardoLanza);
	}

	private int CheckMultiplicator(string[] zone)
	{
		int mult = 0;
		if (zone.Length > 1)
		{
			// Drops the first character and parses the rest, so int.Parse throws FormatException
			// if that remainder is not a number.
			mult = int.Parse(zone[0].Substring(1));
		}
		else
		{
			mult = 0;
		}
		return mult;
	}
	
	private int CheckPoints(string[] zone)
	{

		int points = 0;
		if (zone.Length > 1)
		{
			points = int.Parse(zone[1]);
		}
		else
		{
			points = 0;
		}		
		return points;

	}

	private bool CheckDartsNear()
	{
		bool bounce = false;
		
		// At least two colliders within 0.005 units of OffsetPoint count as a crowded spot, and
		// the dart's own collider may be one of them.
		Collider[] hitColliders = Physics.OverlapSphere(dartsManager.OffsetPoint.position, 0.005f);
		
		if (hitColliders.Length > 1)
		{
			// Range over ints returns 0 to 99, so the bounce chance is PERCENTAGE_FAIL percent; a
			// value of 20 bounces one throw in five.
			int porcentaje = UnityEngine.Random.Range(0, 100);

			if (porcentaje < Constants.PERCENTAGE_FAIL)
			{
				bounce = true;
			}
			else
			{
				DoRotation(hitColliders);
			}
		}

		return bounce;
	}

	private void DoRotation(Collider[] colliders)
	{
		for (int i = 0; i < colliders.Length; i++)
		{
			Collider c = colliders[i];
			// Skips the dart itself and turns every other nearby object by 4 degrees about its
			// local y axis.
			if (c.gameObject != gameObject)
			{
				c.gameObject.transform.Rotate(new Vector3(0, 4, 0));
			}
		}
	}
}
