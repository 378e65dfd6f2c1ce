using System;

namespace BI.Map
{
    /// <summary>
    /// One generator setting. width x height is the grid the generator fills; a symmetric set then
    /// mirrors it (MapGeneratorUtils.MakeSymmetrical). bulbs caps the wire ends, fill is the share
    /// of cells to use, teleports counts teleport tiles (0 or at least 2).
    /// </summary>
    [Serializable]
    public class MapGeneratorParameters
    {
        public int width;
        public int height;
        public bool hex;
        public int sources;
        public int bulbs;
        public int teleports;
        public float fill;
        public bool symmetric;
        public bool symmetryVertical;
    }
}
