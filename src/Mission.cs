using UnityEngine;

public class Mission
{
    // Each task's progress is saved under its name.
    public static void Progress(TaskType task, int amount)
    {
        PlayerPrefs.SetInt("mission" + task, PlayerPrefs.GetInt("mission" + task) + amount);
    }
}
