using System;
using System.Collections.Generic;
using BI.Map;
using UnityEngine;

/// <summary>
/// Makes the map of a generated or baked level. Global, as LevelOrientationCommand names it
/// without a using; the generator itself is BI.Map.MapGenerator.
/// </summary>
public class MapGeneratorWrapper : MonoBehaviour
{
    [SerializeField]
    private List<MapGeneratorParameters> mParameters;

    public event Action<MapModel, int> MapGenerated;

    /// <summary>
    /// The seed is levelID, or bakedData when levelID is -1; a seed whose map fails a validator
    /// moves on to the next one. MapGenerated is raised before this returns.
    /// </summary>
    public void GenerateMap(int levelID, int bakedData, int parametersID)
    {
        MapGeneratorParameters parameters = mParameters[parametersID];
        int seed = levelID == -1 ? bakedData : levelID;
        MapValidator winnableValidator = new MapWinnableValidator();
        MapValidator notBannedSeedValidator = new NotBannedSeedValidator();
        while (true)
        {
            var random = new System.Random(seed);
            MapModel map = MapGenerator.Generate(parameters, random);
            if (parameters.symmetric)
            {
                map = MapGeneratorUtils.MakeSymmetrical(map, parameters.symmetryVertical);
            }
            if (map.destinationTiles.Count > 0 && winnableValidator.Validate(map) && notBannedSeedValidator.Validate(map, seed))
            {
                MapGenerator.Scramble(map, random);
                if (MapGenerated != null)
                {
                    MapGenerated(map, seed);
                }
                return;
            }
            seed++;
        }
    }
}
