/*
 * Holds the progress bar state, with its icon, fill and hidden flag, reached through the static
 * Instance.
 */
using UnityEngine;

public class UIController : MonoBehaviour
{
    public static UIController Instance;

    [Header("Progress bar")]
    public Sprite progressIcon;
    public float progress;
    public bool progressHidden;

    void Awake()
    {
        Instance = this;
    }

    public void ResetProgressBar(Sprite icon, float value)
    {
        progressIcon = icon;
        progress = value;
        progressHidden = false;
    }

    public void ShowProgress(Sprite icon, float value, float maxValue, bool hide)
    {
        progressIcon = icon;
        // The fill is stored as a fraction, so 3 of 4 gives 0.75. A maxValue of 0 gives infinity,
        // or NaN for 0 of 0, as float division does.
        progress = value / maxValue;
        progressHidden = hide;
    }
}
