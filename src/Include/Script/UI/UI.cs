using UnityEngine;

/* The UI script opens and closes the in-game menus (character, craft, skill tree, enemy collection and options)
 * from the input flags that InputManager sets, one menu at a time, and pauses the game while one is open.
 * It also continues the game and restarts it after a failure.
 */
public class UI : MonoBehaviour
{
    public static UI instance;

    [Header("Menus")]
    [SerializeField] private GameObject characterUI;
    [SerializeField] private GameObject craftUI;
    [SerializeField] private GameObject skillTreeUI;
    [SerializeField] private GameObject enemyCollectionUI;
    [SerializeField] private GameObject optionsUI;

    [Header("Game state")]
    public bool isGamePaused;
    public bool isFailedMessageCompleted;

    [Header("Inputs")] // Change by InputManager
    public bool characterUIInput;
    public bool craftUIInput;
    public bool skillTreeUIInput;
    public bool enemyCollectionUIInput;
    public bool optionUIInput;
    public bool interactInput;
    public bool shoppingInput;
    public bool throwModuleInput;

    #region Basic Functions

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

    /// <summary>
    /// Opens or closes the menu whose input flag is set.
    /// </summary>
    private void Update()
    {
        SwitchWithKeyTo(ref characterUIInput, characterUI);
        SwitchWithKeyTo(ref craftUIInput, craftUI);
        SwitchWithKeyTo(ref skillTreeUIInput, skillTreeUI);
        SwitchWithKeyTo(ref enemyCollectionUIInput, enemyCollectionUI);
        SwitchWithKeyTo(ref optionUIInput, optionsUI);
    }

    #endregion

    #region Menu Functions

    /// <summary>
    /// Consumes the input flag: closes the menu if it is open, else opens it alone and pauses the game.
    /// </summary>
    /// <param name="_menuInput">The input flag of the menu.</param>
    /// <param name="_menu">The menu to open or close.</param>
    private void SwitchWithKeyTo(ref bool _menuInput, GameObject _menu)
    {
        if (!_menuInput) return;
        _menuInput = false;

        bool _wasOpen = _menu.activeSelf;
        CloseAllMenus();

        _menu.SetActive(!_wasOpen);
        isGamePaused = !_wasOpen;
    }

    private void CloseAllMenus()
    {
        characterUI.SetActive(false);
        craftUI.SetActive(false);
        skillTreeUI.SetActive(false);
        enemyCollectionUI.SetActive(false);
        optionsUI.SetActive(false);
    }

    /// <summary>
    /// Closes the menus and resumes the game.
    /// </summary>
    public void ContinueGame()
    {
        CloseAllMenus();
        isGamePaused = false;
    }

    /// <summary>
    /// Restarts the game after a failure and returns the BGM.
    /// </summary>
    public void RestartGame()
    {
        GameManager.instance.RestartGame();
        AudioManager.instance.ReturnBGM();
    }

    #endregion
}
