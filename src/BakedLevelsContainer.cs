using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Levels rangeFrom to rangeTo (inclusive) made by the generator with parameter set
/// generatorParametersID from a stored seed each.
/// </summary>
public class BakedLevelsContainer : ScriptableObject
{
    public int rangeFrom;
    public int rangeTo;
    public int generatorParametersID;

    [SerializeField]
    private List<int> mSeeds;

    public int GetLevelData(int id)
    {
        return mSeeds[id - rangeFrom];
    }
}
