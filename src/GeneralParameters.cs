/*
 * Inspector asset holding ad rate, ad-free and in-app purchase window level settings.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "GeneralParameters", menuName = "Example Studio/GeneralParameters")]
public class GeneralParameters : ScriptableObject {
	public int adRate;

	public int adFreeLevelNumber;

	public bool iapWindowEnabled;

	public int iapWindowFreeLevelNumber;
}
