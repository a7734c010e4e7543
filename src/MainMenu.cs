/*
 * Connects four menu buttons to handlers in Start. Free play loads the scene named "Tutorial",
 * options swaps the main panel for the options panel, and exit quits the application.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour
{
    public Button career;
    public Button freePlay;
    public Button options;
    public Button exit;

    public Scene freePlayScene;

    public GameObject mainMenu;
    public GameObject optionsMenu;

    void Start()
    {
        career.onClick.AddListener(PlayCareer);
        freePlay.onClick.AddListener(PlayFree);
        options.onClick.AddListener(ShowOptions);
        exit.onClick.AddListener(ExitGame);
    }

    void Update()
    {
    }

    void PlayCareer()
    {
    }

    void PlayFree()
    {
        SceneManager.LoadScene("Tutorial");
    }

    /// <summary>
    /// Swaps the visible panel. OptionsMainMenu.ReturnToMenu does the reverse through its own two
    /// references.
    /// </summary>
    void ShowOptions()
    {
        mainMenu.SetActive(false);
        optionsMenu.SetActive(true);
    }

    void ExitGame()
    {
        Application.Quit();
    }
}
