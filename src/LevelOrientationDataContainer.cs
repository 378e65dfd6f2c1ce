/*
 * Plain mutable fields, shared as a singleton through the gameplay UI context.
 */
using UnityEngine;

public class LevelOrientationDataContainer
{
	public bool clicked;
	public float latchedTime;
	public int changedCount;
	public bool rightSide;
}
