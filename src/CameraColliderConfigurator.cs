/*
 * On start, this sizes the attached 2D box collider to the main camera's orthographic view. For
 * example, an orthographic size of 5 and an aspect of 1.6 give a 16×10 collider.
 */
using UnityEngine;

[RequireComponent (typeof (BoxCollider2D))]
public class CameraColliderConfigurator : MonoBehaviour
{
    void Start()
    {
        GetComponent<BoxCollider2D>().size = new Vector2(Camera.main.orthographicSize * 2f * Camera.main.aspect, Camera.main.orthographicSize * 2f);
    }
}
