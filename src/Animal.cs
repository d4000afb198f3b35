using UnityEngine;
using System.Linq;
using System.Collections.Generic;

public class Animal : MonoBehaviour
{
    public AudioSource audioSource;
    public Animator animator;
    public Rigidbody rb;

    public List<Ability> collisionCheckers = new List<Ability>();

    // Abilities sit on the animal and its children, inactive ones included.
    public T GetAbility<T>() where T : Ability
    {
        return GetComponentsInChildren<T>(true).FirstOrDefault();
    }

    public List<T> GetAbilities<T>() where T : Ability
    {
        return GetComponentsInChildren<T>(true).ToList();
    }

    void OnCollisionEnter(Collision col)
    {
        // A checker may remove itself meanwhile, so a copy is walked.
        foreach (var checker in collisionCheckers.ToArray())
            checker.AnimalOnCollisionEnter(col);
    }
}
