/*
 * Moves an animal on each passive tick from moveDirection and sets the animator's move flag from
 * its y part. The turn is rotateSpeed degrees per second scaled by the tick length in refreshTime,
 * so with x = 1 and 0.1 s frames the body turns 9° each tick.
 */
using UnityEngine;

public class MoveAbility : PassiveAbility
{
    [Header("Move")]
    public Vector3 moveDirection;
    public float moveSpeed = 1f;
    public float rotateSpeed = 90f;
    public float speedMultiplyer = 1f;
    public LayerMask layerMask;

    public override void Act()
    {
        Move();
        UpdateAnimator();
    }

    protected virtual void Move()
    {
        // x turns the body, y drives it along its forward axis.
        animal.transform.eulerAngles += Vector3.up * moveDirection.x * rotateSpeed * refreshTime;
        // Velocity is set, not added, so each tick replaces the last. For example, y = 1 with
        // speed 1 and multiplier 1 gives 1 unit per second forward.
        animal.rb.velocity = animal.transform.forward * moveDirection.y * moveSpeed * speedMultiplyer;
    }

    protected virtual void UpdateAnimator()
    {
        animal.animator.SetBool("move", moveDirection.y != 0);
    }
}
