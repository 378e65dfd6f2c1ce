/*
 * Holds palettes of foreground and top/bottom background colors and picks one per seed.
 * ColorConfigProvider seeds Unity's global random generator and chooses an index into the
 * container's list. Every getter then returns that palette's color, unless the current gameplay is
 * marked special, in which case the container's single special palette is used instead. Initialize
 * must run before any non-special getter.
 */
using System;
using UnityEngine;

[Serializable]
public class ColorConfig
{
    public Color foreground;

    public Color foregroundOn;

    public Color backgroundTop;

    public Color backgroundBottom;
}

/// <summary>
/// Pair returned by GetBackgroundColors for a top-to-bottom background gradient.
/// </summary>
public struct GradientColors
{
    public Color topColor;
    public Color bottomColor;

    public GradientColors(Color topColor, Color bottomColor)
    {
        this.topColor = topColor;
        this.bottomColor = bottomColor;
    }
}

public class ColorConfigProvider : MonoBehaviour
{
    [SerializeField]
    ColorConfigContainer colorConfigContainer;

    /// <summary>
    /// Index into colorConfigs set by Initialize; stays 0 until then.
    /// </summary>
    int currentIndex;

    [Inject]
    public CurrentGameplayInfo currentGameplayInfo { get; set; }

    public void Initialize(int seed)
    {
        // Reseeding the shared UnityEngine.Random makes the same seed always pick the same
        // palette, and it also resets the sequence for every other user of UnityEngine.Random.
        UnityEngine.Random.InitState(seed);
        // The integer Range excludes its maximum, so 5 configs give an index from 0 to 4.
        currentIndex = UnityEngine.Random.Range(0, colorConfigContainer.colorConfigs.Count);
    }

    public Color GetForegroundOnColor()
    {
        if (currentGameplayInfo.special)
        {
            return colorConfigContainer.specialColorConfig.foregroundOn;
        }

        return colorConfigContainer.colorConfigs[currentIndex].foregroundOn;
    }

    public Color GetForegroundColor()
    {
        if (currentGameplayInfo.special)
        {
            return colorConfigContainer.specialColorConfig.foreground;
        }

        return colorConfigContainer.colorConfigs[currentIndex].foreground;
    }

    public GradientColors GetBackgroundColors()
    {
        if (currentGameplayInfo.special)
        {
            return new GradientColors(colorConfigContainer.specialColorConfig.backgroundTop, colorConfigContainer.specialColorConfig.backgroundBottom);
        }

        return new GradientColors(colorConfigContainer.colorConfigs[currentIndex].backgroundTop, colorConfigContainer.colorConfigs[currentIndex].backgroundBottom);
    }
}
