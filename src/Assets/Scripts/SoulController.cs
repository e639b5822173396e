/*
 * Setup turns the object through its x scale, where -1 mirrors it. FadeOut, run as a coroutine,
 * destroys the object after fadeDuration seconds.
 */
using System.Collections;
using UnityEngine;

public class SoulController : MonoBehaviour
{
    public int soulAmount;
    public Coroutine coroutine;

    [SerializeField] private float fadeDuration;

    public void Setup(float _facingRight)
    {
        transform.localScale = new Vector3(_facingRight, 1, 1);
    }

    public IEnumerator FadeOut()
    {
        yield return new WaitForSeconds(fadeDuration);

        Destroy(gameObject);
    }
}
