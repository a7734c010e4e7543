/*
 * Runs the main-menu options panel. Start loads the dropdowns and toggles from the current quality
 * and screen settings, and nothing is written back until Apply is pressed. Dropdown indices map to
 * fixed tables: antialiasing samples through aaSamples, and refresh rates and resolutions through
 * the if-chains in ApplySettings. Back hides this panel and shows the main menu again. The width,
 * height and refresh fields keep their values between calls, so a dropdown index that no branch
 * matches reuses whatever the field last held.
 */
using UnityEngine;
using UnityEngine.UI;

public class OptionsMainMenu : MonoBehaviour
{
    public GameObject optionsMenu;
    public GameObject mainMenu;

    public Dropdown quality;
    public Dropdown aa;
    public Dropdown refreshRate;
    public Dropdown screenResolution;

    public Toggle tripleBuffering;
    public Toggle anisotropicFiltering;
    public Toggle fullscreen;

    public Button apply;
    public Button back;

    public int height;
    public int width;
    public int refreshRateValue;

    // The antialiasing entries, in order: off, 2x, 4x and 8x; OptionsMenu uses them too.
    internal static readonly int[] aaSamples = { 0, 2, 4, 8 };


    void Start()
    {
        apply.onClick.AddListener(ApplySettings);
        back.onClick.AddListener(ReturnToMenu);

        // Seeded from the current screen, so a resolution index outside 0–7 applies the present
        // size instead of zeros.
        width = Screen.width;
        height = Screen.height;

        quality.value = QualitySettings.GetQualityLevel();
        // This is the reverse of the lookup in ApplySettings. For example, antiAliasing 4 gives
        // index 2, so the dropdown entries must be in the same order as aaSamples.
        aa.value = System.Array.IndexOf(aaSamples, QualitySettings.antiAliasing);
        fullscreen.isOn = Screen.fullScreen;
        // Any queued-frame count above zero shows as on. ApplySettings writes only 3 or 0 back.
        if (QualitySettings.maxQueuedFrames > 0)
        {
            tripleBuffering.isOn = true;
        }
        else
        {
            tripleBuffering.isOn = false;
        }
    }

    void Update()
    {
    }

    void ApplySettings()
    {
        //quality
        QualitySettings.SetQualityLevel(quality.value);

        //AA
        QualitySettings.antiAliasing = aaSamples[aa.value];

        //anisotropicFiltering
        if (anisotropicFiltering.isOn)
        {
            QualitySettings.anisotropicFiltering = AnisotropicFiltering.Enable;
        }
        else
        {
            QualitySettings.anisotropicFiltering = AnisotropicFiltering.Disable;
        }

        //triple buffering
        if (tripleBuffering.isOn)
        {
            QualitySettings.maxQueuedFrames = 3;
        }
        else
        {
            QualitySettings.maxQueuedFrames = 0;
        }

        //refresh rate
        if (refreshRate.value == 0)
        {
            refreshRateValue = 60;
        }
        else if (refreshRate.value == 1)
        {
            refreshRateValue = 75;
        }
        else if (refreshRate.value == 2)
        {
            refreshRateValue = 120;
        }

        //screen resolution
        if (screenResolution.value == 0)
        {
            width = 640;
            height = 480;
        }
        else if (screenResolution.value == 1)
        {
            width = 800;
            height = 600;
        }
        else if (screenResolution.value == 2)
        {
            width = 1024;
            height = 768;
        }
        else if (screenResolution.value == 3)
        {
            width = 1280;
            height = 1024;
        }
        else if (screenResolution.value == 4)
        {
            width = 1366;
            height = 768;
        }
        else if (screenResolution.value == 5)
        {
            width = 1280;
            height = 720;
        }
        else if (screenResolution.value == 6)
        {
            width = 1920;
            height = 1080;
        }
        else if (screenResolution.value == 7)
        {
            width = 2560;
            height = 1440;
        }

        // Size, fullscreen and rate are applied together in one call. The fullscreen toggle is
        // read directly at this point.
        Screen.SetResolution(width, height, fullscreen.isOn, refreshRateValue);
    }

    void ReturnToMenu()
    {
        optionsMenu.SetActive(false);
        mainMenu.SetActive(true);
    }
}
