using BI.Strange;

using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Keeps track of current gameplay infos.
/// </summary>
public class CurrentGameplayInfo
{
    public UnityAction Changed;

    private int mCurrentLevelID;
    private int specialID = -1;
    /// <summary>
    /// Starting at -1 means the first currentLevelID assignment brings this to 0.
    /// </summary>
    public int gamesStarted = -1;

    public bool bPlayingMaxLevel = true;

    /// <summary>
    /// While special is set, currentLevelID returns specialID. The next assignment only clears the
    /// flag and ignores the assigned value.
    /// </summary>
    public bool special { get; private set; }

    public bool won = false;//did user win this level

    public bool bLevelFinished = false; //to end gameplay

    public void Initialize(int levelID)
    {
        mCurrentLevelID = levelID;
    }

    public void ActivateSpecial(int id)
    {
        special = true;
        specialID = id;
    }

    /// <summary>
    /// Used by cloud save when other device already has completed more levels than the current one.
    /// </summary>
    /// <param name="lvlID">Lvl ID.</param>
    public void SetCloudSaveMaxLevel(int lvlID)
    {
        // This bypasses the setter: no gamesStarted increment, no clamp and no Changed event.
        mCurrentLevelID = lvlID;
    }

    public int currentLevelID
    {
        get
        {
            if (special)
            {
                return specialID;
            }
            return mCurrentLevelID;
        }
        set
        {
            if (special)
            {
                special = false;
                gamesStarted++;
                if (Changed != null)
                {
                    Changed();
                }
                return;
            }

            gamesStarted++;
            int oldId = mCurrentLevelID;
            mCurrentLevelID = value;

            // Negative IDs clamp to 0, so assigning -3 stores 0.
            if (mCurrentLevelID < 0)
            {
                mCurrentLevelID = 0;
            }

            //dispatch signal if level actually changes
            if (oldId != mCurrentLevelID)
            {
                if (Changed != null)
                {
                    Changed();
                }
            }
        }
    }
}
