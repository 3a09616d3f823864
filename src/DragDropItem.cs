/*
 * Lets an NGUI widget be dragged between DragDropContainer slots and grids. Pressing the item
 * disables its collider. Dragging reparents the item under DragDropRoot and moves it by the touch
 * delta. On release, Drop reads the collider last hit by UICamera and moves the item into a free
 * matching container, or snaps it back to its current one. Each drop then repositions the grids
 * and sends CheckSlots to the player selection menu.
 */
using UnityEngine;

public class DragDropItem : MonoBehaviour {

    public string Name;
    public bool Mii = true;
	private Transform mTrans;
	/// <summary>
	/// The grid the item sat in at Awake; UpdateTable repositions it after every drop, as well as
	/// any grid above the item's new place.
	/// </summary>
	private Transform mGrid;
    //Container inicial
    private Transform mParent;
    //Container actual
    private DragDropContainer actualContainer;
	private bool mIsDragging;

    void Awake()
    {
       mTrans = transform;
       mGrid = mTrans.parent;

       if(Mii) {
            actualContainer = GameObject.Find("GridMii").GetComponent<DragDropContainer>();
        }
       else {
            actualContainer = GameObject.Find("GridBasic").GetComponent<DragDropContainer>();
       }

       // mParent is where a rejected drop returns the item; it follows actualContainer on each
       // accepted move.
       mParent = actualContainer.gameObject.transform;
    }

	void UpdateTable () {
        UIGrid grid1 = NGUITools.FindInParents<UIGrid>(gameObject);
        if (grid1 != null) grid1.Reposition();
        UIGrid grid2 = NGUITools.FindInParents<UIGrid>(mGrid.gameObject);
        if (grid2 != null) grid2.Reposition();
	}

    void Drop ()
    {
        Collider c = UICamera.lastHit.collider;
        DragDropContainer ddc = (c != null) ? NGUITools.FindInParents<DragDropContainer>(c.gameObject) : null;

        if (ddc != null && ddc.Free) {

             // A slot is marked taken and the item scales to 0.8. The grid branches below use 0.6
             // and never clear the target's Free flag, so a grid can hold many items.
             if (ddc.Slot) {
                //Liberar el slot actual
                actualContainer.Free = true;
                ddc.Free = false;
                actualContainer = ddc;
                mParent = ddc.transform;
                mTrans.parent = ddc.transform;
                mTrans.localPosition = Vector3.zero;
                transform.localScale = new Vector3(0.8f, 0.8f, 1);
            }
            else {
                if (Mii) {
                    if(ddc.MiiContainer) {
                        //Liberar el slot actual
                        actualContainer.Free = true;
                        actualContainer = ddc;
                        mParent = ddc.transform;
                        mTrans.parent = ddc.transform;
                        mTrans.localPosition = Vector3.zero;
                        transform.localScale = new Vector3(0.6f, 0.6f, 1);
                    }
                    else {
                        mTrans.parent = mParent;
                        mTrans.localPosition = Vector3.zero;
                    }
                }
                else {
                    if(!ddc.MiiContainer) {
                        //Liberar el slot actual
                        actualContainer.Free = true;
                        actualContainer = ddc;
                        mParent = ddc.transform;
                        mTrans.parent = ddc.transform;
                        mTrans.localPosition = Vector3.zero;
                        transform.localScale = new Vector3(0.6f, 0.6f, 1);
                    }
                    else {
                        mTrans.parent = mParent;
                        mTrans.localPosition = Vector3.zero;
                    }
                }
            }
        }
        else {
            mTrans.parent = mParent;
            mTrans.localPosition = Vector3.zero;
        }

        UpdateTable();
        GameManager.Instance.MainMenuManager.PlayerSelectionMenu.SendMessage("CheckSlots", SendMessageOptions.RequireReceiver);
        NGUITools.MarkParentAsChanged(gameObject);
    }

    void OnDrag(Vector2 delta)
    {
        // NGUI touch IDs above -2 cover touches and the left mouse button (-1), but not right or
        // middle clicks.
        if (enabled && UICamera.currentTouchID > -2)
        {
	        if (!mIsDragging)
            {
		        mIsDragging = true;
		        mTrans.parent = DragDropRoot.root;
		        Vector3 pos = mTrans.localPosition;
		        pos.z = 0f;
		        mTrans.localPosition = pos;
		        NGUITools.MarkParentAsChanged(gameObject);
	        }
	        else mTrans.localPosition += (Vector3)delta * VariableResolution();
        }
    }

    void OnPress(bool isPressed)
	{
		if (enabled) {
			mIsDragging = false;
			Collider c = collider;
			// Disabling the collider while held lets UICamera.lastHit find the container under the
			// item at release.
			if (c != null) c.enabled = !isPressed;

			if (!isPressed) Drop();
		}
	}

    float VariableResolution()
    {
        // On a 640 pixel wide screen this gives 2, so each pixel dragged moves the item 2 local
        // units.
        return 1280f / Screen.width;
    }
}
