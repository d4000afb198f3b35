/*
 * Flies an animal. While active it turns off gravity, blocks the ground move ability and a
 * configured list of other abilities, and drives the rigidbody velocity forward at an eased speed,
 * with climb and turning taken from the ground move ability's direction. Ground-layer objects in
 * the trigger are tracked so the player's UI can show a land button over ground. A layerMask
 * collision later than collisionLandingDelay after takeoff lands the animal. Activate and
 * Deactivate switch flight by removing or adding the ability as its own deactivator.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class FlyAbility : MoveAbility 
{
    [Header("Fly")]
    public float flySpeed = 3f;
    public bool activeAtStart;
    public float rotateAngles = 30f;

    public PlayerTriggerCollider trigger;

    public GameObject flyButton;
    public GameObject landButton;

    public GameObject controls;

    /// <summary>
    /// Each of these gets this ability as a deactivator during flight and loses it again on
    /// landing.
    /// </summary>
    public List <Ability> abilitiesToDeactivate;

    MoveAbility move;

    int groundLayer;
    List<GameObject> grounds;

    float currentFlySpeed;

    bool flyForward;

    public float collisionLandingDelay = 1f;
    float colLandingTimer;

    float takeOffMoment;

    public override void AbilityAwake()
    {
        base.AbilityAwake();

        grounds = new List<GameObject>();
    }

    public override void AbilityStart()
    {
        move = GetAbility<MoveAbility>();

        // Unless activeAtStart is set, the self block is added before base start, so the ability
        // begins inactive until Activate removes it.
        if (!activeAtStart)
            AddDeactivator(this);

        base.AbilityStart();

        groundLayer = LayerMask.NameToLayer("Ground");
    }

    protected override void OnActivate()
    {
        base.OnActivate();

        // Collision landing measures its delay from this moment.
        takeOffMoment = Time.time;

        try
        {
            trigger.itemCheckers.Add(this);
        }
        catch (System.NullReferenceException e)
        {
            // A missing trigger is tolerated only for bots, which log a warning; for the player
            // the exception is rethrown.
            if (trigger == null && !playerAbility)
            {
                Debug.LogWarning("Боты должны работать правильно");
            }
            else
                throw e;
        }

        animal.rb.useGravity = false;

        // Lifts the animal slightly along this object's up axis as flight begins.
        animal.transform.position = animal.transform.position + transform.up * .03f;

        // move can be this same ability, so it is blocked only when it is a different one.
        if (move != this)
            move.AddDeactivator(this);

        foreach (var ability in abilitiesToDeactivate)
            ability.AddDeactivator(this);

        animal.collisionCheckers.Add(this);

        animal.animator.SetBool("fly", true);

        CheckLandButtons();
    }

    protected override void Move()
    {
        // For the player the input's z becomes vertical and flySpeed is added to y; e.g. input
        // (0.5, 0, 1) with flySpeed 3 gives (0.5, 1, 3).
        if (playerAbility) // for player it is fly direction
            moveDirection = new Vector3(move.moveDirection.x, move.moveDirection.z, flySpeed + move.moveDirection.y);
        else // for bots it's an actual move direction
            moveDirection = move.moveDirection;

        // Closes about 4 times deltaTime of the gap to flySpeed each frame; the value is reset to
        // 0 on landing, so each takeoff eases in again.
        currentFlySpeed = Mathf.Lerp(currentFlySpeed, flySpeed, Time.deltaTime * 4f);

        Vector3 forward = animal.transform.forward.XZ();
        Vector3 movementForward = forward.normalized * currentFlySpeed * moveSpeed;

        // Climb comes from the ground move ability's y input scaled by flySpeed, independent of
        // the eased forward speed.
        Vector3 movementVertical = Vector3.up * move.moveDirection.y * flySpeed;

        Vector3 totalMovement = (movementForward + movementVertical) * speedMultiplyer;

        // rotation
        animal.transform.eulerAngles += Vector3.up * move.moveDirection.x * rotateSpeed * refreshTime;

        Vector3 currentAngles = animal.transform.eulerAngles;
        // Euler angles come back in 0 to 360, so pitch and roll above 180 are made negative, e.g.
        // 350 becomes -10, before blending toward the target tilt.
        if (currentAngles.x > 180)
            currentAngles.x -= 360;
        if (currentAngles.z > 180)
            currentAngles.z -= 360;

        // The target subtracts rotateAngles times the climb input from pitch and times the turn
        // input from roll; e.g. climb 1 with rotateAngles 30 aims 30 degrees lower on x.
        Vector3 afterRotatingVectors = Vector3.Lerp(currentAngles, animal.transform.eulerAngles.Y() - Vector3.right * move.moveDirection.y * rotateAngles - Vector3.forward * move.moveDirection.x * rotateAngles, refreshTime * 4f);
        animal.transform.eulerAngles = afterRotatingVectors;

        // rotation

        animal.rb.velocity = totalMovement;
    }

    protected override void OnDeactivate()
    {
        base.OnDeactivate();

        try
        {
            trigger.itemCheckers.Remove(this);
        }
        catch (System.NullReferenceException e)
        {
            if (trigger == null && !playerAbility)
            {
                Debug.LogWarning("Боты должны работать правильно");
            }
            else
                throw e;
        }


        // Landing undoes every step of OnActivate: gravity back on, blocks removed, collision
        // checking and fly animation off.
        animal.rb.useGravity = true;

        flyForward = false;

        currentFlySpeed = 0;

        if (move != this)
            move.RemoveDeactivator(this);

        foreach (var ability in abilitiesToDeactivate)
            ability.RemoveDeactivator(this);
        
        animal.collisionCheckers.Remove(this);

        animal.animator.SetBool("fly", false);

        CheckLandButtons();
    }

    void CheckLandButtons()
    {
        // Only the player uses these UI objects; bots return at once.
        if (!playerAbility)
            return;

        controls.SetActive(active);

        if (active)
        {
            // While flying, the fly button is always hidden; the land button shows over ground.
            if (grounds.Count > 0)
            {
                landButton.SetActive(true);
                flyButton.SetActive(false);
            }
            else
            {
                landButton.SetActive(false);
                flyButton.SetActive(false);
            }
        }
        else
        {
            flyButton.SetActive(true);
            landButton.SetActive(false);
        }
    }

    public override bool CheckItem(GameObject item)
    {
        // Ground-layer objects are recorded and refresh the buttons; other layers return false.
        if (item.layer == groundLayer)
        {
            grounds.Add(item);
            this.CheckLandButtons();
            return true;
        }
        else
        {
            return false;
        }
    }

    public override void UncheckItem(GameObject item)
    {
        base.UncheckItem(item);

        if (item.layer == groundLayer)
        {
            grounds.Remove(item);
            this.CheckLandButtons();
        }
    }

    protected override void UpdateAnimator()
    {
        base.UpdateAnimator();
    }

    public void Up(bool up)
    {
        flyForward = up;
    }

    public void Activate()
    {
        this.RemoveDeactivator(this);
    }

    public void Deactivate()
    {
        this.AddDeactivator(this);
    }

    public override void AnimalOnCollisionEnter(Collision col)
    {
        base.AnimalOnCollisionEnter(col);

        // Time since takeoff; collisions within collisionLandingDelay seconds, 1 by default, are
        // ignored so touching the ground while lifting off does not land at once.
        colLandingTimer = Time.time - takeOffMoment;

        if (colLandingTimer > collisionLandingDelay)
        {
            // Turns the hit object's layer into one bit, e.g. layer 8 becomes 256, so it can be
            // tested against the mask.
            int actualLayerMask = 1 << col.gameObject.layer;

            // Only a layer in layerMask lands the flyer.
            actualLayerMask = actualLayerMask & (int)layerMask;

            if (actualLayerMask != 0)
            {
                // Averages all contact points and converts the mean into the animal's local space.
                var collisionPoints = col.contacts.Select(o => o.point).ToList();
                Vector3 collisionPoint = Vector3.zero;
                foreach (var point in collisionPoints)
                    collisionPoint += point;
                collisionPoint /= collisionPoints.Count;
                collisionPoint = animal.transform.InverseTransformPoint(collisionPoint);

                // The negated direction to the averaged contact becomes the animal's up axis
                // before landing.
                animal.transform.up = collisionPoint.normalized * -1;

                Deactivate();
            }
        }
    }
}
