/*
 * Each frame, this resizes its own RectTransform to wrap a child's rect plus padding, on whichever
 * axes are enabled, and never below a minimum size. It also runs in the editor.
 */
using UnityEngine;

[ExecuteInEditMode]
public class FitToRectTransform : MonoBehaviour
{
    [SerializeField]
    private RectTransform child;

    [SerializeField]
    private bool horizontal;
    [SerializeField]
    private bool vertical;

    [SerializeField]
    private Vector2 padding;
    [SerializeField]
    private Vector2 minSize;

    RectTransform mRectTransform;
    /// <summary>
    /// These hold the child size, padding and minimum size from the last resize. They start at
    /// zero, so a zero-size child with zero padding and minimum gets no first resize.
    /// </summary>
    Vector2 cachedSize;
    Vector2 cachedPadding;
    Vector2 cachedMinSize;

    void Awake()
    {
        mRectTransform = GetComponent<RectTransform>();
    }

    void Update()
    {
        if(child == null)
        {
            return;
        }
        Vector2 childSize = child.rect.size;

        // Resizing only happens after one of the three inputs changes, so the layout is not
        // reapplied every frame.
        if(childSize != cachedSize || padding != cachedPadding || minSize != cachedMinSize)
        {
            if (horizontal)
            {
                // For example, a child width of 100, padding of 20 and a minimum of 150 give
                // max(150, 120) = 150.
                mRectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, Mathf.Max(minSize.x, childSize.x + padding.x));
            }
            if (vertical)
            {
                mRectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, Mathf.Max(minSize.y, childSize.y + padding.y));
            }

            // The cache is updated even when neither axis is enabled.
            cachedSize = childSize;
            cachedPadding = padding;
            cachedMinSize = minSize;
        }
    }
}
