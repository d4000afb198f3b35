/*
 * Holds a cockroach count, reached through the static Instance that each Awake overwrites.
 */
using UnityEngine;

public class CockroachesCounter : MonoBehaviour
{
    public static CockroachesCounter Instance;

    public int Count { get; set; }

    void Awake()
    {
        Instance = this;
    }
}
