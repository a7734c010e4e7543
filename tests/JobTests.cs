/*
 * Plays the game's jobs end to end through the helpers of Game. Each test first starts a scene
 * with Host.Start or Tutorial, then feeds text commands such as click, point, press, hold, axis
 * and wait to Run, whose returned text carries the game's printed messages. It then checks the
 * results: objects fetched by hierarchy path with Find, components fetched with Get, and static
 * state in Controller, Screen, QualitySettings, Cursor, Application and GUI.drawn. xUnit runs the
 * tests of one class one at a time, so this shared static state never sees two tests at once. Each
 * test still restarts the scene before it asserts anything.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game;

/// <summary>
/// One test a job of ../shared/DESIGN.md, played from the start's scenes and commands.
/// </summary>
public class JobTests
{
    [Fact]
    public void MainMenuOpensOptionsLoadsTheTutorialAndQuits()
    {
        Host.Start();
        Run("click Canvas/Main Menu/Options");
        Assert.True(Find("Canvas/Options Menu").activeSelf);
        Assert.False(Find("Canvas/Main Menu").activeSelf);
        // The scene is restarted before each branch, because Options left the main menu hidden,
        // Career and Free Play load another scene, and Exit only raises a flag.
        Host.Start();
        Run("click Canvas/Main Menu/Career", "click Canvas/Main Menu/Free Play");
        Assert.NotNull(Find("Player/Main Camera"));
        // Game's Find returns inactive objects too, as the activeSelf false checks above need, so
        // null here means the menu has left the scene along with the old scene.
        Assert.Null(Find("Canvas/Main Menu"));
        Host.Start();
        Run("click Canvas/Main Menu/Exit");
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void MainMenuOptionsApplyEverySettingAndGoBack()
    {
        // Starting from 2, a value that neither Triple Buffering setting gives, proves that Apply
        // wrote the field: true must give 3 and false must give 0.
        QualitySettings.maxQueuedFrames = 2;
        Host.Start();
        Run("click Canvas/Main Menu/Options",
            "set Canvas/Options Menu/Quality 1",
            "set Canvas/Options Menu/Antialiasing 3",
            "set Canvas/Options Menu/Refresh Rate 1",
            "set Canvas/Options Menu/Resolution 2",
            "set Canvas/Options Menu/Triple Buffering true",
            "set Canvas/Options Menu/Anisotropic Filtering false",
            "set Canvas/Options Menu/Fullscreen false",
            "click Canvas/Options Menu/Apply");
        // The set values are dropdown indices. Quality 1 gives level 1, Antialiasing 3 must give 8
        // samples, Resolution 2 gives 1024 by 768 and Refresh Rate 1 gives 75 Hz. Fullscreen false
        // leaves the screen windowed.
        Assert.Equal(1, QualitySettings.GetQualityLevel());
        Assert.Equal(8, QualitySettings.antiAliasing);
        Assert.Equal(AnisotropicFiltering.Disable, QualitySettings.anisotropicFiltering);
        Assert.Equal(3, QualitySettings.maxQueuedFrames);
        Assert.Equal((1024, 768, false, 75), (Screen.width, Screen.height, Screen.fullScreen, Screen.refreshRate));
        // Resolution index 6 must give 1920 by 1080, and Triple Buffering false drops
        // maxQueuedFrames to 0. Back then shows the main menu again and hides the options.
        Run("set Canvas/Options Menu/Triple Buffering false", "set Canvas/Options Menu/Resolution 6",
            "set Canvas/Options Menu/Fullscreen true", "click Canvas/Options Menu/Apply", "click Canvas/Options Menu/Back");
        Assert.Equal((1920, 1080, 0), (Screen.width, Screen.height, QualitySettings.maxQueuedFrames));
        Assert.True(Find("Canvas/Main Menu").activeSelf);
        Assert.False(Find("Canvas/Options Menu").activeSelf);
    }

    [Fact]
    public void PauseMenuResumesOrdersSetsSensitivityAndLeaves()
    {
        Tutorial();
        Run("press Escape");
        Assert.True(Find("Canvas/Pause Menu").activeSelf);
        // Opening the pause menu also has to set the static Controller.paused flag, which the
        // window tests below rely on as well.
        Assert.True(Controller.paused);
        Run("click Canvas/Pause Menu/Resume");
        Assert.False(Find("Canvas/Pause Menu").activeSelf);
        Run("press Escape", "click Canvas/Pause Menu/Order");
        Assert.True(Find("Canvas/Clipboard").activeSelf);
        Run("press Escape", "click Canvas/Pause Menu/Options");
        Assert.True(Find("Canvas/Options").activeSelf);
        Assert.False(Find("Canvas/Pause Menu").activeSelf);
        Run("set Canvas/Options/Sensitivity 5", "click Canvas/Options/Apply");
        // The slider value reaches the camera's MouseLook only on Apply, and the test reads it
        // through Controller.mouseLookScript.
        Assert.Equal(5, Controller.mouseLookScript.sensitivityY);
        Run("click Canvas/Options/Back");
        Assert.False(Find("Canvas/Options").activeSelf);
        Assert.True(Find("Canvas/Pause Menu").activeSelf);
        Run("click Canvas/Pause Menu/Main Menu");
        Assert.NotNull(Find("Canvas/Main Menu"));
        // The Main Menu button left the play scene, so Tutorial is started afresh to try Exit from
        // the pause menu.
        Tutorial();
        Run("press Escape", "click Canvas/Pause Menu/Exit");
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void WindowsPauseAndShowTheCursorUntilEscapeClosesThemAll()
    {
        Tutorial();
        // GUI.drawn is emptied every frame just before OnGUI runs, so it holds only the last
        // frame's drawing, and a Crosshair entry means the HUD drew it then.
        Assert.Contains(GUI.drawn, d => d.content == "Crosshair");
        Run("press I");
        Assert.True(Find("Canvas/Inventory").activeSelf);
        Assert.True(Controller.paused && Cursor.visible && Cursor.lockState == CursorLockMode.None);
        Assert.False(Find("Canvas/HUD").activeSelf);
        // While a window is open, nothing at all may be drawn by OnGUI, the crosshair included.
        Assert.Empty(GUI.drawn);
        // F1, F2 and F3 open three more windows on top of the inventory, and one Escape must close
        // all four at once.
        Run("press F1", "press F2", "press F3");
        Assert.True(Find("Canvas/Mode Select").activeSelf && Find("Canvas/Clipboard").activeSelf && Find("Canvas/Instructions").activeSelf);
        Run("press Escape");
        Assert.False(Find("Canvas/Inventory").activeSelf || Find("Canvas/Mode Select").activeSelf || Find("Canvas/Clipboard").activeSelf || Find("Canvas/Instructions").activeSelf);
        // Closing the last window undoes all of the inventory's effects: pause off, cursor hidden,
        // HUD shown and crosshair drawn again.
        Assert.False(Controller.paused || Cursor.visible);
        Assert.True(Find("Canvas/HUD").activeSelf);
        Assert.Contains(GUI.drawn, d => d.content == "Crosshair");
        // With the options window open from the pause menu, opening and closing the inventory must
        // leave the cursor visible, since options still needs it.
        Run("press Escape", "click Canvas/Pause Menu/Options", "press I", "press I");
        Assert.True(Cursor.visible);
        // One Escape with pause menu, options and inventory all open must close all three and give
        // back the hidden cursor.
        Run("press I", "press Escape");
        Assert.False(Find("Canvas/Pause Menu").activeSelf || Find("Canvas/Options").activeSelf || Find("Canvas/Inventory").activeSelf);
        Assert.False(Controller.paused || Cursor.visible);
    }

    [Fact]
    public void InventoryListsFiltersPagesAndSelects()
    {
        Tutorial();
        Run("press I");
        // The first page lists slot 1 as Standoff with quantity 3, and slot 9 as 4GB RAM. Right
        // pages on, so slot 1 shows ASUS P8P67.
        Assert.Equal("Standoff", Get<Text>("Canvas/Inventory/Slot 1/Text").text);
        Assert.Equal("3", Get<Text>("Canvas/Inventory/Quantity 1").text);
        Assert.Equal("4GB RAM", Get<Text>("Canvas/Inventory/Slot 9/Text").text);
        Run("click Canvas/Inventory/Right");
        Assert.Equal("ASUS P8P67", Get<Text>("Canvas/Inventory/Slot 1/Text").text);
        // The Cooling filter leaves Case Fan in slot 2 and hides the slots past the filtered list,
        // as slot 3 shows.
        Run("click Canvas/Inventory/Left", "click Canvas/Inventory/Cooling");
        Assert.Equal("Case Fan", Get<Text>("Canvas/Inventory/Slot 2/Text").text);
        Assert.False(Find("Canvas/Inventory/Slot 3").activeSelf);
        // Clicking a slot makes its part Controller.selectedItem, names it on the HUD and closes
        // the inventory.
        Run("click Canvas/Inventory/Slot 2");
        Assert.Equal("Case Fan", Controller.selectedItem.GetComponent<ComponentPC>().Name);
        Assert.Equal("Case Fan", Get<Text>("Canvas/HUD/Part Name").text);
        Assert.False(Find("Canvas/Inventory").activeSelf);
    }

    [Fact]
    public void ShopPromptsOpensFiltersAndSells()
    {
        Tutorial();
        // Pointing at the counter shows the prompt, and E swaps the prompt for the shop window; a
        // second E closes the shop.
        Run("point Shop Counter");
        Assert.True(Find("Canvas/Shop Prompt").activeSelf);
        Run("press E");
        Assert.True(Find("Canvas/Shop").activeSelf);
        Assert.False(Find("Canvas/Shop Prompt").activeSelf);
        // The CPU filter leaves only Core i7-2600K, so Item 2 is hidden.
        Run("click Canvas/Shop/CPU");
        Assert.Equal("Core i7-2600K", Get<Text>("Canvas/Shop/Item 1/Text").text);
        Assert.False(Find("Canvas/Shop/Item 2").activeSelf);
        // Item 2 is clicked in the unfiltered list. It must leave playerMoney at 940, PSU stock at
        // 2, and the money label reading "$ 940".
        Run("click Canvas/Shop/All", "click Canvas/Shop/Item 2");
        Assert.Equal(940, Get<Shop>("Shop Counter").playerMoney);
        Assert.Equal(2, Stock("PSU"));
        Assert.Equal("$ 940", Get<Text>("Canvas/Shop/Money").text);
        Run("press E");
        Assert.False(Find("Canvas/Shop").activeSelf);
    }

    [Fact]
    public void MountingHighlightsInstallsASlidingCopyAndSpendsTheStock()
    {
        Tutorial();
        Select("Case");
        // With Case selected, pointing at a standoff slot enables that slot's renderer as a
        // highlight and draws the Install Standoff label.
        Run("point Case/Standoff 1");
        Assert.True(Get<Renderer>("Case/Standoff 1").enabled);
        Assert.Contains(GUI.drawn, d => d.content == "Install Standoff");
        Run("click");
        // The click puts Standoff(Clone) under the slot. It starts 0.1 to 0.6 above the slot and
        // must slide to within 0.01 a second later, while stock drops from 3 to 2.
        Transform copy = Find("Case/Standoff 1/Standoff(Clone)").transform;
        Assert.InRange(copy.localPosition.y, 0.1f, 0.6f);
        Assert.Equal(2, Stock("Standoff"));
        Run("wait 1");
        Assert.InRange(copy.localPosition.y, 0f, 0.01f);
        // Two more clicks use up the last two standoffs, and at stock 0 the selection is cleared.
        Run("click Case/Standoff 2", "click Case/Standoff 3");
        Assert.Equal(0, Stock("Standoff"));
        Assert.Null(Controller.selectedItem);
    }

    [Fact]
    public void UnmountingReturnsThePartSlidesItOutAndRemovesIt()
    {
        Tutorial();
        Mount("PSU", "Case/PSU Slot");
        // Unmount mode is chosen from the F1 menu and the mounted PSU is clicked. Stock returns to
        // 1 at once.
        Run("wait 3", "press F1", "click Canvas/Mode Select/Unmount", "click Case/PSU Slot/PSU(Clone)");
        Assert.Equal("unmount", Controller.mode);
        Assert.Equal(1, Stock("PSU"));
        Run("wait 0.5");
        // The part rises above 0.5 within half a second and is gone from the slot after 1.1
        // seconds in all.
        Assert.True(Find("Case/PSU Slot/PSU(Clone)").transform.localPosition.y > 0.5f);
        Run("wait 0.6");
        Assert.Equal(0, Find("Case/PSU Slot").transform.childCount);
    }

    [Fact]
    public void CPUSocketOpensInTwoPhasesAndOnlyThenTakesACPU()
    {
        Tutorial();
        Mount("Motherboard", "Case/Motherboard Slot");
        Mount("CPU", Socket + "/CPUSlot");
        // With the socket shield shut, mounting the CPU must leave the slot empty.
        Assert.Equal(0, Find(Socket + "/CPUSlot").transform.childCount);
        // Two shield clicks 5.1 seconds apart open the shield and shut it again, so the CPU slot
        // click still installs nothing.
        Run("click " + Socket + "/Shield", "wait 5.1", "click " + Socket + "/Shield", "wait 5.1", "click " + Socket + "/CPUSlot");
        Assert.Equal(0, Find(Socket + "/CPUSlot").transform.childCount);
        Run("click " + Socket + "/Shield", "wait 2.5");
        LGASlot lga = Get<LGASlot>(Socket + "/Shield");
        // At 2.5 of the 5.1 seconds the shield is still opening, with time left on shieldTimer.
        // After 2.6 more it is open and the CPU goes in.
        Assert.True(lga.opening && !lga.open && lga.shieldTimer > 0);
        Run("wait 2.6", "click " + Socket + "/CPUSlot");
        Assert.True(lga.open);
        Assert.NotNull(Find(Socket + "/CPUSlot/CPU(Clone)"));
        // Shutting the shield over the installed CPU must lock it, so canBeUninstalled turns
        // false.
        Run("click " + Socket + "/Shield", "wait 5.1");
        Assert.False(lga.open || lga.closing);
        Assert.False(Get<ComponentPC>(Socket + "/CPUSlot/CPU(Clone)").canBeUninstalled);
    }

    [Fact]
    public void RAMSlotTakesAModuleOnlyWithBothPinsOpenAndShutsThem()
    {
        Tutorial();
        Mount("Motherboard", "Case/Motherboard Slot");
        // After 1.1 seconds pin 1 is open and turned away from identity. The module still must not
        // mount while pin 2 is shut.
        Run("click " + Board + "/RAMSlot1 Pin 1", "wait 1.1");
        Pin pin1 = Get<Pin>(Board + "/RAMSlot1 Pin 1");
        Assert.True(pin1.open);
        Assert.NotEqual(Quaternion.identity.w, pin1.transform.rotation.w);
        Mount("Memory", Board + "/RAMSlot1");
        Assert.Equal(0, Find(Board + "/RAMSlot1").transform.childCount);
        Run("click " + Board + "/RAMSlot1 Pin 2", "click " + Board + "/RAMSlot1");
        // With both pins open the click installs RAM(Clone), and installing it closes both pins.
        Assert.NotNull(Find(Board + "/RAMSlot1/RAM(Clone)"));
        Assert.False(pin1.open || Get<Pin>(Board + "/RAMSlot1 Pin 2").open);
    }

    [Fact]
    public void DriveLatchGatesTheHDDSlot()
    {
        Tutorial();
        Mount("Storage", "Case/HDD Slot");
        // Until the latch opens, mounting storage leaves the HDD slot empty. Closing the latch 1.1
        // seconds after install must lock the drive against removal.
        Assert.Equal(0, Find("Case/HDD Slot").transform.childCount);
        Run("click Case/Drive Latch", "click Case/HDD Slot");
        Assert.True(Get<Scout2DrivesPin>("Case/Drive Latch").open);
        Assert.NotNull(Find("Case/HDD Slot/HDD(Clone)"));
        Run("wait 1.1", "click Case/Drive Latch");
        Assert.False(Get<Scout2DrivesPin>("Case/Drive Latch").open);
        Assert.False(Get<ComponentPC>("Case/HDD Slot/HDD(Clone)").canBeUninstalled);
    }

    [Fact]
    public void ThermalPasteDotsSpreadsUnderTheCoolerAndWipesOnRemoval()
    {
        Tutorial();
        Mount("Motherboard", "Case/Motherboard Slot");
        Run("click " + Socket + "/Shield", "wait 5.1");
        Mount("CPU", Socket + "/CPUSlot");
        Mount("Misc", Socket + "/CPUSlot/CPU(Clone)");
        CPU cpu = Get<CPU>(Socket + "/CPUSlot/CPU(Clone)");
        // The paste texture names trace its state: Dot once Misc is applied to the CPU, Spread
        // once the cooler is mounted, and Clean once the CPU is unmounted.
        Assert.Equal("Dot", cpu.thermalPasteMaterial.mainTexture.name);
        Mount("Cooling", Socket + "/CPU Cooler Slot");
        Assert.Equal("Spread", cpu.thermalPasteMaterial.mainTexture.name);
        Run("press F1", "click Canvas/Mode Select/Unmount", "click " + Socket + "/CPUSlot/CPU(Clone)");
        Assert.Equal("Clean", cpu.thermalPasteMaterial.mainTexture.name);
    }

    [Fact]
    public void CablingAttachesAndDetachesACable()
    {
        Tutorial();
        Mount("PSU", "Case/PSU Slot");
        Mount("Motherboard", "Case/Motherboard Slot");
        // In Cabling mode a connector click opens the cabling menu, and Connect closes it and
        // connects the cable.
        Run("press F1", "click Canvas/Mode Select/Cabling", "click " + Board + "/Main Power");
        Assert.True(Find("Canvas/Cabling Menu").activeSelf);
        Run("click Canvas/Cabling Menu/Connect");
        Assert.False(Find("Canvas/Cabling Menu").activeSelf);
        Assert.True(Get<PowerConnector>(Board + "/Main Power").connected);
        // Connecting shows the 24-pin cable's renderer and plug, and a second click on the
        // connector hides both again.
        Assert.True(Get<Renderer>("Cables/24-pin").enabled && Find("Cables/24-pin/Plug").activeSelf);
        Run("click " + Board + "/Main Power");
        Assert.False(Get<PowerConnector>(Board + "/Main Power").connected);
        Assert.False(Get<Renderer>("Cables/24-pin").enabled || Find("Cables/24-pin/Plug").activeSelf);
    }

    [Fact]
    public void StartingTheComputerChecksPowerCPUAndRAMInOrderThenSpinsTheFans()
    {
        Tutorial();
        Mount("PSU", "Case/PSU Slot");
        Mount("Motherboard", "Case/Motherboard Slot");
        // Each P press must report only the first part still missing, in the order main power, CPU
        // power, CPU, RAM.
        Assert.Contains("No main power", Run("press P"));
        Run("press F1", "click Canvas/Mode Select/Cabling", "click " + Board + "/Main Power", "click Canvas/Cabling Menu/Connect");
        Assert.Contains("No CPU power cable", Run("press P"));
        Run("click " + Board + "/CPU Power", "click Canvas/Cabling Menu/Connect");
        Assert.Contains("No CPU installed", Run("press P"));
        Run("press F1", "click Canvas/Mode Select/Mount", "click " + Socket + "/Shield", "wait 5.1");
        Mount("CPU", Socket + "/CPUSlot");
        Assert.Contains("No RAM installed", Run("press P"));
        Run("click " + Board + "/RAMSlot1 Pin 1", "click " + Board + "/RAMSlot1 Pin 2");
        Mount("Memory", Board + "/RAMSlot1");
        Assert.Contains("Computer started", Run("press P"));
        Fan fan = Get<Fan>("Bench Fan");
        // The fan must still be off 1.9 seconds after the start and on by 2.1 seconds. A further P
        // press only reports that the computer is running.
        Run("wait 1.9");
        Assert.False(fan.on);
        Run("wait 0.2");
        Assert.True(fan.on);
        Assert.Contains("Computer already running", Run("press P"));
    }

    [Fact]
    public void FansSwitchSpeedUpAndSlowDown()
    {
        Tutorial();
        Fan fan = Get<Fan>("Bench Fan");
        // F8 switches the bench fan. Half a second later it must be on and its rotator turned away
        // from identity.
        Run("press F8", "wait 0.5");
        Assert.True(fan.on);
        Assert.NotEqual(1f, fan.rotator.transform.localRotation.w);
        // Holding R for a second must bring the speed into 1300 to 1400, and holding F for a
        // second into 480 to 520.
        Run("hold R 1");
        Assert.InRange(fan.speed, 1300f, 1400f);
        Run("hold F 1");
        Assert.InRange(fan.speed, 480f, 520f);
        Run("press F8");
        Assert.False(fan.on);
    }

    [Fact]
    public void DraggedFanFollowsTheCrosshairTurnsGreenNearItsMountAndSnapsIn()
    {
        Tutorial();
        // Pressing on the fan starts a drag. One second of LookAround at 0.25 must carry it to
        // within 0.2 of (1, 1, 1.7320508).
        Run("point Bench Fan", "down", "axis LookAround 1 0.25", "wait 1");
        GameObject fan = Find("Bench Fan");
        Assert.True(Vector3.Distance(fan.transform.position, new Vector3(1, 1, 1.7320508f)) < 0.2f);
        // Near its mount the fan's material turns green, so green is full and red is 0. Releasing
        // the button parents the fan to Fan Mount at local zero and marks it installed.
        Assert.Equal(Color.green.g, fan.GetComponent<Renderer>().material.color.g);
        Assert.Equal(0, fan.GetComponent<Renderer>().material.color.r);
        Run("up");
        Assert.Equal("Fan Mount", fan.transform.parent.name);
        Assert.Equal(Vector3.zero, fan.transform.localPosition);
        Assert.True(fan.GetComponent<MouseDrag>().installed);
    }

    [Fact]
    public void LookingZoomingWalkingAndCrouching()
    {
        Tutorial();
        Transform player = Find("Player").transform;
        Run("axis Vertical 1 1");
        // One second of Vertical at 1 must put the player near z 8.
        Assert.InRange(player.position.z, 7.9f, 8.1f);
        Transform view = Find("Player/Main Camera").transform;
        Run("axis Mouse X 6");
        // Mouse X at 6 must turn the view 90 degrees, from facing +z to facing +x.
        Assert.True(Vector3.Distance(view.forward, Vector3.right) < 1e-3f);
        Run("axis LookUp 1 0.5");
        Assert.Equal(60f, Get<MouseLook>("Player/Main Camera").rotationY);
        // A 60 degree tilt toward +y makes forward (cos 60, sin 60, 0), which is (0.5, 0.866, 0).
        Assert.True(Vector3.Distance(view.forward, new Vector3(0.5f, 0.8660254f, 0)) < 1e-3f);
        // The key turns the view 2 degrees and keeps its 60 degree tilt.
        Run("axis LookAround 1");
        // With the tilt kept, x becomes 0.5 times cos 2 degrees, about 0.4997, just under 0.5.
        Assert.InRange(view.forward.x, 0.49f, 0.5f);
        Run("axis Mouse ScrollWheel 1 1");
        // A second of scroll at 1 sets the field of view to 30. A single scroll of -0.1 must widen
        // it by 1.5, to 31.5.
        Assert.Equal(30f, Get<Camera>("Player/Main Camera").fieldOfView);
        Run("axis Mouse ScrollWheel -0.1");
        Assert.Equal(31.5f, Get<Camera>("Player/Main Camera").fieldOfView);
        Run("hold LeftShift 0.1");
        // Holding LeftShift crouches the controller to height 1, and a tenth of a second after
        // release it is back at 2.
        Assert.Equal(1f, Get<CharacterController>("Player").height);
        Run("wait 0.1");
        Assert.Equal(2f, Get<CharacterController>("Player").height);
    }

    [Fact]
    public void PlatformTurnsWhileItsButtonIsHeld()
    {
        Tutorial();
        AssemblyPlatform platform = Get<AssemblyPlatform>("Assembly Platform");
        Run("point Assembly Platform/Buttons/Left", "down", "wait 1");
        Assert.True(platform.rotating);
        // A second of holding Left must turn the platform until its forward x lies between -0.72
        // and -0.69.
        Assert.InRange(platform.transform.forward.x, -0.72f, -0.69f);
        Run("up");
        Assert.False(platform.rotating);
        // Pointing away while the Right button is still pressed must stop the turn, though
        // direction stays 1 from that press.
        Run("point Assembly Platform/Buttons/Right", "down", "point none");
        Assert.False(platform.rotating);
        Assert.Equal(1, platform.direction);
    }

    [Fact]
    public void PlateShowsTheProjectCanvasWhilePointedAt()
    {
        Tutorial();
        // The project canvas shows only while the plate is pointed at, and pointing at nothing
        // hides it.
        Run("point Assembly Platform/Plate");
        Assert.True(Find("Canvas/Project").activeSelf);
        Run("point none");
        Assert.False(Find("Canvas/Project").activeSelf);
    }

    [Fact]
    public void MountedScrewTurnsForASecondAndThePartCountsIt()
    {
        Tutorial();
        Mount("Motherboard", "Case/Motherboard Slot");
        Mount("Misc", Board + "/Screw Slot");
        // The default Misc item does not fit the screw slot, and the second Misc item, picked with
        // Select, does.
        Assert.Equal(0, Find(Board + "/Screw Slot").transform.childCount);
        Select("Misc", 2);
        Run("click " + Board + "/Screw Slot", "wait 0.5");
        Screw screw = Get<Screw>(Board + "/Screw Slot/Screw(Clone)");
        // The screw must still be turning at 0.5 seconds and stopped by 1.1. After that the board
        // counts it as installed, with one screw.
        Assert.True(screw.rotating);
        Assert.NotEqual(1f, screw.transform.localRotation.w);
        Run("wait 0.6");
        Assert.False(screw.rotating);
        ComponentPC board = Get<ComponentPC>(Board);
        Assert.True(board.installed);
        Assert.Equal(1, board.screwsInstalled);
    }

    [Fact]
    public void TutorialRunsItsEighteenStepsAndTAndQToggleAndEndIt()
    {
        Host.Start();
        string[] lines = TutorialScript();
        // The first two script lines bring up step 1, and T then hides and shows the tutorial.
        string output = Run(lines.Take(2).ToArray());
        Tutorial tutorial = Get<Tutorial>("Player/Main Camera");
        Assert.True(Find("Canvas/Tutorial/Step 1").activeSelf);
        Run("press T");
        Assert.False(Find("Canvas/Tutorial/Step 1").activeSelf);
        Run("press T");
        Assert.True(Find("Canvas/Tutorial/Step 1").activeSelf);
        output += Run(lines.Skip(2).ToArray());
        // Report prints a script's exception by its type name instead of throwing, so the word
        // Exception in the output means some step failed.
        Assert.DoesNotContain("Exception", output);
        Assert.Equal(18, tutorial.step);
        Assert.True(Find("Canvas/Tutorial/Step 18").activeSelf);
        // Q ends the tutorial: the last step hides and the Tutorial script is disabled.
        Run("press Q");
        Assert.False(Find("Canvas/Tutorial/Step 18").activeSelf);
        Assert.False(tutorial.enabled);
    }
}
