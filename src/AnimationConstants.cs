/*
 * Tuning values for timing: window transitions and menus, tile rotation and energizing,
 * screenshots and banners. They are mutable static fields rather than constants, so code anywhere
 * can change them at runtime.
 */
using UnityEngine;

public static class AnimationConstants
{
	public static float INVERT_DURATION = 0.75f;
	public static float TRANSITION_DURATION = 0.75f;
	public static float MENU_SHOW_DURATION = 0.25f;
	public static float MENU_HIDE_DURATION = 0.2f;
	public static float TILE_ROTATE_DURATION = .09f;
	public static float SCREENSHOT_TRANSIT_DURATION = 1f;
	public static float TILE_ENERGIZE_DURATION = 0.2f;
	public static float TILE_ENERGIZE_DELAY = 0.01f;
	public static float IMPOSSIBLE_MOVE_DURATION = .3f;
    public static float REWARDED_LEVEL_BANNER_SHOW = 0.3f;
}
