/*
 * Checks the views the Game scene sets up: the desktop camera framing the table, CameraSwitch
 * cycling its objects and showing the active one's name, billboards turned towards the headset
 * eye, and ResetView recentring the eye while keeping a single instance.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ViewTests : EngineTest
{
    static float Width()
    {
        // The visible width is the distance between the frustum's right and left planes, taken
        // from the projection matrix.
        FrustumPlanes planes = Get<Camera>("DesktopCamera").projectionMatrix.decomposeProjection;
        return planes.right - planes.left;
    }

    [Fact]
    public void DesktopCameraFitsTheTable()
    {
        Load("Game");
        Bounds table = Get<MeshRenderer>("TableFloors").bounds;
        Vector3 offset = SceneKit.Objects["DesktopCamera"].transform.position - table.center;
        // m32 is 0 for an orthographic projection, where a perspective one has -1.
        Assert.Equal(0, Get<Camera>("DesktopCamera").projectionMatrix.m32);
        // The camera sits 2 units from the table centre, 60° above it and behind it along -z.
        Assert.True(Vector3.Distance(offset, new Vector3(0, Mathf.Sin(Mathf.PI / 3), -0.5f) * 2) < 1e-3f);
        float width = Width();
        Assert.True(width >= table.size.x);
        Get<Slider>("RadiusMin").value = 0.8f;
        Engine.Step();
        Assert.True(Width() > width);
    }

    [Fact]
    public void CameraSwitchCyclesAndShowsTheName()
    {
        // The holder starts inactive so the fields are set before CameraSwitch's Awake and
        // OnEnable run on activation.
        var holder = new GameObject("Switch");
        holder.SetActive(false);
        var cameras = new[] { new GameObject("A"), new GameObject("B"), new GameObject("C") };
        var text = new GameObject("Name").AddComponent<Text>();
        SceneKit.Add<CameraSwitch>(holder, ("objects", cameras), ("text", text));
        holder.SetActive(true);
        Assert.Equal("A", text.text);
        // From A the switch steps to B, then C, then wraps back to A, with only the named camera
        // active.
        foreach (int i in new[] { 1, 2, 0 })
        {
            holder.GetComponent<CameraSwitch>().NextCamera();
            Assert.Equal(cameras[i].name, text.text);
            Assert.All(cameras, c => Assert.Equal(c == cameras[i], c.activeSelf));
        }
    }

    [Fact]
    public void BillboardsFaceTheHeadset()
    {
        Load("Game");
        Vector3 eye = SceneKit.Objects["Camera (eye)"].transform.position;
        Billboard[] boards = Object.FindObjectsOfType<Billboard>();
        Assert.NotEmpty(boards);
        Assert.All(boards, b => Assert.True(Vector3.Angle(b.transform.forward, eye - b.transform.position) < 0.1f));
    }

    [Fact]
    public void ResetViewUndoesTheHeadsetYaw()
    {
        Time.timeScale = 0;
        Load("Game");
        Transform eye = SceneKit.Objects["Camera (eye)"].transform;
        void Recentred(float pitch)
        {
            // Recentred means the eye looks along z, stands over the origin at height 1.2 and
            // keeps the given pitch, since forward.y equals minus its sine.
            Assert.True(Mathf.Abs(eye.forward.x) < 1e-3f && Mathf.Abs(eye.position.x) < 1e-3f && Mathf.Abs(eye.position.z) < 1e-3f);
            Assert.Equal(-Mathf.Sin(pitch * Mathf.Deg2Rad), eye.forward.y, 3);
            Assert.Equal(1.2f, eye.position.y, 3);
        }
        Engine.Run(0.9f);
        Assert.NotEqual(0, eye.position.x, 3);
        Engine.Run(0.2f);
        Recentred(0);
        // Each key undoes the 50° yaw and the sideways move within one step, while the 10° pitch
        // stays.
        foreach (string key in new[] { "c", "joystick button 7" })
        {
            eye.localRotation = Quaternion.Euler(10, 50, 0);
            eye.localPosition += new Vector3(0.3f, 0, 0.2f);
            Input.Press(key);
            Engine.Step();
            Recentred(10);
            Input.Release(key);
        }
        var second = SceneKit.Add<ResetView>(new GameObject("Second"));
        Engine.Step();
        // The extra ResetView is destroyed, which Unity's == null reports, and the scene's own
        // ResetView remains the instance.
        Assert.True(second == null);
        Assert.Equal(SceneKit.Get<ResetView>("ResetView"), ResetView.instance);
    }
}
