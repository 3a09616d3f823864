using UnityEngine;

/// <summary>
/// Where a figure can be dropped: a grid of figures (MiiContainer tells which kind) or a name slot,
/// which holds one figure while it is not Free.
/// </summary>
public class DragDropContainer : MonoBehaviour
{
	public bool Free = true;
	public bool Slot;
	public bool MiiContainer;
}
