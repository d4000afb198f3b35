using UnityEngine;

public class CockroachEgg : MonoBehaviour
{
    public int cockroachesToSpawn;
    public LayEggAbility parent;

    float laidTime;

    void Awake()
    {
        laidTime = Time.time;
    }

    void Update()
    {
        // The egg hatches once the grow time of the animal that laid it has passed.
        if (Time.time - laidTime < parent.GetAbility<GrowEggAbility>().currentGrowTime)
            return;

        for (int i = 0; i < cockroachesToSpawn; i++)
            Instantiate(GamePrefabs.Instance.allys.RandomItem(), transform.position, transform.rotation);

        Destroy(gameObject);
    }
}
