using UnityEngine;

/// <summary>
/// Attaching this script to an object will make it the root for Drag & Drop operations.
/// </summary>

public class DragDropRoot : MonoBehaviour
{
	/// <summary>
	/// Set by whichever DragDropRoot woke last; must exist before any figure is dragged.
	/// </summary>
	static public Transform root;

	void Awake ()
	{
		root = transform;
	}
}
