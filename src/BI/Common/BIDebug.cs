namespace BI.Common
{
    /// <summary>
    /// The studio's log class. Only TileAnimationFactory names it (aliased as Debug) and it logs
    /// nothing through it, so the class has no members.
    /// </summary>
    public static class BIDebug
    {
    }
}
