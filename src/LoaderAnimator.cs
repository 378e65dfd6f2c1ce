/*
 * Spins the object in an endless coroutine that restarts a half-turn tween every delay seconds.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LoaderAnimator : MonoBehaviour
{
    [SerializeField]
    private float duration = 0.3f;
    [SerializeField]
    private float delay = 2.0f;

    // Use this for initialization
    void Start ()
    {
        StartCoroutine(Animation());
	}

    private IEnumerator Animation()
    {
        while (true)
        {
            // Reset so each tween starts from zero; with the defaults, it spins for 0.3 s and then
            // holds still for 1.7 s.
            transform.localRotation = Quaternion.identity;
            transform.DOLocalRotate(-180.0f * Vector3.forward, duration);
            yield return new WaitForSeconds(delay);
        }
    }
}
