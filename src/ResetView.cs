/*
 * Recenters a camera rig so the tracked camera faces the rig's zero heading and stands over the
 * world origin on the horizontal plane. It runs one realtime second after Start, on the C key or
 * joystick button 7, or through Recenter. A static instance keeps the first copy and removes any
 * later one.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ResetView : MonoBehaviour
{
    public static ResetView instance;

    [SerializeField]
    Transform steamCamera;
    [SerializeField]
    Transform cameraRig;

    void Awake()
    {
        if (instance == null)
            instance = this;
        else
        {
            // Destroy(this) removes only this component, not its GameObject.
            Destroy(this);
            return;
        }
    }

    void Start()
    {
        StartCoroutine(RecenterDelayed());
    }

    public IEnumerator RecenterDelayed()
    {
        yield return new WaitForSecondsRealtime(1.0f);
        StartCoroutine(CallRecenter());
    }

    public void Recenter()
    {
        StartCoroutine(CallRecenter());
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.C) || Input.GetKeyDown("joystick button 7"))
        {
            StartCoroutine(CallRecenter());
        }
    }

    public IEnumerator CallRecenter()
    {
        // Waiting until the end of the frame lets the camera pose for that frame settle before it
        // is read.
        yield return new WaitForEndOfFrame();

        ResetSeatedPos();
    }

    private void ResetSeatedPos()
    {

        if (steamCamera != null && cameraRig != null)
        {
            float angle_rotation = steamCamera.rotation.eulerAngles.y;
            cameraRig.Rotate(0.0f, -angle_rotation, 0.0f);

            Vector3 difference = steamCamera.position - cameraRig.position;
            float auxY = steamCamera.position.y;
            // If the camera moves with the rig, this places it at world x = z = 0 while keeping
            // its height.
            cameraRig.position = -difference + Vector3.up * auxY;
            Debug.Log("Seat recentered!");
        }
        else
        {
            Debug.Log("Error: SteamVR objects not found!");
        }
    }
}
