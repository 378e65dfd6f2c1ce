/*
 * Folds a float angle in degrees into one turn whenever it is built or assigned. On top of that it
 * offers comparison, wrapped addition and subtraction, the width and midpoint of an arc, and the
 * clockwise heading of a 2D vector.
 */
using UnityEngine;

public struct DegAngle {
    private float _val;
    public DegAngle(float angle) {
        _val = Trim(angle);
    }
    public float val {
        get {
            return _val;
        }
        set {
            _val = Trim(value);
        }
    }
    /// <summary>
    /// Negative input counts back from 360, so -90 gives 270. Positive input is reduced modulo 360,
    /// so 450 gives 90.
    /// </summary>
    private static float Trim(float ang) {
        if (ang < 0) {
            return 360f - Mathf.Abs(ang) % 360f;
        }
        else {
            return ang % 360f;
        }
    }
    public static bool operator <= (DegAngle first, DegAngle second) {
        return first.val <= second.val;
    }
    public static bool operator <(DegAngle first, DegAngle second) {
        return first.val < second.val;
    }
    public static bool operator >= (DegAngle first, DegAngle second) {
        return first.val >= second.val;
    }
    public static bool operator > (DegAngle first, DegAngle second) {
        return first.val > second.val;
    }
    public static DegAngle operator - (DegAngle first, DegAngle second) {
        return new DegAngle(first.val - second.val);
    }
    public static DegAngle operator + (DegAngle first, DegAngle second) {
        return new DegAngle(first.val + second.val);
    }
    public static float GetSectionLength (DegAngle from, DegAngle to) {
        return (to - from).val;
    }
    public static DegAngle FindCenterAngle (DegAngle from, DegAngle to) {
        // When from is greater, the arc crosses zero, so to is lifted by a full turn: 350 and 10
        // give (350 + 370) / 2 = 360, which folds to 0.
        if (from > to) {
            return new DegAngle((from.val + (360f + to.val)) / 2);
        }
        else {
            return new DegAngle((from.val + to.val) / 2);
        }
    }
    public static DegAngle GetVectorAngle (Vector2 vector) {
        float output = Vector2.Angle(new Vector2(0f, 1f), vector);
        // The cross product's z equals -x, so it is positive only for vectors pointing left, and
        // those are mirrored. This makes right (1,0) 90 and left (-1,0) 270, measured clockwise
        // from up.
        if (Vector3.Cross(new Vector2(0f, 1f), vector).z > 0) {
            output = 360 - output;
        }
        return new DegAngle(output);
    }
}
