/*
 * Stretches its quad to fill the main orthographic camera's view and gives its material a random
 * top and bottom gradient color on enable and whenever rerun is ticked.
 */
using UnityEngine;

public class RandomColor : MonoBehaviour
{
    MeshRenderer meshRenderer;
    Transform transform;
    Material materialCopy;

    public bool rerun;

    void Update ()
    {
        if (rerun)
        {
            Rerun();
        }
    }

    void OnEnable()
    {
        transform = GetComponent<Transform>();
        meshRenderer = GetComponent<MeshRenderer>();
        // Height is twice orthographicSize and width is that times aspect; size 5 and aspect 0.5
        // give 5 wide by 10 high.
        transform.localScale = new Vector2(Camera.main.orthographicSize * 2.0f * Camera.main.aspect, Camera.main.orthographicSize * 2.0f);
        materialCopy = meshRenderer.material;
        Rerun();
    }

    void Rerun()
    {
        materialCopy.SetColor("_TopColor", Random.ColorHSV(0, 1, 1, 1, 0.25f, 0.5f));
        materialCopy.SetColor("_BottomColor", Random.ColorHSV(0, 1, 0.5f, 1, 0.5f, 0.75f));
        rerun = false;
    }
}
