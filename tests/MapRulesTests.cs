using System;
using System.Collections.Generic;
using System.Linq;
using BI.Map;
using UnityEngine;
using Xunit;

// Energy, distances, turns and neighbours of the map model; generated, mirrored and stored levels.
public class MapRulesTests
{
    static int[] Ranges(MoveCompletedData data, params TileModel[] tiles)
    {
        return tiles.Select(t => Array.FindIndex(data.tilesSortedByRange, r => r.Contains(t))).ToArray();
    }

    // Energy spreads from the sources through wires facing each other; a turn that cuts tiles off
    // takes their energy; the move that lights every bulb is reported, then the win.
    [Fact]
    public void EnergyFlowsOnlyThroughFacingWiresAndLeavesCutOffTiles()
    {
        MapModel map = Kit.Map(false, 3, 2);
        TileModel source = Kit.Tile(map, 0, 0, "0100", TileType.Source);
        TileModel wire = Kit.Tile(map, 1, 0, "0101");
        TileModel bulb = Kit.Tile(map, 2, 0, "0001", TileType.Destination);
        TileModel stray = Kit.Tile(map, 0, 1, "0010"); // faces the source, which does not face it
        var model = new GameplayModel(map);
        string events = "";
        model.OnMoveCompleted = d => events += "move ";
        model.OnGameplayWon = () => events += "won";
        model.Initialize();
        Assert.True(wire.hasEnergy && bulb.hasEnergy && model.CheckVictoryConditions());
        Assert.False(stray.hasEnergy);

        model.HandlePlayerInput(wire.id);
        Assert.False(wire.hasEnergy || bulb.hasEnergy);
        Assert.True(source.hasEnergy);

        model.HandlePlayerInput(wire.id);
        Assert.True(bulb.hasEnergy);
        Assert.Equal("move move won", events);
    }

    // Energy reaches every teleport; a teleport hop counts one step whatever the list order, and a
    // turned teleport starts all teleports at distance 1.
    [Fact]
    public void TeleportsCarryEnergyAndCountOneStep()
    {
        MapModel map = Kit.Map(false, 5, 3);
        TileModel far = Kit.Tile(map, 3, 2, "0100", TileType.Teleport);
        TileModel entry = Kit.Tile(map, 1, 0, "0001", TileType.Teleport);
        TileModel near = Kit.Tile(map, 3, 0, "0100", TileType.Teleport);
        TileModel source = Kit.Tile(map, 0, 0, "0100", TileType.Source);
        TileModel farBulb = Kit.Tile(map, 4, 2, "0001", TileType.Destination);
        TileModel nearBulb = Kit.Tile(map, 4, 0, "0001", TileType.Destination);
        var model = new GameplayModel(map);
        MoveCompletedData data = null;
        model.OnMoveCompleted = d => data = d;
        model.Initialize();
        Assert.True(far.hasEnergy && farBulb.hasEnergy && nearBulb.hasEnergy && model.CheckVictoryConditions());

        model.HandlePlayerInput(source.id);
        Assert.Same(source, data.impossibleTileMove);
        Assert.Equal(new[] { 0, 1, 2, 2, 3, 3 }, Ranges(data, source, entry, far, near, farBulb, nearBulb));

        model.HandlePlayerInput(near.id);
        Assert.Null(data.impossibleTileMove);
        Assert.Equal(new[] { 0, 1, 1, 1, 2, 2 }, Ranges(data, near, entry, far, nearBulb, source, farBulb));
        Assert.False(nearBulb.hasEnergy);
    }

    // Distances start at the turned tile and also reach neighbours it faced before the turn;
    // tiles not linked to it get none.
    [Fact]
    public void DistancesCountFromTheTurnedTileAlongOldAndNewWires()
    {
        MapModel map = Kit.Map(false, 3, 3);
        TileModel turned = Kit.Tile(map, 1, 1, "0101");
        TileModel left = Kit.Tile(map, 0, 1, "0100", TileType.Source);
        TileModel right = Kit.Tile(map, 2, 1, "0001");
        TileModel up = Kit.Tile(map, 1, 2, "0110");
        TileModel corner = Kit.Tile(map, 2, 2, "0001");
        TileModel loose = Kit.Tile(map, 0, 0, "1000");
        var model = new GameplayModel(map);
        MoveCompletedData data = null;
        model.OnMoveCompleted = d => data = d;
        model.Initialize();

        model.HandlePlayerInput(turned.id);
        Assert.Equal(3, data.tilesSortedByRange.Length);
        Assert.Equal(new[] { 0, 1, 1, 1, 2, -1 }, Ranges(data, turned, left, right, up, corner, loose));
        Assert.Equal(-1, loose.currentDistance);

        model.HandlePlayerInput(left.id);
        Assert.Equal(0, left.rotation);
        Assert.Equal(new[] { 0, -1 }, Ranges(data, left, turned));
    }

    // Direction i points i steps clockwise from up (90 or 60 degrees a step) in MapModel's layout;
    // off the grid there is no neighbour, and a turn moves every wire one direction on.
    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void NeighboursAndTurnsFollowTheGridLayout(bool hex)
    {
        MapModel map = Kit.Map(hex, 4, 3);
        TileRotator rotator = TileRotator.Get(map.type);
        int steps = rotator.steps;
        for (int x = 0; x < 4; x++)
        {
            for (int y = 0; y < 3; y++)
            {
                Kit.Tile(map, x, y, "1".PadRight(steps, '0'));
            }
        }
        foreach (TileModel tile in Kit.Tiles(map).ToList())
        {
            var (cx, cy) = Kit.Centre(map, tile.position);
            for (int i = 0; i < steps; i++)
            {
                double a = i * 2 * Math.PI / steps;
                TileModel expected = Kit.Tiles(map).FirstOrDefault(t =>
                {
                    var (tx, ty) = Kit.Centre(map, t.position);
                    return Math.Abs(tx - cx - Math.Sin(a)) < 1e-3 && Math.Abs(ty - cy - Math.Cos(a)) < 1e-3;
                });
                Assert.Same(expected, map.GetTileByPositionAndConnection(tile.position, rotator.directions[i]));
                Assert.Equal(rotator.directions[i], tile.rotatedConnections[0]);
                tile.Rotate();
            }
            Assert.Equal(0, tile.rotation);
        }
    }

    // The sprite code of a turned tile is the turned sprite code of the unturned one.
    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void SpriteCodesTurnWithTheTiles(bool hex)
    {
        Type type = hex ? typeof(DirectionHex) : typeof(Direction);
        TileRotator rotator = TileRotator.Get(type);
        for (int bits = 1; bits < 1 << rotator.steps; bits++)
        {
            List<Point2D> connections = rotator.directions.Where((d, i) => (bits >> i & 1) == 1).ToList();
            string code = GameplayViewUtils.GetConnectionsSpriteCodeFromList(type, connections);
            Assert.Equal(connections.Count, code.Count(c => c == '1'));
            Assert.Equal('1', code[rotator.directions.IndexOf(connections[0])]);
            Assert.Equal(GameplayViewUtils.RotateSpriteCode(code), GameplayViewUtils.GetConnectionsSpriteCodeFromList(type, rotator.Rotate(connections, 1)));
        }
    }

    // The map raised is scrambled, solved with every tile turned back to 0, and passes both
    // validators for the seed it reports (level id, or baked data; a rejected seed moves on).
    [Theory]
    [InlineData(570, -1, 0, 571, 6, 8)]
    [InlineData(-1, 24, 1, 24, 6, 5)]
    [InlineData(288, -1, 2, 289, 5, 7)]
    public void GeneratedLevelsAreValidatedAndScrambled(int levelID, int bakedData, int parametersID, int seed, int width, int height)
    {
        Kit.Fresh();
        var sets = new List<MapGeneratorParameters>
        {
            new MapGeneratorParameters { width = 6, height = 8, sources = 1, bulbs = 8, fill = 0.8f },
            new MapGeneratorParameters { width = 3, height = 4, sources = 1, bulbs = 3, fill = 0.8f, symmetric = true },
            new MapGeneratorParameters { width = 5, height = 3, hex = true, sources = 1, bulbs = 4, teleports = 2, fill = 0.8f, symmetric = true, symmetryVertical = true },
        };
        var wrapper = Scenes.Set(new GameObject("Levels").AddComponent<MapGeneratorWrapper>(), "mParameters", sets);
        MapModel map = null;
        int raisedSeed = -1;
        wrapper.MapGenerated += (m, s) => { map = m; raisedSeed = s; };
        wrapper.GenerateMap(levelID, bakedData, parametersID);

        Assert.Equal(seed, raisedSeed);
        Assert.Equal(new Point2D(width, height), map.size);
        Assert.False(new MapWinnableValidator().Validate(map));
        foreach (TileModel tile in Kit.Tiles(map))
        {
            while (tile.rotation != 0)
            {
                tile.Rotate();
            }
        }
        Assert.True(new MapWinnableValidator().Validate(map) && new NotBannedSeedValidator().Validate(map, raisedSeed));
        Assert.NotEmpty(map.destinationTiles);
    }

    // Every tile gets a mirror image in the new half: same kind, mirrored wires (turns included),
    // same energy.
    [Theory]
    [InlineData(false, true)]
    [InlineData(false, false)]
    [InlineData(true, true)]
    [InlineData(true, false)]
    public void MakeSymmetricalMirrorsEveryTile(bool hex, bool vertical)
    {
        var parameters = new MapGeneratorParameters { width = 4, height = 3, hex = hex, sources = 1, bulbs = 3, teleports = hex ? 2 : 0, fill = 0.9f };
        var random = new System.Random(5);
        MapModel map = MapGenerator.Generate(parameters, random);
        MapGenerator.Scramble(map, random);
        new GameplayModel(map).Initialize();
        var before = Kit.Tiles(map).ToDictionary(t => t, t => (t.tileType, t.rotatedConnections.ToList(), t.hasEnergy));

        MapModel mirrored = MapGeneratorUtils.MakeSymmetrical(map, vertical);
        new GameplayModel(mirrored).Initialize();
        Assert.Equal(2 * before.Count, Kit.Tiles(mirrored).Count());
        double k = hex ? Math.Sqrt(3) / 2 : 1;
        foreach (var (tile, (type, wires, energy)) in before)
        {
            var (cx, cy) = Kit.Centre(mirrored, tile.position);
            (double x, double y) image = vertical ? (cx, 2 * parameters.height - cy) : ((2 * parameters.width - 1) * k - cx, cy + (hex ? 0.5 : 0));
            TileModel copy = Kit.Tiles(mirrored).Single(t => Math.Abs(Kit.Centre(mirrored, t.position).x - image.x) < 1e-3 && Math.Abs(Kit.Centre(mirrored, t.position).y - image.y) < 1e-3);
            Assert.Equal(type, copy.tileType);
            Assert.Equal(wires.Select(c => vertical ? new Point2D(c.x, -c.y) : new Point2D(-c.x, c.y)).OrderBy(c => c.GetHashCode()), copy.rotatedConnections.OrderBy(c => c.GetHashCode()));
            Assert.True(energy == tile.hasEnergy && energy == copy.hasEnergy);
        }
    }

    // Custom, special and rewarded levels are found by id and read back tile for tile (hex columns
    // keep their parity); baked ranges (inclusive) give their seed and generator set; any other id
    // is left to the generator.
    [Fact]
    public void LevelContainerResolvesEachLevelSource()
    {
        Kit.Fresh();
        LevelContainer levels = Kit.Levels();
        foreach (int id in new[] { 0, 100001, 100002, 200001 })
        {
            Assert.True(levels.HasCustomLevel(id));
            LevelObject level = levels.GetCustomLevel(id);
            MapModel map = MapSerializer.Deserialize(level);
            Assert.Equal(id, level.id);
            for (int i = 0; i < level.tiles.Count; i++)
            {
                SerializedTile stored = level.tiles[i];
                TileModel tile = map.GetTile(i);
                Assert.Equal((stored.code, stored.type, stored.x & 1), (GameplayViewUtils.GetConnectionsSpriteCodeFromList(map.type, tile.connections), tile.tileType, tile.position.x & 1));
            }
        }

        Assert.False(levels.HasBakedLevel(0));
        foreach (var (id, seed, set) in new[] { (1, 11, 1), (10, 109, 1), (11, 12, 2), (20, 110, 2) })
        {
            Assert.True(levels.HasBakedLevel(id));
            Tuple<int, int> baked = levels.GetBakedLevelDataAndParametersID(id);
            Assert.Equal((seed, set), (baked.first, baked.second));
        }
        Assert.False(levels.HasCustomLevel(21) || levels.HasBakedLevel(21));
        Assert.Null(levels.GetBakedLevelDataAndParametersID(21));
        Assert.Null(levels.GetCustomLevel(21));
    }
}
