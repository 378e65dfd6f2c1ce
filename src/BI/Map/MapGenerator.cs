/*
 * Builds a solved puzzle map from a seeded Random, then scrambles it. Generate places roots, grows
 * each into a tree one free neighbour at a time while counting wire ends, picks an entry end on a
 * source tree, and turns every linked cell into a tile; Scramble turns those tiles until the map
 * no longer counts as won. The links array is the shared state: null marks a free cell, and each
 * list holds the directions to linked neighbours, recorded on both cells. The order and count of
 * random calls decide which map a seed gives.
 */
using System;
using System.Collections.Generic;

namespace BI.Map
{
    /// <summary>
    /// Builds solved maps: wire trees grown over free cells from the sources and from all
    /// teleports but one; tree ends are bulbs, and one end of a source tree becomes the teleport
    /// that carries the energy to the others.
    /// </summary>
    public static class MapGenerator
    {
        public static MapModel Generate(MapGeneratorParameters parameters, Random random)
        {
            // Hex maps use DirectionHex and square maps Direction; this type picks both the map
            // and its neighbour directions.
            Type type = parameters.hex ? typeof(DirectionHex) : typeof(Direction);
            MapModel map = MapFactory.CreateMap(type, new Point2D(parameters.width, parameters.height));
            List<Point2D> directions = TileRotator.Get(type).directions;
            // A root that has not grown yet holds an empty list, which is how bare roots are told
            // apart from free cells.
            var links = new List<Point2D>[parameters.width, parameters.height];
            var tree = new int[parameters.width, parameters.height]; // index in roots of the cell's root
            var roots = new List<Point2D>();
            var open = new List<Point2D>(); // cells that may still have a free neighbour

            // Source roots take indices below sources and the rest seed teleport trees: with
            // sources 2 and teleports 3 there are 4 roots, indices 2 and 3 being teleports, and
            // the entry end adds the third. A cell picked twice is retried.
            while (roots.Count < parameters.sources + Math.Max(parameters.teleports - 1, 0))
            {
                var cell = new Point2D(random.Next(parameters.width), random.Next(parameters.height));
                if (links[cell.x, cell.y] == null)
                {
                    links[cell.x, cell.y] = new List<Point2D>();
                    tree[cell.x, cell.y] = roots.Count;
                    roots.Add(cell);
                    open.Add(cell);
                }
            }

            int ends = 0;
            // Cells to use, roots included: fill 0.5 on a 6x4 grid gives 12.
            int target = (int)(parameters.fill * parameters.width * parameters.height);
            for (int used = roots.Count; used < target && open.Count > 0;)
            {
                // Bare roots grow first; past the bulb cap only tree ends grow, which adds no end.
                List<Point2D> growing = open.FindAll(c => links[c.x, c.y].Count == 0);
                if (growing.Count == 0)
                {
                    // Growing a cell that is not an end adds one end, while growing an end only
                    // moves it, so once ends reaches bulbs the count stops rising; when no end can
                    // grow, the loop stops.
                    growing = ends < parameters.bulbs ? open : open.FindAll(c => IsEnd(links, roots, c));
                }
                if (growing.Count == 0)
                {
                    break;
                }
                Point2D from = growing[random.Next(growing.Count)];
                List<Point2D> free = directions.FindAll(d => IsFree(map, links, map.GetNeighbourPosition(from, d)));
                if (free.Count == 0)
                {
                    // Cells are only ever taken, never freed, so a cell with no free neighbour can
                    // drop out of open for good; used stays the same.
                    open.Remove(from);
                    continue;
                }
                Point2D direction = free[random.Next(free.Count)];
                Point2D to = map.GetNeighbourPosition(from, direction);
                // Counted before the link is added, while from still has its old link count.
                ends += IsEnd(links, roots, from) ? 0 : 1;
                links[from.x, from.y].Add(direction);
                // The new cell links back through the opposite direction, so both sides agree, and
                // it starts as an end of from's tree.
                links[to.x, to.y] = new List<Point2D> { direction.Opposite() };
                tree[to.x, to.y] = tree[from.x, from.y];
                open.Add(to);
                used++;
            }

            var sourceEnds = new List<Point2D>();
            for (int x = 0; x < parameters.width; x++)
            {
                for (int y = 0; y < parameters.height; y++)
                {
                    // Only cells with links are read, since free cells keep the default tree index
                    // 0.
                    if (links[x, y] != null && tree[x, y] < parameters.sources && IsEnd(links, roots, new Point2D(x, y)))
                    {
                        sourceEnds.Add(new Point2D(x, y));
                    }
                }
            }
            // (-1,-1) lies off the grid, so no cell matches it and no entry teleport is made.
            Point2D entry = parameters.teleports > 0 && sourceEnds.Count > 0 ? sourceEnds[random.Next(sourceEnds.Count)] : new Point2D(-1, -1);

            int id = 0;
            for (int x = 0; x < parameters.width; x++)
            {
                for (int y = 0; y < parameters.height; y++)
                {
                    var cell = new Point2D(x, y);
                    // Skips free cells and roots that never grew.
                    if (links[x, y] == null || links[x, y].Count == 0)
                    {
                        continue;
                    }
                    TileType tileType = TileType.Standard;
                    // && binds before ||: this is the entry, or a root of a teleport tree.
                    if (cell == entry || roots.Contains(cell) && tree[x, y] >= parameters.sources)
                    {
                        tileType = TileType.Teleport;
                    }
                    else if (roots.Contains(cell))
                    {
                        tileType = TileType.Source;
                    }
                    else if (links[x, y].Count == 1)
                    {
                        // Any other single-link cell is a tree end and becomes a bulb.
                        tileType = TileType.Destination;
                    }
                    map.AddTile(MapFactory.CreateTile(type, id++, cell, 0, links[x, y], map, tileType));
                }
            }
            return map;
        }

        /// <summary>
        /// Turns every turnable tile a random number of steps, again while the map is still solved.
        /// </summary>
        public static void Scramble(MapModel map, Random random)
        {
            int steps = TileRotator.Get(map.type).steps;
            var gameplayModel = new GameplayModel(map);
            do
            {
                for (int x = 0; x < map.size.x; x++)
                {
                    for (int y = 0; y < map.size.y; y++)
                    {
                        TileModel tile = map.GetTile(x, y);
                        // random.Next is drawn for every cell, empty ones too, and turning stops
                        // early once Rotate returns false.
                        for (int turns = random.Next(steps); tile != null && turns > 0 && tile.Rotate(); turns--)
                        {
                        }
                    }
                }
                // Every tile is turned again while the map still counts as won, so Scramble
                // returns only with a map that fails the victory check.
                gameplayModel.Initialize();
            }
            while (gameplayModel.CheckVictoryConditions());
        }

        private static bool IsFree(MapModel map, List<Point2D>[,] links, Point2D cell)
        {
            // Cells off the grid count as taken, which keeps growth inside the map.
            return cell.x >= 0 && cell.y >= 0 && cell.x < map.size.x && cell.y < map.size.y && links[cell.x, cell.y] == null;
        }

        private static bool IsEnd(List<Point2D>[,] links, List<Point2D> roots, Point2D cell)
        {
            // Roots are never ends, so a root with one link is neither counted as an end nor made
            // a bulb.
            return links[cell.x, cell.y].Count == 1 && !roots.Contains(cell);
        }
    }
}
