using UnityEngine;
using Xunit;

// The engine stand-in is one shared scene, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class SceneTest
{
    protected DemoScene scene;
    protected Animal player;

    // Builds the scene and, unless told not to, runs its first frame.
    protected void Build(int level = 1, int abilityLevel = 1, bool start = true)
    {
        PlayerPrefs.DeleteAll();
        Random.InitState(7);
        scene = DemoScene.Build(level, abilityLevel);
        player = scene.player;
        if (start)
            Frames(1);
    }

    protected T Get<T>() where T : Ability
    {
        return player.GetAbility<T>();
    }

    protected static void Frames(int count, float length = .1f)
    {
        for (int i = 0; i < count; i++)
            Engine.Frame(length);
    }

    // A hit from below, on the other object.
    protected void Collide(GameObject other)
    {
        var contact = new ContactPoint(player.transform.position - Vector3.up * .5f, Vector3.up);
        player.gameObject.SendMessage("OnCollisionEnter", new Collision(other, contact));
    }
}
