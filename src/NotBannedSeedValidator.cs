/// <summary>
/// Rejects a map when the parameter passed to Validate equals any value in the fixed seed list, and
/// accepts it otherwise. The map itself is never read, and the base gets an empty array.
/// </summary>
public class NotBannedSeedValidator : MapValidator
{
	private static int[] BANNED_SEEDS = new int[] { 570, 590, 620, 731, 732, 750, 850, 872, 873, 900, 950, 1100, 1060, 1110, 1211, 1250, 1400, 1530, 1980, 1260, 1270, 1280, 1281, 1290, 1320, 1360, 1362, 1440, 1442, 1443, 1120, 1170, 1171, 1200, 1212, 1213, 1214, 1680, 1681 };

	public NotBannedSeedValidator() : base(new int[0])
	{
	}

	public override bool Validate(MapModel mapModel, int parameter = -1)
	{
		for (int i = 0; i < BANNED_SEEDS.Length; i++)
		{
			if (parameter == BANNED_SEEDS[i])
			{
				return false;
			}
		}
		return true;
	}
}
