using UnityEngine;
using static SceneKit;

/// <summary>
/// The prefabs that the scenes reference, kept under an inactive holder as the editor's assets would be:
/// the spawner, the targets, the trap, the table foot, the hit particles and the two stars.
/// </summary>
public class Prefabs
{
    public GameObject Spawner;
    public GameObject TableFoot;

    public static Prefabs Build()
    {
        GameObject holder = Make("Prefabs");
        holder.SetActive(false);

        GameObject particles = Make("HitParticles", holder.transform);
        Add<ParticleSystemPlayer>(particles);
        GameObject goodStar = Star("GoodStar", holder.transform);
        GameObject badStar = Star("BadStar", holder.transform);

        GameObject spawner = Make("Spawner", holder.transform, "Spawner");
        Add<SpawnerBehaviour>(spawner,
            ("_anyHandPrefab", Target("AnyHandTarget", holder.transform, "Mushroom", HitMethod.AnyHand, particles, goodStar, badStar)),
            ("_leftHandPrefab", Target("LeftHandTarget", holder.transform, "Mushroom", HitMethod.LeftHand, particles, goodStar, badStar)),
            ("_rightHandPrefab", Target("RightHandTarget", holder.transform, "Mushroom", HitMethod.RightHand, particles, goodStar, badStar)),
            ("_trapPrefab", Target("Trap", holder.transform, "Flower", HitMethod.NoHand, particles, goodStar, badStar)));

        return new Prefabs
        {
            Spawner = spawner,
            TableFoot = Visual("TableFoot", holder.transform, Vector3.zero, 0.05f, "DeleteOnRegeneration")
        };
    }

    /// <summary>A target: it pops up, is hit or unpops, and its death state destroys it half a second later.</summary>
    static GameObject Target(string name, Transform holder, string tag, HitMethod hitMethod, GameObject particles, GameObject goodStar, GameObject badStar)
    {
        GameObject target = Visual(name, holder, Vector3.zero, 0.08f, tag);
        MeshCollider collider = Add<MeshCollider>(target);
        collider.sharedMesh = Cube();
        collider.isTrigger = true;
        Animator animator = Add<Animator>(target);
        animator.AddState("Hit", new MushroomDeathStateBehaviour(), 0.5f);
        animator.AddState("Unpop", new MushroomDeathStateBehaviour(), 0.5f);
        Add<RandomTweenColor>(target, ("_gameObjectsWithMaterial", new System.Collections.Generic.List<GameObject> { target }));
        Add<MushroomBehaviour>(target,
            ("_hitMethod", hitMethod), ("_animator", animator), ("_collider", collider), ("_particleSystem", particles),
            ("_audioSource", Add<AudioSource>(target)), ("_goodStarPrefab", goodStar), ("_badStarPrefab", badStar),
            ("_soundsOnGoodHit", new System.Collections.Generic.List<AudioClip> { new AudioClip { name = "GoodHit" } }),
            ("_soundsOnBadHit", new System.Collections.Generic.List<AudioClip> { new AudioClip { name = "BadHit" } }));
        return target;
    }

    /// <summary>A star that floats, faces the player and is removed by its death state after a second.</summary>
    static GameObject Star(string name, Transform holder)
    {
        GameObject star = Visual(name, holder, Vector3.zero, 0.05f);
        Add<FloatingBehaviour>(star, ("_animation", new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.5f, 1), new Keyframe(1, 0))));
        Add<Billboard>(star);
        Add<Animator>(star).AddState("", new DeathStateBehaviour(), 1f);
        return star;
    }
}
