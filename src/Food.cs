using UnityEngine;

public class Food : MonoBehaviour
{
    public float progress;
    public float size = 1f;
    public bool isSpecial;

    public static Food Check(GameObject item)
    {
        return item.GetComponent<Food>();
    }

    public float Eat(EatAbility eater, float amount)
    {
        // A bigger food takes longer: progress grows by the amount over the size, up to 1.
        float before = progress;
        progress = Mathf.Min(progress + amount / size, 1f);

        if (progress >= 1f)
        {
            eater.Ate(size);
            Destroy(gameObject);
        }

        return progress - before;
    }
}
