/*
 * Copies the image's raycastTarget to the empty graphic every frame, so both always accept or
 * ignore pointer hits together.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuButtonEmptyGraphic : MonoBehaviour
{
	[SerializeField]
    private Image image;

	[SerializeField]
    private EmptyGraphic emptyGraphic;
    
    void Update()
    {
		emptyGraphic.raycastTarget = image.raycastTarget;  
	}
}
