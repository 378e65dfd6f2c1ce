/*
 * Turns a tile's connection offsets into a code string of '1' and '0' characters, one per
 * direction, and rotates such codes. The dispatcher picks a four-direction or six-direction
 * template from the orientation type, and both templates go through the shared filler. The filler
 * walks the template in order, so the code's length and character order follow the template, not
 * the connections list. Rotation moves each set position one step forward in that order, wrapping
 * the last to the first.
 */
using System;
using System.Collections.Generic;

public static class GameplayViewUtils
{
    /// <summary>
    /// Converts a list of connections into a string code identifying the sprite to use.
    /// </summary>
    /// <returns>The string code.</returns>
    public static string GetConnectionsSpriteCodeFromList(Type orientationType, List<Point2D> connections)
    {
        if (orientationType == typeof(Direction))
        {
            return GetTetraConnectionsSpriteCodeFromList(connections);
        }
        else if (orientationType == typeof(DirectionHex))
        {
            return GetHexConnectionsSpriteCodeFromList(connections);
        }

        // Any other orientation type yields null, so callers get no code.
        return null;
    }

    public static string GetHexConnectionsSpriteCodeFromList(List<Point2D> connections)
    {
        var template = new List<Point2D>();
        template.Add(Point2D.N);
        template.Add(Point2D.NE);
        template.Add(Point2D.SE);
        template.Add(Point2D.S);
        template.Add(Point2D.SW);
        template.Add(Point2D.NW);

        return FillSpriteCodeBasedOnDataAndTemplate(connections, template);
    }

    public static string GetTetraConnectionsSpriteCodeFromList(List<Point2D> connections)
    {
        // Use a standard list to preserve order
        // Used because the default order of the directions isn't standard
        // and we need them to be consistent with the sprites order
        var template = new List<Point2D>();
        template.Add(Point2D.up);
        template.Add(Point2D.right);
        template.Add(Point2D.down);
        template.Add(Point2D.left);

        return FillSpriteCodeBasedOnDataAndTemplate(connections, template);
    }

    private static string FillSpriteCodeBasedOnDataAndTemplate(List<Point2D> data, List<Point2D> template)
    {
        var code = string.Empty;

        // Example with the four-direction template: connections {left, up} give "1001". Duplicates
        // and offsets missing from the template have no effect, and an empty list gives all zeros.
        for (var i = 0; i < template.Count; i++)
        {
            if (data.Contains(template[i]))
            {
                code += '1';
            }
            else
            {
                code += '0';
            }
        }

        return code;
    }

    public static string RotateSpriteCode(string code)
    {
        var connections = new bool[code.Length];

        var newCode = string.Empty;

        for (var i = 0; i < code.Length; i++)
        {
            if (code[i] == '1')
            {
                // Example: "1100" becomes "0110", and "0001" wraps to "1000". Any character other
                // than '1' is treated as '0'.
                connections[(i + 1) % code.Length] = true;
            }
        }

        for (int i = 0; i < connections.Length; i++)
        {
            if (connections[i])
            {
                newCode += '1';
            }
            else
            {
                newCode += '0';
            }
        }

        return newCode;
    }
}
