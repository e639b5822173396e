using UnityEngine;

/* The Talk_UI script is the talk box of the NPCs. InputManager sets its change line input.
 */
public class Talk_UI : MonoBehaviour
{
    public static Talk_UI instance;

    public bool changeLineInput; // Change by InputManager

    /// <summary>
    /// Sets the single instance.
    /// </summary>
    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            Destroy(instance.gameObject);
            instance = this;
        }
    }
}
