using UnityEngine;

public class WallMoveAbility : Ability
{
    public void FallOff()
    {
        // Off the wall the body stands upright again and gravity takes it.
        animal.transform.up = Vector3.up;
        animal.rb.useGravity = true;
    }
}
