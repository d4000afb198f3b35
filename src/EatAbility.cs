/*
 * Lets an animal eat food inside its trigger. CheckItem takes objects tagged food or specialFood
 * as the current food and as activators, Act starts eating, and each Update bites off an amount
 * scaled by eatSpeed and frame time. Each bite raises satiety by a random factor times the amount
 * eaten and the food size, and the same gain goes to egg laying. Ate pays the player a money
 * reward and stops eating; UncheckItem drops food that left range and looks for another.
 */
using UnityEngine;

public class EatAbility : ActiveAbility 
{
    public PlayerTriggerCollider trigger;

    public float eatSpeed = 10f;

    public Food food;

    public bool isEating;

    Health health;
    Satiety satiety;
    LayEggStatus layEgg;

    public int specialFoodReward = 200;

    public override void AbilityStart()
    {
        base.AbilityStart();

        health = GetAbility<Health>();
        satiety = GetAbility<Satiety>();
        layEgg = GetAbility<LayEggStatus>();

        trigger.itemCheckers.Add(this);
    }

    public override void Act()
    {
        if (food != null)
        {
            isEating = true;

            UIController.Instance.ResetProgressBar(buttonSprite, food.progress);

            animal.audioSource.PlayOneShot(actionSound);
        }
    }

    protected override void Update()
    {
        base.Update();

        if (food != null && isEating)
        {
            animal.animator.SetTrigger("eating");

            // Eat returns the amount taken this frame; the gain is applied only when it is
            // positive and food is still set.
            float eaten = food.Eat(this, eatSpeed * Time.deltaTime);
            if (food != null && eaten > 0)
            {
                UIController.Instance.ShowProgress(buttonSprite, food.progress, 1, false);

                if (satiety != null)
                {
                    // Integer Random.Range gives 25 to 49; e.g. 30 times 0.2 eaten times size 2
                    // adds 12 satiety.
                    float plusSatiety = Random.Range(25, 50) * eaten * food.size;
                    satiety.Value += plusSatiety;

                    if (layEgg != null)
                    {
                        layEgg.Eat(plusSatiety);
                    }
                }
            }
        }
    }

    public void Ate(float size)
    {
        if (playerAbility)
        {
            // Special food pays specialFoodReward, 200 by default, and other food pays 5; bots
            // earn nothing.
            if (food.isSpecial)
                LANRIDOR.GameManager.Instance.AddMoney(specialFoodReward);
            else
                LANRIDOR.GameManager.Instance.AddMoney(5);
        }

        isEating = false;
    }

    public override bool CheckItem(GameObject item)
    {
        bool check = false;

        if (food == null)
        {
            // Eating stops whenever there is no current food, both before and after a new item is
            // checked.
            isEating = false;
        }

        if (item.CompareTag("food"))
        {
            this.AddActivator(item);

            food = Food.Check(item);

            check = true;
        }
        else if (item.CompareTag("specialFood"))
        {
            this.AddActivator(item);

            food = Food.Check(item);

            check = true;
        }

        if (food == null)
        {
            isEating = false;
        }

        return check;
    }

    public override void UncheckItem(GameObject item)
    {
        if (this.RemoveActivator(item))
        {
            if (food != null && food.gameObject == item)
            {
                isEating = false;
                food = null;
            }

            // After losing an item, the first other object still in the trigger that counts as
            // food becomes the new target.
            foreach (GameObject tItem in trigger.collidedObjects)
            {
                if (tItem != null && this.CheckItem(tItem))
                    break;
            }
        }
    }
}
