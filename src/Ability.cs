/*
 * Base class of the animal abilities. In Awake it finds the owning Animal and reads the player and
 * menu flags. Start runs the setup hooks once through ForceStart. After that, `active` follows
 * CanBeActive whenever the deactivators change. UpdateState calls OnActivate or OnDeactivate only
 * when the state flips. Unless disableAbilityItself is cleared, it also enables the component only
 * while the ability is active. Before the first start, nothing is evaluated.
 */
using UnityEngine;
using System.Collections.Generic;

public class Ability : MonoBehaviour
{
    public Animal animal;
    public int level;
    public bool playerAbility;
    public bool active;
    public List<Ability> deactivators = new List<Ability>();

    [Header("Refresh")]
    public RefreshType type;
    public float refreshTime;

    public bool disableAbilityItself = true;
    public bool inMenu;

    bool started;

    void Awake()
    {
        // Searches this object and then each parent in turn, stopping at the first Animal. An
        // Animal must exist somewhere up that chain, since the next step reads its tag.
        for (Transform t = transform; animal == null && t != null; t = t.parent)
            animal = t.GetComponent<Animal>();

        // Decided once for the animal: the player's is the one tagged Player.
        playerAbility = animal.CompareTag("Player");
        inMenu = Application.loadedLevel == 0;

        AbilityAwake();
    }

    void Start()
    {
        ForceStart();
    }

    public void ForceStart()
    {
        // A second call does nothing, whether it comes from the engine's Start or from code that
        // called ForceStart earlier.
        if (started)
            return;

        AbilityStart();

        // The state is settled only once the whole setup has run.
        started = true;
        UpdateState();
    }

    public virtual void AbilityAwake()
    {
    }

    public virtual void AbilityStart()
    {
        UpdateLevel();
    }

    public virtual void UpdateLevel()
    {
    }

    public virtual void Act()
    {
    }

    protected virtual void Update()
    {
    }

    protected virtual void OnActivate()
    {
    }

    protected virtual void OnDeactivate()
    {
    }

    protected virtual bool CanBeActive()
    {
        return deactivators.Count == 0;
    }

    protected virtual void UpdateState()
    {
        if (!started)
            return;

        bool wasActive = active;
        active = CanBeActive();

        // Switched off, an inactive ability gets no Update.
        if (disableAbilityItself)
            enabled = active;

        if (active && !wasActive)
            OnActivate();
        else if (!active && wasActive)
            OnDeactivate();
    }

    public virtual bool CheckItem(GameObject item)
    {
        return false;
    }

    public virtual void UncheckItem(GameObject item)
    {
    }

    public virtual void AnimalOnCollisionEnter(Collision col)
    {
    }

    public T GetAbility<T>() where T : Ability
    {
        return animal.GetAbility<T>();
    }

    public List<T> GetAbilities<T>() where T : Ability
    {
        return animal.GetAbilities<T>();
    }

    public void AddDeactivator(Ability ability)
    {
        // A duplicate is ignored. A single listing keeps the ability off until RemoveDeactivator
        // takes it out.
        if (deactivators.Contains(ability))
            return;

        deactivators.Add(ability);
        UpdateState();
    }

    public void RemoveDeactivator(Ability ability)
    {
        // Remove returns false for an ability that was never listed, and then the state is not
        // rechecked.
        if (deactivators.Remove(ability))
            UpdateState();
    }
}
