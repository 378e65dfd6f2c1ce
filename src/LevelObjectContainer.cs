/*
 * Asset holding the serialized level list, plus a lookup from id to level that is built on first
 * access.
 */
using System.Collections.Generic;
using UnityEngine;

public class LevelObjectContainer : ScriptableObject
{
    [SerializeField]
    private List<LevelObject> mLevels;

    private Dictionary<int, LevelObject> mLevelsByID;

    /// <summary>
    /// The serialized levels keyed by id, built on first use.
    /// </summary>
    public Dictionary<int, LevelObject> levels
    {
        get
        {
            if (mLevelsByID == null)
            {
                mLevelsByID = new Dictionary<int, LevelObject>();
                foreach (LevelObject level in mLevels)
                {
                    // The indexer assigns rather than adds, so a duplicate id keeps the later
                    // level instead of throwing.
                    mLevelsByID[level.id] = level;
                }
            }
            return mLevelsByID;
        }
    }
}
