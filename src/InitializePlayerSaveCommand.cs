/*
 * Command that sets up player saving with a cloud save service and a local PlayerPrefs service.
 */
using BI.Save;
using BI.Social;

using strange.extensions.command.impl;

public class InitializePlayerSaveCommand : Command {
	[Inject]
	public IPlayerSave playerSave { get; set; }

	[Inject]
	public SocialService socialService { get; set; }

	public override void Execute() {
		// The injected social service is handed to the cloud save service.
		playerSave.Initialize(new AndroidCloudSaveService("CLOUD_SAVE_KEY_PLACEHOLDER", "CLOUD_SAVE_SECRET_PLACEHOLDER", socialService), new PlayerPrefsService("PLAYER_PREFS_KEY_PLACEHOLDER"));
	}
}
