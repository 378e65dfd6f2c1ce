/*
 * Level data asset: id, grid size, tile list, hex flag and notification texts.
 */
using System.Collections.Generic;
using UnityEngine;

public class LevelObject : ScriptableObject
{
    public int id;
    public Point2D size;
    public List<SerializedTile> tiles;
    public bool hex;
    public bool forcePosition;

    public string notificationTitle;
    public string notificationText;
}
