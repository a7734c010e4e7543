/*
 * Runs the in-game window layer: keys and UI buttons open and close the inventory, mode picker,
 * clipboard, instructions, cabling menu, pause menu and options. It also builds a paged,
 * category-filtered inventory view from which the player picks the selected part. Each toggle
 * method writes its own window's new state into the shared paused flag. OnGUI therefore checks
 * every window flag as well as paused before it frees the cursor, hides the HUD and stops look and
 * walk scripts. itemsInInventory and itemQuantities are parallel lists matched by index.
 * ConstructInventory must fill the display array before UpdateInventory and the arrows read it.
 */
using UnityEngine;
using System.Collections.Generic; //required to read the item lists
using System.Linq; //required to use the capitalize function
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameController : MonoBehaviour {

    /// <summary>
    /// Holds the state of whichever window was toggled last, so closing one window sets it false
    /// even while another is open.
    /// </summary>
    public bool paused;
    /// <summary>
    /// When not empty, OnGUI draws this text in a box at the mouse cursor.
    /// </summary>
    public string textToShow = string.Empty;
    public ComponentPC info;
    public bool ok;
    public Texture2D crosshairTexture;

    //initialize link to each game window
    public GameObject modeSelectMenu;
    public bool modeSelectMenuShowing;
    public GameObject clipboard;
    public bool clipboardShowing;
    public GameObject inventory;
    public bool inventoryShowing;
    public GameObject inGameMenu;
    public bool inGameMenuShowing;
    public Button resumeButton;
    public Button orderButton;
    public Button optionsButton;
    public Button mainMenuButton;
    public Button exitGameButton;

    //inventory attributes
    public List<GameObject> itemsInInventory;
    /// <summary>
    /// Filled from index 0 with no gaps, so the first null marks the end of the shown list; it
    /// holds at most 100 entries.
    /// </summary>
    public GameObject[] itemsDisplayedInInventory = new GameObject[100];
    /// <summary>
    /// Matched to itemsInInventory by position, so quantities are looked up through IndexOf on the
    /// part.
    /// </summary>
    public int[] itemQuantities;

    //inventory panel elements
    public Button rightArrow;
    public Button leftArrow;
    public Button[] itemSlots;
    /// <summary>
    /// Index into itemsDisplayedInInventory of the entry shown in slot 0; the arrows move it in
    /// steps of 3.
    /// </summary>
    public int start;
    public GameObject currentSlot;
    public GameObject selectedItem;
    public Button[] categoryButtons;
    public Text partNameDisplay;
    public Text modeNameDisplay;

    //extra info variables
    public GameObject HUD;
    public Shop shop;
    public GameObject cablingMenu;
    public bool cablingMenuIsShowing;
    public GameObject instructionsMenu;
    public bool instructionsMenuIsShowing;
    public MouseLook mouseLookScript;
    public Walk walkScript;
    public Text[] categoryDisplay;
    public Text[] quantityDisplay;
    public GameObject optionsMenu;

    //mode selection panel elements
    public string mode = "mount";
    public Button[] modeButtons = new Button[3];

    //link to tutorial script
    public Tutorial tutorial;

    /// <summary>
    /// Caches the look and walk scripts from the main camera and the object named Player. It also
    /// wires each button to a fixed index, so the arrays need at least 10 category buttons and 9
    /// item slots.
    /// </summary>
    void Start() {
        mouseLookScript = Camera.main.GetComponent<MouseLook>();
        walkScript = GameObject.Find("Player").GetComponent<Walk>();
        tutorial = Camera.main.GetComponent<Tutorial>();

        //Add listeners to all buttons
        categoryButtons[0].onClick.AddListener(() => CategoryButtonClicked(0));
        categoryButtons[1].onClick.AddListener(() => CategoryButtonClicked(1));
        categoryButtons[2].onClick.AddListener(() => CategoryButtonClicked(2));
        categoryButtons[3].onClick.AddListener(() => CategoryButtonClicked(3));
        categoryButtons[4].onClick.AddListener(() => CategoryButtonClicked(4));
        categoryButtons[5].onClick.AddListener(() => CategoryButtonClicked(5));
        categoryButtons[6].onClick.AddListener(() => CategoryButtonClicked(6));
        categoryButtons[7].onClick.AddListener(() => CategoryButtonClicked(7));
        categoryButtons[8].onClick.AddListener(() => CategoryButtonClicked(8));
        categoryButtons[9].onClick.AddListener(() => CategoryButtonClicked(9));

        itemSlots[0].onClick.AddListener(() => InventoryButtonPressed(0));
        itemSlots[1].onClick.AddListener(() => InventoryButtonPressed(1));
        itemSlots[2].onClick.AddListener(() => InventoryButtonPressed(2));
        itemSlots[3].onClick.AddListener(() => InventoryButtonPressed(3));
        itemSlots[4].onClick.AddListener(() => InventoryButtonPressed(4));
        itemSlots[5].onClick.AddListener(() => InventoryButtonPressed(5));
        itemSlots[6].onClick.AddListener(() => InventoryButtonPressed(6));
        itemSlots[7].onClick.AddListener(() => InventoryButtonPressed(7));
        itemSlots[8].onClick.AddListener(() => InventoryButtonPressed(8));

        modeButtons[0].onClick.AddListener(() => MountButtonClicked());
        modeButtons[1].onClick.AddListener(() => UnmountButtonClicked());
        modeButtons[2].onClick.AddListener(() => CablingButtonClicked());

        rightArrow.onClick.AddListener(() => RightArrowClicked());
        leftArrow.onClick.AddListener(() => LeftArrowClicked());

        resumeButton.onClick.AddListener(() => ResumeGame());
        orderButton.onClick.AddListener(() => ToggleClipboard());
        optionsButton.onClick.AddListener(() => ToggleOptions());
        mainMenuButton.onClick.AddListener(() => GoToMainMenu());
        exitGameButton.onClick.AddListener(() => ExitGame());
    }

	void Update() {
        //update labels on left side when right clicking
        if (selectedItem != null) {
            partNameDisplay.text = selectedItem.GetComponent<ComponentPC>().Name;
        }
        else {
            partNameDisplay.text = "None";
        }
        // For example, "unmount" becomes "Unmount".
        modeNameDisplay.text = mode.First().ToString().ToUpper() + mode.Substring(1); //to capitalize safely

        //keypress events
        if (Input.GetKeyDown(KeyCode.I)) {
            ToggleInventory();
            // The list is rebuilt showing all items on every press, whether the press opens or
            // closes the window.
            ConstructInventory(string.Empty);
        }

        if (Input.GetKeyDown(KeyCode.F1)) {
            ToggleModeSelectMenu();
        }

        if (Input.GetKeyDown(KeyCode.F2)) {
            ToggleClipboard();
        }

        if (Input.GetKeyDown(KeyCode.F3)) {
            ToggleInstructions();
        }

        // The pause menu is toggled before CloseAllWindows runs, and that call leaves it alone, so
        // Escape with nothing else open opens or closes it. With another window open, Escape only
        // closes that window.
        if (Input.GetKeyDown(KeyCode.Escape)) {
            //Do not allow menu to open if tutorial is showing
            if (tutorial.currentPanel == null || tutorial.currentPanel.activeSelf == false) {
                //only show in game menu if no other windows are open
                if (!inventoryShowing && !modeSelectMenuShowing && !clipboardShowing && !shop.shopIsShowing && !cablingMenuIsShowing && !instructionsMenuIsShowing) {
                    ToggleInGameMenu();
                }
            }

            //close all windows upon Escape press
            CloseAllWindows();
        }
    }

    public void ToggleInventory() {
        inventoryShowing = !inventoryShowing;
        paused = inventoryShowing;
        inventory.SetActive(inventoryShowing);
    }

    public void ToggleCablingMenu() {
        cablingMenuIsShowing = !cablingMenuIsShowing;
        paused = cablingMenuIsShowing;
        cablingMenu.SetActive(cablingMenuIsShowing);
    }

    //type represents the pc part category to show, if empty all items are shown
    public void ConstructInventory(string type) {
        int index = 0;
        // A fresh array keeps entries from an earlier, longer list from showing after a shorter
        // filter.
        itemsDisplayedInInventory = new GameObject[100]; //reinitialize array for refresh
        if (type == string.Empty) { //show all items
            foreach (GameObject part in itemsInInventory) {
                if (itemQuantities[itemsInInventory.IndexOf(part)] > 0) {
                    itemsDisplayedInInventory[index++] = part;
                }
            }
        }
        else {
            foreach (GameObject part in itemsInInventory) { //show only certain type
                // The category test is an exact, case-sensitive string match against the names
                // passed in by CategoryButtonClicked.
                if (itemQuantities[itemsInInventory.IndexOf(part)] > 0 && part.GetComponent<ComponentPC>().category == type) {
                    itemsDisplayedInInventory[index++] = part;
                }
            }
        }

        //reset arrow and slots back to start
        start = 0;
        UpdateInventory();
    }

    /// <summary>
    /// Writes shown entries start to start+8 into the nine slots and then hides any slot labelled
    /// Empty.
    /// </summary>
    public void UpdateInventory() {
        foreach (Button slot in itemSlots) {
            // Hidden slots are reactivated first, because GetComponentInChildren skips inactive
            // objects by default and would not find their Text.
            slot.gameObject.SetActive(true);
        }
        // Reads up to index start+8, so start must stay below 92 for the array of 100.
        for (int i = 0; i <= 8; i++) {
            if (itemsDisplayedInInventory[start + i] != null) {
                itemSlots[i].GetComponentInChildren<Text>().text = itemsDisplayedInInventory[start + i].GetComponent<ComponentPC>().Name;
                categoryDisplay[i].text = itemsDisplayedInInventory[start + i].GetComponent<ComponentPC>().category;
                quantityDisplay[i].text = itemQuantities[itemsInInventory.IndexOf(itemsDisplayedInInventory[start + i])].ToString();
            }
            else {
                itemSlots[i].GetComponentInChildren<Text>().text = "Empty";
            }
        }
        foreach (Button slot in itemSlots) { //disable buttons that say empty
            if (slot.GetComponentInChildren<Text>().text == "Empty") {
                slot.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Closes the inventory first, so a slot click always ends the window. For example, with start
    /// 3 and id 2, entry 5 is chosen, and only if its quantity is above zero. Otherwise the
    /// previous selection stays.
    /// </summary>
    void InventoryButtonPressed(int id) {
        ToggleInventory();
        //make sure item is chosen and exists in inventory
        if (itemsInInventory.Contains(itemsDisplayedInInventory[start + id])
            && itemQuantities[itemsInInventory.IndexOf(itemsDisplayedInInventory[start + id])] > 0) {
            selectedItem = itemsDisplayedInInventory[start + id];
        }
    }

    void ToggleModeSelectMenu() {
        modeSelectMenuShowing = !modeSelectMenuShowing;
        paused = modeSelectMenuShowing;
        modeSelectMenu.SetActive(modeSelectMenuShowing);
    }

    public void ToggleClipboard() {
        clipboardShowing = !clipboardShowing;
        paused = clipboardShowing;
        clipboard.SetActive(clipboardShowing);
    }

    public void ToggleInstructions() {
        instructionsMenuIsShowing = !instructionsMenuIsShowing;
        paused = instructionsMenuIsShowing;
        instructionsMenu.SetActive(instructionsMenuIsShowing);
    }

    public void ToggleInGameMenu() {
        inGameMenuShowing = !inGameMenuShowing;
        paused = inGameMenuShowing;
        inGameMenu.SetActive(inGameMenuShowing);

    }

    void MountButtonClicked() {
        mode = "mount";
        ToggleModeSelectMenu();
    }
    void UnmountButtonClicked() {
        mode = "unmount";
        ToggleModeSelectMenu();
    }
    void CablingButtonClicked() {
        mode = "cabling";
        ToggleModeSelectMenu();
    }

    void RightArrowClicked() {
        // Entry start+9 is the first one past the current nine. Example: with 10 entries and start
        // 0, entry 9 exists, so start becomes 3 and slots show entries 3 to 11, with 10 and 11
        // empty. Entry 12 is null, so the arrow then stops.
        if (itemsDisplayedInInventory[start + 9] != null) {
            start += 3; //shift inventory to next page
        }
        UpdateInventory();
    }

    void LeftArrowClicked() {
        // Because start only moves in steps of 3 from 0, this check keeps it from going negative.
        if (start > 0) {
            start -= 3; //prevent showing empty last page, shift left by one
        }
        UpdateInventory();
    }

    //constructs the selected category
    void CategoryButtonClicked(int id) {
        if (id == 0) {
            ConstructInventory("GPU");
        }
        if (id == 1) {
            ConstructInventory("CPU");
        }
        if (id == 2) {
            ConstructInventory("Motherboard");
        }
        if (id == 3) {
            ConstructInventory("Memory");
        }
        if (id == 4) {
            ConstructInventory("Storage");
        }
        if (id == 5) {
            ConstructInventory("PSU");
        }
        if (id == 6) {
            ConstructInventory("Case");
        }
        if (id == 7) {
            ConstructInventory("Cooling");
        }
        if (id == 8) {
            ConstructInventory("Misc");
        }
        if (id == 9) {
            ConstructInventory(string.Empty); //reconstruct all items in inventory
        }
    }

    void ResumeGame() {
        ToggleInGameMenu();
    }

    void ToggleOptions() {
        // Reached from the pause menu, so this call hides that menu and sets paused to false
        // before the next line sets it back to true.
        ToggleInGameMenu();
        paused = true; //workaround for no toggle value
        optionsMenu.SetActive(true);
    }

    void GoToMainMenu() {
        SceneManager.LoadScene("Menu");
    }

    void ExitGame() {
        Application.Quit();
    }

    //close all windows, used by other scripts
    public void CloseAllWindows() {
        if (inventoryShowing) {
            ToggleInventory();
        }
        if (modeSelectMenuShowing) {
            ToggleModeSelectMenu();
        }
        if (clipboardShowing) {
            ToggleClipboard();
        }
        if (shop.shopIsShowing) {
            shop.ToggleShop();
        }
        if (instructionsMenuIsShowing) {
            ToggleInstructions();
        }
        // The tutorial panel has no showing flag here, so its active state is read directly before
        // toggling.
        if (tutorial.currentPanel != null && tutorial.currentPanel.activeSelf) { //only close if panel is open
            tutorial.TogglePannel();
        }
        if (cablingMenuIsShowing) {
            ToggleCablingMenu();
        }
        // Options hide the pause menu; it shows here only when this Escape press has just opened
        // it, and is toggled back off. paused is then cleared, which the options leave true.
        if (optionsMenu.activeSelf) {
            if (inGameMenuShowing) {
                ToggleInGameMenu();
            }
            paused = false;
            optionsMenu.SetActive(false);
        }
    }

    /// <summary>
    /// Unity can call this several times per frame, and each call re-applies the cursor, HUD and
    /// movement state from the current flags.
    /// </summary>
    void OnGUI() {
        if (textToShow != string.Empty) {
            // GUI rects measure y from the top but mousePosition measures from the bottom, so y is
            // flipped to put the box at the cursor.
            GUI.Box(new Rect(Input.mousePosition.x, Screen.height - Input.mousePosition.y, 300, 30), textToShow);
        }

        //disable or show player info and cursor depending on whether paused
        if (paused || inventoryShowing || modeSelectMenuShowing || clipboardShowing || inGameMenuShowing 
            || shop.shopIsShowing || cablingMenuIsShowing || instructionsMenuIsShowing || optionsMenu.activeSelf) {

            Cursor.visible = true;
            Cursor.lockState = CursorLockMode.None;
            HUD.SetActive(false);

            mouseLookScript.enabled = false;
            walkScript.enabled = false;
        }
        else {
            HUD.SetActive(true);
            Cursor.visible = false;
            Cursor.lockState = CursorLockMode.Locked;
            mouseLookScript.enabled = true;
            walkScript.enabled = true;

            // Centers the crosshair on screen; for example, a 32 by 32 texture on a 1920 by 1080
            // screen is drawn at 944, 524.
            GUI.DrawTexture(new Rect((Screen.width - crosshairTexture.width) / 2, 
                                     (Screen.height - crosshairTexture.height) / 2, 
                                     crosshairTexture.width, 
                                     crosshairTexture.height), 
                                     crosshairTexture);
        }
    }
}
