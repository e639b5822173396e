/*
 * Scrolls a UI element left and snaps it back once it has moved one full width, giving an endless
 * scroll.
 */
using UnityEngine;

public class MainMenuBackground: MonoBehaviour
{
    private RectTransform rectTransform;
    [SerializeField] private float backgroundMoveSpeed;

    private float xPosition;
    private float length;
    private float distanceMoved;

    private void Start()
    {
        rectTransform = GetComponent<RectTransform>();

        xPosition = rectTransform.position.x;
        length = rectTransform.rect.width;
    }

    private void Update()
    {
        // Unscaled time keeps it moving even when the time scale is zero.
        distanceMoved += Time.unscaledDeltaTime * backgroundMoveSpeed;
        rectTransform.position = new Vector3(xPosition - distanceMoved, rectTransform.position.y);

        // Example: with a width of 1920 and a speed of 100, it resets every 19.2 seconds.
        if (-rectTransform.position.x + xPosition >= length)
        {
            rectTransform.position = new Vector3(xPosition, rectTransform.position.y);
            distanceMoved = 0;
        }
    }
}
