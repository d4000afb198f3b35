/*
 * A game-wide manager reached through the static Instance set in Awake. It holds the money and the
 * latest info text, which ShowInfo also logs.
 */
using UnityEngine;

namespace LANRIDOR
{
    public class GameManager : MonoBehaviour
    {
        public static GameManager Instance;

        public int money;
        public string info;

        void Awake()
        {
            Instance = this;
        }

        public void AddMoney(int amount)
        {
            money += amount;
        }

        public void ShowInfo(string text)
        {
            info = text;
            Debug.Log(text);
        }
    }
}
