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
            this.sourceCamera = Camera.main;
        }
    }

    private void LateUpdate()
    {
        if (this.topLeft != null && this.bottomRight != null)
        {
            Vector3 a = this.sourceCamera.WorldToScreenPoint(this.topLeft.position);
            Vector3 b = this.sourceCamera.WorldToScreenPoint(this.bottomRight.position);
            // Builds the rect in normalized 0–1 screen units, with y growing upward. Example:
            // a=(100,500), b=(300,200) on a 400x600 screen gives (0.25, 0.333, 0.5, 0.5).
            Rect rect = new Rect(a.x / Screen.width, b.y / Screen.height, (b.x - a.x) / Screen.width, (a.y - b.y) / Screen.height);
            // Orthographic size follows the viewport height, so fullSize applies when the rect
            // covers the whole screen.
            float num = this.fullSize * rect.height;

            if (rect != this.mCam.rect)
            {
                this.mCam.rect = rect;
            }

            if (this.mCam.orthographicSize != num)
            {
                this.mCam.orthographicSize = num;
            }
        }
    }
}
