/*
 * Makes an animal wander by setting a random direction on its one active move ability, then
 * waiting a random delay before the next Act. With a fly ability present, each Act may first
 * activate flight with probability propabilityToFly and pick a climbing direction. It blocks path
 * finding and keeps CockroachesCounter in step, counting up at start and down on destroy.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;

public class RandomMoveAbility : PassiveAbility
{
    public Vector2 randomTimeRange;
    List<MoveAbility> moveAbilities;
    PathFindAbility pathFind;
    public bool canFly;
    [Range(0f, 1f)]
    public float propabilityToFly;

    public override void AbilityStart()
    {
        base.AbilityStart();

        moveAbilities = GetAbilities<MoveAbility>();

        // A FlyAbility among the move abilities turns flying on whatever the inspector value is.
        if (moveAbilities.Where(ability => ability as FlyAbility).Count() != 0)
            canFly = true;

        pathFind = GetAbility<PathFindAbility>();

        if (pathFind != null)
            pathFind.AddDeactivator(this);

        this.Act();

        CockroachesCounter.Instance.Count++;
    }

    public void OnDestroy()
    {
        if (CockroachesCounter.Instance != null)
            CockroachesCounter.Instance.Count--;
    }

    void SetRandomTime()
    {
        // Switches to timed refresh with a delay drawn between the range's x and y.
        type = RefreshType.TimedDelay;
        refreshTime = Random.Range(randomTimeRange.x, randomTimeRange.y);
    }

    public bool hasToFlyCheck()
    {
        if (canFly && Random.value < propabilityToFly)
            return true;

        return false;
    }

    public override void Act()
    {
        base.Act();

        // Sideways input is -0.5 to 0.5; ground moves use y 1 and z 0, while flights take y and z
        // from 0.5 to 1.
        var x = Random.Range(-0.5f, 0.5f);
        float y;
        float z = 0;

        if (hasToFlyCheck())
        {
            y = Random.Range(0.5f, 1f);
            z = Random.Range(0.5f, 1f);
            (moveAbilities.Where(o => o as FlyAbility).ToArray()[0] as FlyAbility).Activate();
        }
        else
        {
            y = 1;
        }

        var activeMoveAbilities = moveAbilities.Where(o => o.active).ToList();

        // Exactly one move ability must be active; otherwise an error is logged and neither a
        // direction nor the next delay is set.
        if (activeMoveAbilities.Count != 1)
        {
            Debug.LogError("Ожидаемый результат: Move абилки должны включаться и выключаться правильно");
            return;
        }

        activeMoveAbilities[0].moveDirection = new Vector3(x, y, z);

        this.SetRandomTime();
    }
}
