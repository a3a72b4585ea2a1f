/*
 * Exercises the visual effect scripts over simulated time: the fade's delay, pause, resume, jump
 * and cancel, and the floating star's rise and timed end. It also covers the death state that
 * destroys its object and the dissolve amount driven by a sine of time. The last tests check the
 * random grey tint given to listed renderers and particles that start when their object is
 * enabled.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class EffectTests : EngineTest
{
    static readonly Color Red = new Color(1, 0, 0);

    /// <summary>
    /// SceneKit.Add sets the named member, here sharedMaterial, so several renderers can point at
    /// one material object.
    /// </summary>
    static MeshRenderer Visual(string name, Material material) =>
        SceneKit.Add<MeshRenderer>(new GameObject(name), ("sharedMaterial", material));

    [Fact]
    public void FadeDelaysPausesJumpsAndCancels()
    {
        MeshRenderer renderer = Visual("Fade", new Material { color = Red });
        var fade = SceneKit.Add<FadeBehaviour>(renderer.gameObject, ("_delay", 0.5f), ("_timeToFade", 1f));
        float Alpha() => renderer.material.color.a;
        fade.Play();
        // 0.4 s is still inside the 0.5 s delay, so alpha stays at 1.
        Engine.Run(0.4f);
        Assert.Equal(1, Alpha());
        // Keeps the instance read now; once the fade has run, Unity's overloaded == reports it as
        // null, meaning it was destroyed and the renderer holds a new material.
        Material replaced = renderer.material;
        Engine.Run(0.6f);
        Assert.True(replaced == null);
        float paused = Alpha();
        // At 1.0 s the 0.5 s delay is over and half of the 1 s fade has run, so alpha is near 0.5.
        Assert.InRange(paused, 0.4f, 0.6f);
        fade.Pause();
        Engine.Run(0.5f);
        Assert.Equal(paused, Alpha());
        fade.Play(false);
        Engine.Run(0.8f);
        // After resuming, alpha must have fallen at least 0.2 below the paused value without
        // reaching 0.1, so the fade neither restarted from full nor finished.
        Assert.InRange(Alpha(), 0.1f, paused - 0.2f);
        fade.JumpToEnd();
        Assert.Equal(new Color(1, 0, 0, 0), renderer.material.color);
        fade.Cancel();
        // Cancel brings back the full red with alpha 1, after JumpToEnd had left alpha at 0.
        Assert.Equal(Red, renderer.material.color);
    }

    [Fact]
    public void StarFloatsInPlaceAndDeathStatesDestroyTheirObject()
    {
        Load("Game");
        Vector3 start = new Vector3(1, 2, 3);
        GameObject star = Object.Instantiate(SceneKit.Objects["GoodStar"], start, Quaternion.identity);
        float top = 0;
        for (int i = 0; i < 25; i++)
        {
            Engine.Step();
            top = Mathf.Max(top, star.transform.position.y - start.y);
        }
        // Over 25 frames the star must rise between 0.15 and just over 0.2, and it must end within
        // 0.001 of where it was placed.
        Assert.InRange(top, 0.15f, 0.2001f);
        Assert.True(Vector3.Distance(start, star.transform.position) < 1e-3f);
        // The star still exists 0.46 s later but is gone after 0.06 s more, pinning its
        // destruction to that window.
        Engine.Run(0.46f);
        Assert.True(star != null);
        Engine.Run(0.06f);
        Assert.True(star == null);

        var target = new GameObject("Target");
        GameObject child = new GameObject("Cap");
        child.transform.SetParent(target.transform);
        // Entering the Hit state with the death behaviour destroys the whole object, child
        // included, within one frame.
        target.AddComponent<Animator>().AddState("Hit", new MushroomDeathStateBehaviour());
        target.GetComponent<Animator>().SetTrigger("Hit");
        Engine.Step();
        Assert.True(target == null && child == null);
    }

    [Fact]
    public void DissolveFollowsTheSine()
    {
        MeshRenderer renderer = Visual("Sphere", new Material());
        renderer.gameObject.AddComponent<DissolveSphere>();
        for (int i = 0; i < 2; i++)
        {
            Engine.Run(2);
            // The amount maps the sine of the time from -1..1 onto 0..1; at 2 s sin is about
            // 0.909, giving about 0.955.
            Assert.Equal(Mathf.Sin(Time.time) / 2 + 0.5f, renderer.material.GetFloat("_DissolveAmount"), 4);
        }
    }

    [Fact]
    public void RandomTintGivesListedObjectsOwnCopiesOfOneColour()
    {
        var shared = new Material { color = Red };
        MeshRenderer a = Visual("A", shared), b = Visual("B", shared), other = Visual("Other", shared);
        SceneKit.Add<RandomTweenColor>(new GameObject("Tint"), ("_gameObjectsWithMaterial", new List<GameObject> { a.gameObject, b.gameObject }));
        Engine.Step();
        Color tint = a.sharedMaterial.color;
        // r = g = b, so the tint is a grey. Both listed objects get the same grey, each on its own
        // material copy, while the shared material and the unlisted object stay red.
        Assert.True(tint.r == tint.g && tint.g == tint.b);
        Assert.Equal(tint, b.sharedMaterial.color);
        Assert.NotSame(a.sharedMaterial, b.sharedMaterial);
        Assert.Equal(Red, shared.color);
        Assert.Equal(Red, other.sharedMaterial.color);
    }

    [Fact]
    public void ParticlesPlayWhenEnabled()
    {
        var particles = new GameObject("Particles");
        particles.SetActive(false);
        particles.AddComponent<ParticleSystemPlayer>();
        // The player brings a ParticleSystem that does not play while the object is inactive and
        // starts once the object is switched on.
        Assert.False(particles.GetComponent<ParticleSystem>().isPlaying);
        particles.SetActive(true);
        Assert.True(particles.GetComponent<ParticleSystem>().isPlaying);
    }
}
