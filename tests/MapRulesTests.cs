using System;
using System.Collections.Generic;
using System.Linq;
using BI.Map;
using UnityEngine;
using Xunit;

// Energy, distances, turns and neighbours of the map model; generated, mirrored and stored levels.
public class MapRulesTests
{
    // A level as the level files hold it, read by MapSerializer. Tiles are "x,y,code" or
    // "x,y,code,Type", code one '1' per wire in sprite-code order; they come back in that order.
    static TileModel[] Level(out MapModel map, bool hex, int width, int height, params string[] tiles)
    {
        var level = ScriptableObject.CreateInstance<LevelObject>();
        (level.hex, level.forcePosition, level.size) = (hex, true, new Point2D(width, height));
        level.tiles = tiles.Select(t => t.Split(',')).Select(p => new SerializedTile { x = int.Parse(p[0]), y = int.Parse(p[1]), code = p[2], type = p.Length > 3 ? Enum.Parse<TileType>(p[3]) : TileType.Standard }).ToList();
        MapModel read = map = MapSerializer.Deserialize(level);
        return level.tiles.Select((t, i) => read.GetTile(i)).ToArray();
    }

    static Vector2 Centre(MapModel map, Point2D p) => TileViewFactory.GetTilePosition(map, p);

    static int[] Ranges(MoveCompletedData data, params TileModel[] tiles)
    {
        return tiles.Select(t => Array.FindIndex(data.tilesSortedByRange, r => r.Contains(t))).ToArray();
    }

    // Energy spreads from the sources through wires facing each other; a turn that cuts tiles off
    // takes their energy; the move that lights every bulb is reported, then the win.
    [Fact]
    public void EnergyFlowsOnlyThroughFacingWiresAndLeavesCutOffTiles()
    {
        // The stray tile faces the source, which does not face it.
        TileModel[] t = Level(out MapModel map, false, 3, 2, "0,0,0100,Source", "1,0,0101", "2,0,0001,Destination", "0,1,0010");
        var (source, wire, bulb, stray) = (t[0], t[1], t[2], t[3]);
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
        TileModel[] t = Level(out MapModel map, false, 5, 3, "3,2,0100,Teleport", "1,0,0001,Teleport", "3,0,0100,Teleport", "0,0,0100,Source", "4,2,0001,Destination", "4,0,0001,Destination");
        var (far, entry, near, source, farBulb, nearBulb) = (t[0], t[1], t[2], t[3], t[4], t[5]);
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
        TileModel[] t = Level(out MapModel map, false, 3, 3, "1,1,0101", "0,1,0100,Source", "2,1,0001", "1,2,0110", "2,2,0001", "0,0,1000");
        var (turned, left, right, up, corner, loose) = (t[0], t[1], t[2], t[3], t[4], t[5]);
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

    // Direction i points i steps clockwise from up (90 or 60 degrees a step) as TileViewFactory places
    // the tiles; off the grid there is no neighbour, and a turn moves every wire one direction on.
    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void NeighboursAndTurnsFollowTheGridLayout(bool hex)
    {
        TileRotator rotator = TileRotator.Get(hex ? typeof(DirectionHex) : typeof(Direction));
        int steps = rotator.steps;
        TileModel[] tiles = Level(out MapModel map, hex, 4, 3, Enumerable.Range(0, 12).Select(i => i / 3 + "," + i % 3 + ",1".PadRight(steps + 1, '0')).ToArray());
        foreach (TileModel tile in tiles)
        {
            Vector2 c = Centre(map, tile.position);
            for (int i = 0; i < steps; i++)
            {
                double a = i * 2 * Math.PI / steps;
                TileModel expected = tiles.FirstOrDefault(t => Math.Abs(Centre(map, t.position).x - c.x - Math.Sin(a)) < 1e-3 && Math.Abs(Centre(map, t.position).y - c.y - Math.Cos(a)) < 1e-3);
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
    [InlineData(-1, 24, 1, 24, 6, 5)]
    [InlineData(288, -1, 2, 289, 5, 7)]
    public void GeneratedLevelsAreValidatedAndScrambled(int levelID, int bakedData, int parametersID, int seed, int width, int height)
    {
        Kit.Fresh();
        var wrapper = Scenes.Load(new GameObject("Levels").AddComponent<MapGeneratorWrapper>(), "MapGeneratorWrapper");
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
        float shift = hex ? 0.5f : 0;
        foreach (var (tile, (type, wires, energy)) in before)
        {
            Vector2 at = Centre(mirrored, tile.position);
            Vector2 image = vertical ? new Vector2(at.x, -at.y - shift) : new Vector2(-at.x, at.y + shift);
            TileModel copy = Kit.Tiles(mirrored).Single(t => Math.Abs(Centre(mirrored, t.position).x - image.x) < 1e-3 && Math.Abs(Centre(mirrored, t.position).y - image.y) < 1e-3);
            Assert.Equal(type, copy.tileType);
            Assert.Equal(wires.Select(c => vertical ? new Point2D(c.x, -c.y) : new Point2D(-c.x, c.y)).OrderBy(c => c.GetHashCode()), copy.rotatedConnections.OrderBy(c => c.GetHashCode()));
            Assert.True(energy == tile.hasEnergy && energy == copy.hasEnergy);
        }
    }

    // Custom, special and rewarded levels are found by id and read back tile for tile (hex columns
    // keep their parity); baked ranges are inclusive; any other id is left to the generator.
    [Fact]
    public void LevelContainerResolvesEachLevelSource()
    {
        Kit.Fresh();
        LevelContainer levels = Scenes.Load(new GameObject("Levels").AddComponent<LevelContainer>(), "LevelContainer");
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
        Assert.All(new[] { 1, 10, 11, 20 }, id => Assert.True(levels.HasBakedLevel(id) && levels.GetBakedLevelDataAndParametersID(id) != null));
        Assert.False(levels.HasCustomLevel(21) || levels.HasBakedLevel(21));
        Assert.Null(levels.GetBakedLevelDataAndParametersID(21));
        Assert.Null(levels.GetCustomLevel(21));
    }
}
