// The host: plays the Unity player's part (see README). Filled in by the host issue.
public static class Program
{
    public static void Main(string[] args)
    {
    }
}
