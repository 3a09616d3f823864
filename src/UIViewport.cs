/*
 * Fits this camera's viewport, in every LateUpdate, to the screen rectangle between topLeft and
 * bottomRight as seen by sourceCamera. It scales the orthographic size with the rectangle's
 * height, and does nothing while either corner is unset.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
[ExecuteInEditMode]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
public class UIViewport : MonoBehaviour
{
    public Camera sourceCamera;

    public Transform topLeft;

    public Transform bottomRight;

    public float fullSize = 1f;

    private Camera mCam;

    private void Start()
    {
        this.mCam = base.camera;

        if (this.sourceCamera == null)
        {
            // Falls back to the camera tagged MainCamera, which is null when no camera has that
            // tag.
            this.sourceCamera = Camera.main;
        }
    }

    private void LateUpdate()
    {
        if (this.topLeft != null && this.bottomRight != null)
        {
            Vector3 tl = this.sourceCamera.WorldToScreenPoint(this.topLeft.position);
            Vector3 br = this.sourceCamera.WorldToScreenPoint(this.bottomRight.position);
            // Builds the rect in normalized 0–1 screen units, with y growing upward. Example:
            // tl=(100,500), br=(300,200) on a 400x600 screen gives (0.25, 0.333, 0.5, 0.5).
            Rect rect = new Rect(tl.x / Screen.width, br.y / Screen.height, (br.x - tl.x) / Screen.width, (tl.y - br.y) / Screen.height);
            // With fullSize 1 and a rect height of 0.5, the orthographic size becomes 0.5.
            float size = this.fullSize * rect.height;

            // Writes to the camera only when the value differs from the current one.
            if (rect != this.mCam.rect)
            {
                this.mCam.rect = rect;
            }

            if (this.mCam.orthographicSize != size)
            {
                this.mCam.orthographicSize = size;
            }
        }
    }
}
