/*
 * Checks flying, the long jump and the bot's wandering by stepping engine frames and faking
 * landings with Collide, which sends OnCollisionEnter with a contact half a unit below the player.
 * Flying and jumping both switch MoveAbility off while they run and back on when they end, and the
 * jump drains Endurance. The bot test follows the wander timer, forces a takeoff and checks the
 * cockroach counter after the bot is destroyed.
 */
using UnityEngine;
using Xunit;

public class MovingTests : SceneTest
{
    [Fact]
    public void FlyTakesOffFliesSteersAndLandsByButton()
    {
        Build();
        var fly = Get<FlyAbility>();
        var move = Get<MoveAbility>();
        Assert.False(fly.active);

        fly.Activate();
        Assert.False(player.rb.useGravity || move.active || fly.flyButton.activeSelf);
        // The precision argument makes xUnit compare after rounding to four decimals, so the
        // takeoff lift must be 0.03.
        Assert.Equal(.03f, player.transform.position.y, 4);
        Assert.Contains(fly, Get<EatAbility>().deactivators);
        Assert.True(player.animator.GetBool("fly"));

        // Ten default frames of 0.1 s, one second in all, must carry the player more than 1 unit
        // along z.
        Frames(10);
        Assert.True(player.transform.position.z > 1);
        move.moveDirection = Vector3.right;
        Frames(1);
        // One frame of steering right is expected to turn the heading by 9 degrees and bank the
        // roll to a small negative angle, which reads above 180 because eulerAngles run from 0 to
        // 360.
        Assert.Equal(9, player.transform.eulerAngles.y, 3);
        Assert.True(player.transform.eulerAngles.z > 180);

        Assert.False(fly.landButton.activeSelf);
        // The land button appears only once ground is in range.
        scene.Enter(scene.ground);
        Assert.True(fly.landButton.activeSelf);

        fly.Deactivate();
        Assert.True(player.rb.useGravity && move.active && fly.flyButton.activeSelf);
        Assert.False(fly.landButton.activeSelf || player.animator.GetBool("fly"));
        Assert.Empty(Get<EatAbility>().deactivators);
    }

    [Fact]
    public void OnlyAGroundHitAfterTheDelayLands()
    {
        Build();
        var fly = Get<FlyAbility>();
        fly.Activate();

        // A ground hit right after takeoff is ignored; after 11 frames, 1.1 s, a wall hit is still
        // ignored, and only the next ground hit lands.
        Collide(scene.ground);
        Assert.True(fly.active);
        Frames(11);
        Collide(new GameObject("wall"));
        Assert.True(fly.active);
        Collide(scene.ground);
        Assert.False(fly.active);
    }

    [Fact]
    public void LongJumpFliesAlongItsAngleUntilItHits()
    {
        Build();
        var jump = Get<LongJumpAbility>();
        var move = Get<MoveAbility>();
        Assert.True(jump.jumpButton.gameObject.activeSelf);

        // Act launches at 45 degrees with speed 3, so both the y and z velocity are 3 · 0.7071 ≈
        // 2.1213.
        jump.Act();
        Assert.True(jump.active);
        Assert.False(move.active || jump.jumpButton.gameObject.activeSelf);
        Assert.Equal(3 * Mathf.Sin(45 * Mathf.Deg2Rad), player.rb.velocity.y, 4);
        Assert.Equal(3 * Mathf.Cos(45 * Mathf.Deg2Rad), player.rb.velocity.z, 4);

        Frames(1);
        // One 0.1 s frame takes 0.1 off the upward speed and drains endurance at 15 per second,
        // 1.5, leaving 98.5 of 100.
        Assert.Equal(3 * Mathf.Sin(45 * Mathf.Deg2Rad) - .1f, player.rb.velocity.y, 4);
        Assert.Equal(100 - 15 * .1f, Get<Endurance>().Value, 4);
        // The animator's model tilts during the jump and returns to identity on landing.
        Assert.NotEqual(Quaternion.identity, player.animator.transform.localRotation);

        Collide(scene.ground);
        Assert.False(jump.active);
        Assert.True(move.active);
        Assert.Equal(Quaternion.identity, player.animator.transform.localRotation);
    }

    [Fact]
    public void LongJumpNeedsEnduranceAndEndsInTimeOrWhenTired()
    {
        Build();
        var jump = Get<LongJumpAbility>();
        var endurance = Get<Endurance>();

        endurance.Value = 1;
        jump.Act();
        // Endurance 1 is too little, so the jump must not start.
        Assert.False(jump.active);

        endurance.Value = 100;
        jump.Act();
        // Twenty-nine frames, 2.9 s, keep the jump going; two more, 3.1 s in all, end it.
        Frames(29);
        Assert.True(jump.active);
        Frames(2);
        Assert.False(jump.active);

        // On a wall, running out of endurance drops the animal off it.
        player.transform.up = Vector3.right;
        player.rb.useGravity = false;
        // At 1.5 per frame, endurance 2 drops to 0.5 and then to -1, so two frames exhaust it; the
        // player is then turned upright and gravity comes back.
        endurance.Value = 2;
        jump.Act();
        Frames(2);
        Assert.False(jump.active);
        Assert.Equal(1, player.transform.up.y, 4);
        Assert.True(player.rb.useGravity);
    }

    [Fact]
    public void BotWandersOnTheGroundThenTakesOffAndIsCounted()
    {
        Build();
        var bot = scene.bot;
        var wander = bot.GetAbility<RandomMoveAbility>();
        var move = bot.GetAbility<MoveAbility>();

        // The bot is expected to wander with flying allowed, to block its path finding and to be
        // the one counted cockroach; its direction has y 1 with x within ±0.5, and it waits 2 to 5
        // s between changes.
        Assert.True(wander.canFly);
        Assert.Contains(wander, bot.GetAbility<PathFindAbility>().deactivators);
        Assert.Equal(1, CockroachesCounter.Instance.Count);
        Assert.Equal(1, move.moveDirection.y);
        Assert.InRange(move.moveDirection.x, -.5f, .5f);
        Assert.InRange(wander.refreshTime, 2, 5);

        var direction = move.moveDirection;
        // A frame 0.2 s short of refreshTime keeps the direction; 0.3 s more passes it by 0.1 s,
        // and a new direction is drawn.
        Frames(1, wander.refreshTime - .2f);
        Assert.Equal(direction, move.moveDirection);
        Frames(1, .3f);
        Assert.NotEqual(direction, move.moveDirection);
        Assert.False(bot.GetAbility<FlyAbility>().active);

        // With propabilityToFly at 1, the next refresh is expected to take off.
        wander.propabilityToFly = 1;
        Frames(1, wander.refreshTime + .1f);
        Assert.True(bot.GetAbility<FlyAbility>().active);
        Assert.False(move.active);
        float height = bot.transform.position.y;
        Frames(5);
        Assert.True(bot.transform.position.y > height);

        // The bot leaves the counter only after the frame that follows Destroy.
        Object.Destroy(bot.gameObject);
        Frames(1);
        Assert.Equal(0, CockroachesCounter.Instance.Count);
    }
}
