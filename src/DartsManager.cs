/*
 * Spawns darts at DartStartPoint, tinted by the current player's number, and destroys every object
 * tagged "Dart". It also exposes the object found by name in Awake as DartboardCenter. Dart reads
 * DartStartPoint and OffsetPoint from this manager.
 */
using System;
using UnityEngine;

public class DartsManager : MonoBehaviour
{
	public GameObject DartPrefab;
	public Transform DartStartPoint;
	public Transform TargetPoint;
	public Transform OffsetPoint;

	private GameObject dartboardCenter;

	private GameManager gameManager;
	void Awake()
	{
		this.gameManager = GameManager.Instance;
		// GameObject.Find returns null when no active object has this name, and the setter can
		// replace the result.
		dartboardCenter = GameObject.Find("X1_50");
	}

	public GameObject GetDart()
	{
		GameObject go = Instantiate(DartPrefab, DartStartPoint.transform.position, DartStartPoint.transform.rotation) as GameObject;
		foreach (Material material in go.renderer.materials)
		{
			// Only the instanced material with exactly this name is tinted. A player number
			// outside 1 to 4 leaves its colour unchanged.
			if (material.name.Equals("lambert12 (Instance)"))
			{
				switch(gameManager.GameplayManager.PlayersManager.ActualPlayer.NumPlayer)
				{
				case 1:
					material.color = Color.red;
					break;
				case 2:
					material.color = Color.blue;
					break;
				case 3:
					material.color = Color.yellow;
					break;
				case 4:
					material.color = Color.green;
					break;
				}
			}
		}
		return go;
	}

	/// <summary>
	/// Borra los dardos
	/// </summary>
	public void CleanDartBoard()
	{
		GameObject[] darts = GameObject.FindGameObjectsWithTag("Dart");
		foreach (GameObject dart in darts)
		{
			// Destroy is deferred until the end of the frame, so the darts still exist during the
			// rest of this update.
			Destroy(dart);
		}
	}

	public GameObject DartboardCenter {
		get {
			return dartboardCenter;
		}
		set {
			dartboardCenter = value;
		}
	}

}
