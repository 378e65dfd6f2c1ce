/*
 * An editor-created asset holding connection sprites. It has lists of on/off sprite pairs, each
 * tagged with a string code, plus single sprites for destination, source, teleport and glow.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Adds an entry to the editor's Create menu for making this asset.
/// </summary>
[CreateAssetMenu(fileName = "ConnectionsContainer", menuName = "Sample Studio/ConnectionsContainer")]
public class ConnectionsContainer : ScriptableObject
{
	public List<ConnectionSpriteContainer> sprites;
	public List<ConnectionSpriteContainer> specialSprites;
	public Sprite destinationSprite;
	public Sprite sourceSprite;
	public Sprite teleportSprite;
	public Sprite glowSprite;
}

[System.Serializable]
public class ConnectionSpriteContainer
{
	public Sprite sprite_on;
	public Sprite sprite_off;
	public string code;
}
