/*
 * Checks how GetAllysAbility recruits animals into the player's group. Recruits come from
 * candidates brought into range with scene.Enter, from the counts saved in PlayerPrefs, and from
 * grown children listed by MakeChildAbility; the ability's level sets a cap. Kid clones the ally
 * prefab and adds a child object carrying ChildAbility, which stays active for a young kid and is
 * inactive for a grown one.
 */
using UnityEngine;
using System.Linq;
using Xunit;

public class GroupTests : SceneTest
{
    /// <summary>
    /// The child is parented before AddComponent so that the ability sits inside the kid's
    /// hierarchy; grown only decides whether that child object stays active.
    /// </summary>
    Animal Kid(bool grown)
    {
        var kid = Object.Instantiate(scene.allyPrefab).GetComponent<Animal>();
        var child = new GameObject("child");
        child.transform.parent = kid.transform;
        child.AddComponent<ChildAbility>();
        child.SetActive(!grown);
        return kid;
    }

    [Fact]
    public void AnAllyInRangeIsRecruited()
    {
        Build();
        var allys = Get<GetAllysAbility>();
        var bot = scene.bot.GetAbility<AllyAbility>();
        // The second ally gets a frame to start before both candidates enter range.
        var second = Object.Instantiate(scene.allyPrefab).GetComponent<Animal>().GetAbility<AllyAbility>();
        Frames(1);

        scene.Enter(second.animal.gameObject);
        scene.Enter(scene.bot.gameObject);
        // One Act is expected to take one candidate: the bot, which entered last, although the
        // clone entered first.
        allys.Act();

        Assert.True(bot.isAlly);
        Assert.Same(player, bot.leader);
        Assert.Equal(new[] { bot }, allys.allies);
        // The saved counts start from the empty store that Build leaves after
        // PlayerPrefs.DeleteAll.
        Assert.Equal(1, PlayerPrefs.GetInt("alliesCount"));
        Assert.Equal(1, PlayerPrefs.GetInt("missionFindFemale"));
        Assert.Equal("You've got a new animal in your group!", LANRIDOR.GameManager.Instance.info);

        // The other candidate still in range is taken next.
        allys.Act();
        Assert.True(second.isAlly);
        // With no candidate left after the second Act, the ability switches off.
        Assert.False(allys.active);
    }

    [Fact]
    public void SavedGroupIsRebuiltAndTheCapRefuses()
    {
        // Skipping the first frame lets the saved counts be written before the scene's first frame
        // reads them.
        Build(start: false);
        PlayerPrefs.SetInt("alliesCount", 3);
        PlayerPrefs.SetInt("childsCount", 1);
        var kid = Kid(grown: false);
        Frames(1);
        var allys = Get<GetAllysAbility>();

        // alliesCount 3 with childsCount 1 is expected to rebuild three allies: the young kid
        // first, and two others placed within 2 units of the player.
        Assert.Equal(3, allys.allies.Count);
        Assert.Same(kid.GetAbility<AllyAbility>(), allys.allies[0]);
        Assert.All(allys.allies, ally => Assert.Same(player, ally.leader));
        Assert.All(allys.allies.Skip(1), ally => Assert.InRange((ally.transform.position - player.transform.position).magnitude, 0, 2));

        // Level 1 allows two.
        scene.Enter(scene.bot.gameObject);
        allys.Act();
        // The group is already past the level 1 cap, so the bot stays out and the shop hint is
        // shown instead.
        Assert.False(scene.bot.GetAbility<AllyAbility>().isAlly);
        Assert.Equal("Upgrade your group ability in shop to get more animals!", LANRIDOR.GameManager.Instance.info);
    }

    [Fact]
    public void WhenACandidateLeavesTheOtherGrownChildIsRecruited()
    {
        Build(start: false);
        var kid = Kid(grown: true);
        var makeChild = Get<MakeChildAbility>();
        // Listing the kid as a grown child is expected to let it join as a child, which empties
        // the list and raises childsCount.
        makeChild.grownChildren.Add(kid.GetAbility<ChildAbility>());
        Frames(1);

        scene.Enter(kid.gameObject);
        scene.Enter(scene.bot.gameObject);
        // The bot leaves range again, so the kid is the only candidate left when Act runs.
        scene.Exit(scene.bot.gameObject);
        Get<GetAllysAbility>().Act();

        Assert.True(kid.GetAbility<AllyAbility>().isAlly);
        Assert.Equal(1, PlayerPrefs.GetInt("childsCount"));
        Assert.Empty(makeChild.grownChildren);
        Assert.Equal(1, PlayerPrefs.GetInt("missionGetChildToAGroup"));
    }
}
