/*
 * A prefab registry reached through the static Instance: the ally templates that eggs hatch from,
 * and the egg template.
 */
using UnityEngine;

public class GamePrefabs : MonoBehaviour
{
    [System.Serializable]
    public class CockroachSimulatorItems
    {
        public GameObject egg;
    }

    public static GamePrefabs Instance;

    public GameObject[] allys;
    public CockroachSimulatorItems cockroachSimulatorItems = new CockroachSimulatorItems();

    void Awake()
    {
        Instance = this;
    }
}
