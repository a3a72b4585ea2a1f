// Stand-in for UnityEngine.Camera: projection matrix and the main camera lookup.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        [SerializeField] private Matrix4x4 _projectionMatrix = Matrix4x4.Perspective(60, 16f / 9f, 0.3f, 1000);

        public Matrix4x4 projectionMatrix { get => _projectionMatrix; set => _projectionMatrix = value; }

        // The first active enabled camera on an object tagged "MainCamera".
        public static Camera main
        {
            get
            {
                foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
                {
                    Camera camera = go.GetComponent<Camera>();
                    if (camera != null && camera.isActiveAndEnabled)
                    {
                        return camera;
                    }
                }
                return null;
            }
        }
    }
}
