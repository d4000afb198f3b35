/*
 * Checks pieces shared by many abilities on the demo scene. These are the weapon copies in each
 * hand, the looks and their extra objects, stats chosen by ability level, and the activator and
 * deactivator bookkeeping with a timed refresh on MoveAbility. Each test builds a fresh scene with
 * Random seeded to 7, so its random draws start from the same seed on every run.
 */
using UnityEngine;
using System.Linq;
using Xunit;

public class FrameworkTests : SceneTest
{
    [Fact]
    public void EveryHandHoldsACopyOfOneWeaponAtItsOrigin()
    {
        Build();
        var carry = Get<CarryWeaponAbility>();

        // GetComponentsInChildren includes the hand itself, hence the filter; Single then demands
        // exactly one other transform under each hand, the held weapon.
        var held = carry.hands.Select(hand => hand.GetComponentsInChildren<Transform>(true).Single(t => t != hand)).ToArray();

        Assert.Contains(held[0].gameObject.name, carry.weapons.Select(w => w.name));
        // The hands hold separate copies, not one weapon object shared between them.
        Assert.NotSame(held[0], held[1]);
        Assert.All(held, weapon =>
        {
            Assert.Equal(held[0].gameObject.name, weapon.gameObject.name);
            Assert.Equal(Vector3.zero, weapon.localPosition);
        });
    }

    [Fact]
    public void LookIsRandomForABotStoredForThePlayerAndSpareToParticles()
    {
        Build();
        var look = Get<CustomizeMaterialAbility>();
        var botLook = scene.bot.GetAbility<CustomizeMaterialAbility>();

        // The player's look is expected to be 2, and the bot's may be any of the three indices 0
        // to 2.
        Assert.Equal(2, look.selected);
        Assert.InRange(botLook.selected, 0, 2);
        foreach (var custom in new[] { look, botLook })
        {
            var renderers = custom.animal.GetComponentsInChildren<Renderer>(true);
            // Assert.Same requires the non-particle renderer to share the chosen materials array
            // itself, while the particle renderer keeps its sparks material.
            Assert.Same(custom.customizables[custom.selected].materials, renderers.Single(r => !r.GetComponent<ParticleSystem>()).sharedMaterials);
            Assert.Equal("sparks", renderers.Single(r => r.GetComponent<ParticleSystem>()).sharedMaterials[0].name);
            // The first additional is shown only for look 0 and the second only for look 2.
            Assert.Equal(new[] { custom.selected == 0, custom.selected == 2 }, custom.additionals.Select(a => a.activeSelf));
        }

        // SetCustom(3) is expected to wrap past the three looks back to 0.
        look.SetCustom(3);
        Assert.Equal(0, look.selected);
        Assert.Equal(new[] { true, false }, look.additionals.Select(a => a.activeSelf));

        var extras = look.additionals.ToArray();
        // Destroy only queues the objects, so they read as null only after the next frame.
        look.ClearAdiitionals();
        Frames(1);
        Assert.All(extras, extra => Assert.True(extra == null));
    }

    [Fact]
    public void StatsFollowTheLevel()
    {
        // Build passes abilityLevel 2 to DemoScene.Build, and each asserted value is the level-2
        // stat that the ability reads.
        Build(abilityLevel: 2);

        Assert.Equal(10, Get<FatigueAbility>().currentFatigue);
        Assert.Equal(3, Get<FlightDistanceAbility>().currentDistance);
        Assert.Equal(4, Get<FlightSpeedAbility>().currentSpeed);
        Assert.Equal(60, Get<FlightVectorAbility>().currentVector);
        Assert.Equal(10, Get<GrowEggAbility>().currentGrowTime);
    }

    [Fact]
    public void AbilityIsActiveWithoutDeactivatorsAndTicksOnItsDelay()
    {
        Build();
        var eat = Get<EatAbility>();
        var fly = Get<FlyAbility>();

        // An active ability needs an activator; inactive, it switches itself off.
        Assert.False(eat.active || eat.enabled);
        eat.AddActivator(scene.food);
        Assert.True(eat.active && eat.enabled);
        // Adding the same deactivator twice and removing it once reactivates the ability, so a
        // duplicate deactivator is expected to count once.
        eat.AddDeactivator(fly);
        eat.AddDeactivator(fly);
        Assert.False(eat.active);
        eat.RemoveDeactivator(fly);
        Assert.True(eat.active);
        // RemoveActivator reports whether it removed anything: true the first time, false once the
        // food is already gone.
        Assert.True(eat.RemoveActivator(scene.food));
        Assert.False(eat.RemoveActivator(scene.food));
        Assert.False(eat.active);

        var move = Get<MoveAbility>();
        // With a 1 s delay, the 0.5 s frame stays short of the tick; the 0.6 s frame brings the
        // total to 1.1 s and applies the move, with a moveDirection of up becoming a forward
        // velocity of 1.
        move.type = RefreshType.TimedDelay;
        move.refreshTime = 1;
        move.moveDirection = Vector3.up;
        Frames(1, .5f);
        Assert.Equal(Vector3.zero, player.rb.velocity);
        Frames(1, .6f);
        Assert.Equal(Vector3.forward, player.rb.velocity);
    }
}
