/*
 * Checks eating, egg laying and the menu level on a freshly built demo scene, stepping time with
 * Frames in frames of 0.05 s or longer. Food reaches EatAbility when scene.Enter brings it into
 * range, and Act starts the meal. The tests then follow progress, satiety and egg status frame by
 * frame until the food is paid for and destroyed. A full LayEggStatus turns on LayEggAbility,
 * whose egg hatches into cockroaches once its grow time has passed.
 */
using UnityEngine;
using System.Linq;
using Xunit;

public class EatingTests : SceneTest
{
    [Fact]
    public void EatingRaisesProgressSatietyAndEggStatusThenPays()
    {
        Build();
        var eat = Get<EatAbility>();
        var satiety = Get<Satiety>();
        var status = Get<LayEggStatus>();
        var food = scene.food.GetComponent<Food>();
        // Satiety starts at zero so that it has room to rise in each checked frame.
        satiety.Value = 0;

        scene.Enter(scene.food);
        Assert.Same(food, eat.food);
        eat.Act();

        float progress = 0, fed = 0, egg = 0;
        // Each of two 0.05 s frames must raise all three values strictly, and the tuple carries
        // each frame's readings into the next comparison.
        for (int i = 0; i < 2; i++)
        {
            Frames(1, .05f);
            Assert.True(food.progress > progress && satiety.Value > fed && status.Value > egg);
            (progress, fed, egg) = (food.progress, satiety.Value, status.Value);
        }

        // Two more 0.05 s frames, 0.2 s of eating in all, are expected to finish the meal, pay 5
        // and destroy the food, which the Object equality then reports as null.
        Frames(2, .05f);
        Assert.Equal(5, LANRIDOR.GameManager.Instance.money);
        Assert.False(eat.isEating);
        Assert.True(scene.food == null);
        // The ability is expected to switch off only one frame after the food is gone.
        Frames(1);
        Assert.False(eat.active);
    }

    [Fact]
    public void FoodIsTakenByTagAndLeavingFoodHandsOnToTheNext()
    {
        Build();
        var eat = Get<EatAbility>();

        // The rock has a collider but the wrong tag, so it must not activate eating.
        var rock = new GameObject("rock") { tag = "rock" };
        rock.AddComponent<Collider>();
        scene.Enter(rock);
        Assert.False(eat.active);

        scene.Enter(scene.food);
        scene.Enter(scene.specialFood);
        eat.Act();
        Frames(1, .05f);
        // Leaving the special food mid-meal stops eating and falls back to the ordinary food that
        // is still in range.
        scene.Exit(scene.specialFood);
        Assert.False(eat.isEating);
        Assert.Same(scene.food.GetComponent<Food>(), eat.food);

        scene.Enter(scene.specialFood);
        eat.Act();
        // Four 0.05 s frames are expected to finish the special meal and pay its own reward.
        Frames(4, .05f);
        Assert.Equal(eat.specialFoodReward, LANRIDOR.GameManager.Instance.money);
    }

    [Fact]
    public void FullStatusLaysAnEggThatHatches()
    {
        Build();
        var layEgg = Get<LayEggAbility>();
        var status = Get<LayEggStatus>();
        Assert.False(layEgg.active);

        // A status at maxValue is expected to switch laying on at the next frame.
        status.Value = status.maxValue;
        Frames(1);
        Assert.True(layEgg.active);
        int cockroaches = CockroachesCounter.Instance.Count;
        layEgg.Act();

        // Single fails unless exactly one egg exists after one Act.
        var egg = Object.FindObjectsOfType<CockroachEgg>().Single();
        Assert.Equal(2, egg.cockroachesToSpawn);
        Assert.Equal(layEgg.transform.position, egg.transform.position);
        Assert.Equal(0, status.Value);
        Assert.Equal(50, LANRIDOR.GameManager.Instance.money);
        Frames(1);
        Assert.False(layEgg.active);

        // Grow time at level 1: 20 seconds.
        Frames(1, 19);
        Assert.True(egg != null);
        // Time since laying is now 0.1 + 19 + 1 = 20.1 s, past the 20 s grow time, so the egg is
        // gone; the two new cockroaches are counted one frame later.
        Frames(1, 1);
        Assert.True(egg == null);
        Frames(1);
        Assert.Equal(cockroaches + 2, CockroachesCounter.Instance.Count);
    }

    [Fact]
    public void MenuLevelLaysNoEggsAndGathersNoGroup()
    {
        // Level 0 leaves the lay egg object inactive and gives the group ability no allies list at
        // all.
        Build(level: 0);

        Assert.False(Get<LayEggAbility>().gameObject.activeSelf);
        Assert.Null(Get<GetAllysAbility>().allies);
    }
}
