/*
 * Relays the player's trigger contacts. Each object that enters is kept in collidedObjects and
 * offered to every ability in itemCheckers through CheckItem. Each object that leaves is dropped
 * and passed to UncheckItem. Copies of the lists are walked, so a checker may unregister itself
 * during the call.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerTriggerCollider : MonoBehaviour
{
    public List<Ability> itemCheckers = new List<Ability>();
    public List<GameObject> collidedObjects = new List<GameObject>();

    void OnTriggerEnter(Collider other)
    {
        // An object that enters twice without leaving is listed twice.
        collidedObjects.Add(other.gameObject);

        foreach (var checker in itemCheckers.ToArray())
            checker.CheckItem(other.gameObject);
    }

    void OnTriggerExit(Collider other)
    {
        Exit(other.gameObject);
    }

    void Update()
    {
        // The engine sends no exit for an object destroyed inside, so it leaves here.
        foreach (var item in collidedObjects.ToArray())
        {
            if (item == null)
                Exit(item);
        }
    }

    void Exit(GameObject item)
    {
        collidedObjects.Remove(item);

        foreach (var checker in itemCheckers.ToArray())
            checker.UncheckItem(item);
    }
}
