/*
 * Looks up levels by id across three serialized dictionaries (regular, special and rewarded) and a
 * list of baked containers that each cover an inclusive id range. Custom lookups check regular,
 * then special, then rewarded, so an id present in more than one dictionary resolves to the
 * earliest. Baked lookups use the first container in list order whose range contains the id.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class LevelContainer : MonoBehaviour
{
	[SerializeField]
	private LevelObjectContainer mLevelContainer;

	[SerializeField]
	private List<BakedLevelsContainer> mBakedLevelContainers;

	[SerializeField]
	private LevelObjectContainer mSpecialLevelContainer;

	[SerializeField]
	private LevelObjectContainer mRewardedLevelContainer;

	public bool HasCustomLevel (int id)
	{
		return mLevelContainer.levels.ContainsKey(id) || mSpecialLevelContainer.levels.ContainsKey(id) || mRewardedLevelContainer.levels.ContainsKey(id);
	}

	public bool GetSpecialLevel(int id)
	{
		// Unlike GetCustomLevel, indexing throws KeyNotFoundException when the id is not in the
		// special dictionary.
		return mSpecialLevelContainer.levels [id];
	}

	public Dictionary<int, LevelObject> rewardedLevels
	{
		get
		{
			return mRewardedLevelContainer.levels;
		}
	}

	public Dictionary<int, LevelObject> specialLevels
	{
		get
		{
			return mSpecialLevelContainer.levels;
		}
	}

	public LevelObject GetCustomLevel (int id)
	{
		if(mLevelContainer.levels.ContainsKey(id))
		{
			return mLevelContainer.levels[id];
		}
		if(mSpecialLevelContainer.levels.ContainsKey(id))
		{
			return mSpecialLevelContainer.levels[id];
		}
		if(mRewardedLevelContainer.levels.ContainsKey(id))
		{
			return mRewardedLevelContainer.levels[id];
		}
		// Null means the id is in none of the three dictionaries.
		return null;
	}

	public bool HasBakedLevel (int id)
	{
		foreach (var container in mBakedLevelContainers) 
		{
			// Both ends are inclusive; a container with range 1 to 100 matches ids 1 and 100.
			if (id >= container.rangeFrom && id <= container.rangeTo)
			{
				return true;
			}
		}
		return false;
	}

	public Tuple<int,int> GetBakedLevelDataAndParametersID (int id)
	{
		foreach (var container in mBakedLevelContainers) 
		{
			if (id >= container.rangeFrom && id <= container.rangeTo)
			{
				// Item1 is the container's level data for this id, and Item2 its generator
				// parameters id; the method returns null when no range matches.
				return new Tuple<int, int>(container.GetLevelData(id), container.generatorParametersID);
			}
		}
		return null;
	}
}
