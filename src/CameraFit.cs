/*
 * Keeps an orthographic projection fitted around a mesh renderer's bounds. Awake reads the near
 * and far planes, the aspect ratio and the pitch angle once, from the starting projection and
 * rotation. Each frame, Update places the camera at a fixed distance from the bounds centre along
 * that pitch. It then rebuilds an orthographic matrix sized for either the mesh width or its
 * projected depth, whichever needs more room. Rotating the camera after Awake does not change the
 * pitch used.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class CameraFit : MonoBehaviour
{
    /// <summary>
    /// The offset on each side of the fitted mesh
    /// </summary>
    [SerializeField]
    [Tooltip("The offset on each side of the fitted mesh")]
    public Vector3 Offset = new Vector3(0, 0, 0);

    /// <summary>
    /// The mesh to fit on plane x and z
    /// </summary>
    [SerializeField]
    [Tooltip("The mesh to fit on plane x and z")]
    public MeshRenderer _meshToFit;

    private Camera _camera;

    private float _zNear;
    private float _zFar;
    private float _aspectRatio;
    private float _distanceFromCenter = 2f;
    private float _xAngle;

    private void Awake()
    {
        _camera = GetComponent<Camera>();

        FrustumPlanes frustumPlanes = _camera.projectionMatrix.decomposeProjection;
        _zNear = frustumPlanes.zNear;
        _zFar = frustumPlanes.zFar;
        // Width over height of the frustum; for example, left -1.6, right 1.6, bottom -0.9, top
        // 0.9 gives 3.2 / 1.8 ≈ 1.78.
        _aspectRatio = (frustumPlanes.right - frustumPlanes.left) / (frustumPlanes.top - frustumPlanes.bottom);
        _xAngle = transform.rotation.eulerAngles.x * Mathf.Deg2Rad;
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (_meshToFit == null)
        {
            return;
        }

        Vector3 pos = _meshToFit.bounds.center;
        // The offset lies in the YZ plane: with a 30° pitch and distance 2, the camera sits 1
        // above and about 1.73 behind the centre.
        transform.position = pos + new Vector3(0, Mathf.Sin(_xAngle), -Mathf.Cos(_xAngle)) * _distanceFromCenter;

        float meshWidth = _meshToFit.bounds.extents.x * 2.0f + Offset.x * 2;
        // Height needed to show the full padded width at this aspect ratio.
        float meshHeight = meshWidth / _aspectRatio;

        Vector3 front = _meshToFit.bounds.center;
        front.z -= _meshToFit.bounds.extents.z + Offset.z;
        front.z -= _meshToFit.bounds.extents.y + Offset.y;

        Vector3 back = _meshToFit.bounds.center;
        back.z += _meshToFit.bounds.extents.z + Offset.z;
        back.z += _meshToFit.bounds.extents.y + Offset.y;

        Vector3 wideDiff = transform.position - pos;

        // Projecting both ends onto the plane perpendicular to the view offset gives the depth
        // span as seen from the camera's direction.
        float meshDepth = Vector3.Distance(Vector3.ProjectOnPlane(front, wideDiff), Vector3.ProjectOnPlane(back, wideDiff));
        float totalWidth = _aspectRatio * meshDepth;

        float finalWith;
        float finalHeight;

        // Keeps the larger of the two fits, so both the width and the projected depth stay inside
        // the view.
        if (meshWidth > totalWidth)
        {
            finalWith = meshWidth;
            finalHeight = meshHeight;
        }
        else
        {
            finalWith = totalWidth;
            finalHeight = meshDepth;
        }

        // The near and far planes keep the values read in Awake.
        _camera.projectionMatrix = Matrix4x4.Ortho(-finalWith / 2, finalWith / 2, -finalHeight / 2, finalHeight / 2, _zNear, _zFar);
    }

    public void OnDrawGizmos()
    {
        if (_meshToFit != null)
        {
            Vector3 pos = _meshToFit.bounds.center;

            Gizmos.DrawCube(pos, new Vector3(0.2f, 0.2f, 0.2f));

            Gizmos.DrawLine(pos, pos + new Vector3(0, Mathf.Sin(_xAngle), -Mathf.Cos(_xAngle)) * _distanceFromCenter);
        }
    }
}
