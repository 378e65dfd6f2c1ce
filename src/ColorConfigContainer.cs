/*
 * An editor-creatable asset that holds a list of color configurations plus one separate special
 * configuration.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "ColorConfigContainer", menuName = "TeldaLix/ColorConfigContainer")]
public class ColorConfigContainer : ScriptableObject
{
	public List<ColorConfig> colorConfigs;
    public ColorConfig specialColorConfig;
}
