/*
 * Copies remote config values into the serialized GeneralParameters, passing each current value as
 * the fallback so a missing key keeps the inspector value. Refresh runs on Intialize and on each
 * config change while the component is enabled, and then pushes the ad rate into the ad service.
 */
using UnityEngine;

using BI.Ads;

public class GeneralParametersProvider : MonoBehaviour
{
	[SerializeField]
	private GeneralParameters mGeneralParameters;

	private MainAdService mainAdService;

	public void Intialize(MainAdService mainAdService)
	{
		this.mainAdService = mainAdService;
		Refresh();
	}

	void OnEnable()
	{
		VELREVEL.Backend.RemoteConfig.OnChange += Refresh;
	}

	void OnDisable()
	{
		VELREVEL.Backend.RemoteConfig.OnChange -= Refresh;
	}

	void Refresh()
	{
		mGeneralParameters.adFreeLevelNumber = VELREVEL.Backend.RemoteConfig.GetInt("adFreeLevelNumber", mGeneralParameters.adFreeLevelNumber);
		mGeneralParameters.adRate = VELREVEL.Backend.RemoteConfig.GetInt("interstitialShowRate", mGeneralParameters.adRate);
		mGeneralParameters.iapWindowFreeLevelNumber = VELREVEL.Backend.RemoteConfig.GetInt("iapWindowFreeLevelNumber", mGeneralParameters.iapWindowFreeLevelNumber);
		mGeneralParameters.iapWindowEnabled = VELREVEL.Backend.RemoteConfig.GetBool("iapWindowEnabled", mGeneralParameters.iapWindowEnabled);

		// Until Intialize supplies the service this stays null, so a config change before then
		// updates only the parameters.
		if (mainAdService != null) {
			mainAdService.adShowRate = mGeneralParameters.adRate;
		}
	}

	public GeneralParameters parameters
	{
		get
		{
			return mGeneralParameters;
		}
	}
}
