/*
 * Performs a long jump. When endurance allows, Act launches the animal at an angle from
 * FlightVectorAbility and a speed from FlightSpeedAbility; while active, each Act bends the jump
 * downward, spends endurance and tilts the model. The jump ends on a collision, after maxJumpTime
 * seconds or when endurance runs out, and during it every move ability is blocked and the fly
 * animation plays. The ability starts blocked by itself, and the jump button shows only while that
 * self block is the sole deactivator.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class LongJumpAbility : PassiveAbility 
{
    public Button jumpButton;

    Vector3 jumpVector;
    public float maxJumpTime = 3f;

    public List<MoveAbility> moveAbilities;
    Endurance endurance;
    FlightSpeedAbility speed;
    FlightDistanceAbility distance;
    FatigueAbility fatigue;
    FlightVectorAbility vector;

    float jumpedTime;

    public override void AbilityAwake()
    {
        disableAbilityItself = false;
        base.AbilityAwake();
    }

    public override void AbilityStart()
    {
        base.AbilityStart();
        this.AddDeactivator(this);

        moveAbilities = this.GetAbilities<MoveAbility>();
        endurance = this.GetAbility<Endurance>();
        speed = this.GetAbility<FlightSpeedAbility>();
        distance = this.GetAbility<FlightDistanceAbility>();
        fatigue = this.GetAbility<FatigueAbility>();
        vector = this.GetAbility<FlightVectorAbility>();
    }

    protected override void OnActivate()
    {
        base.OnActivate();

        foreach (var move in moveAbilities)
            move.AddDeactivator(this);

        animal.animator.SetBool("fly", true);
        animal.collisionCheckers.Add(this);

        jumpedTime = Time.time;
    }

    protected override void OnDeactivate()
    {
        base.OnDeactivate();

        foreach (var move in moveAbilities)
            move.RemoveDeactivator(this);

        animal.animator.SetBool("fly", false);
        animal.collisionCheckers.Remove(this);

        animal.animator.transform.localRotation = Quaternion.identity; 
    }

    protected override void UpdateState()
    {
        base.UpdateState();

        if (jumpButton != null)
            jumpButton.gameObject.SetActive(deactivators.Count == 1 && deactivators[0] == this);
    }

    public override void Act()
    {
        if (this.active)
            JumpAct();
        else if (endurance.Value >= fatigue.currentFatigue * refreshTime)
        {
            // Local launch direction at the vector angle; e.g. 45 degrees gives (0, 0.707, 0.707)
            // before scaling by speed.
            Vector3 direction = new Vector3(0, Mathf.Sin(vector.currentVector * Mathf.Deg2Rad), Mathf.Cos(vector.currentVector * Mathf.Deg2Rad));
            jumpVector = direction * speed.currentSpeed;
            animal.rb.velocity = animal.transform.TransformDirection(jumpVector);

            Debug.DrawRay(animal.transform.position, animal.transform.TransformDirection(jumpVector), Color.red, 1);

            // Removing the self block starts the jump, so later Acts take the active branch.
            RemoveDeactivator(this);
        }
    }

    public override void AnimalOnCollisionEnter(Collision col)
    {
        if (this.active)
        {
            // Faces forward and up while taking the first contact normal as up, then ends the
            // jump.
            animal.transform.LookAt(animal.transform.forward + animal.transform.up + animal.transform.position, col.contacts[0].normal);

            this.AddDeactivator(this);
        }
    }

    void JumpAct()
    {
        // Vertical speed drops by refreshTime each tick, giving an arc; e.g. from 0.707 with
        // refreshTime 0.1 it turns downward after 8 ticks.
        jumpVector.y -= refreshTime;
        Vector3 velocity = animal.transform.TransformDirection(jumpVector);
        animal.rb.velocity = velocity;

        // Pitches the model by -15 degrees per unit of vertical speed, nose up while rising.
        animal.animator.transform.localRotation = Quaternion.Euler(jumpVector.y * -15, 0, 0);
        if (jumpedTime + maxJumpTime < Time.time)
            this.AddDeactivator(this);

        endurance.Value -= fatigue.currentFatigue * refreshTime;

        // When endurance is spent, the jump ends and FallOff is called on a wall move ability if
        // there is one.
        if (endurance.Value <= 0)
        {
            this.AddDeactivator(this);

            WallMoveAbility wallMove = GetAbility<WallMoveAbility>();
            if(wallMove != null)
                wallMove.FallOff();
        }
    }
}
