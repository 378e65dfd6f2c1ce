/*
 * Checks a map by building a new gameplay model and testing its victory conditions.
 */
using UnityEngine;

public class MapWinnableValidator : MapValidator {
	private GameplayModel gameplayModel;

	public MapWinnableValidator() : base() {
	}

	/// <summary>
	/// The parameter argument is ignored here, and each call replaces gameplayModel with a new
	/// instance.
	/// </summary>
	public override bool Validate(MapModel mapModel, int parameter = -1) {
		gameplayModel = new GameplayModel(mapModel);
		gameplayModel.Initialize();

		if (!gameplayModel.CheckVictoryConditions()) {
			// A failing map is logged as a warning before false is returned.
			Debug.LogWarning("MAP NOT WINNABLE!");

			return false;
		}

		return true;
	}
}
