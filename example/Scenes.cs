// The scenes "Menu" and "Tutorial", built in code in place of the Unity editor's scene files: the
// fewest objects that the scripts need, their public fields set as the inspector would, art as
// blank placeholders.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// The main menu is built under one Canvas with the options panel hidden. Its shared controls
    /// come from Options, with Back leading to the main panel.
    /// </summary>
    public static void Menu()
    {
        GameObject canvas = Make("Canvas", null);
        GameObject main = Make("Main Menu", canvas);
        GameObject options = Hidden("Options Menu", canvas);
        MainMenu menu = main.AddComponent<MainMenu>();
        // The four buttons become children of the main panel and are wired to MainMenu's fields,
        // as the inspector would.
        menu.career = MakeButton("Career", main);
        menu.freePlay = MakeButton("Free Play", main);
        menu.options = MakeButton("Options", main);
        menu.exit = MakeButton("Exit", main);
        menu.mainMenu = main;
        menu.optionsMenu = options;
        Options(options.AddComponent<OptionsMainMenu>(), options, main);
    }

    public static void Tutorial()
    {
        Material highlight = new Material { name = "Highlight" };
        GameObject player = Make("Player", null);
        player.AddComponent<CharacterController>();
        Walk walk = player.AddComponent<Walk>();
        // The camera is a child of the player, one unit up, so its world position follows the
        // player's. GameController, Tutorial and CablesToComponents all sit on this camera object.
        GameObject cam = Make("Main Camera", player, 0, 1, 0);
        walk.cam = cam.transform;
        cam.AddComponent<Camera>();
        cam.AddComponent<MouseLook>();
        GameController ctrl = cam.AddComponent<GameController>();
        Tutorial tutorial = cam.AddComponent<Tutorial>();
        CablesToComponents toComponents = cam.AddComponent<CablesToComponents>();
        ctrl.crosshairTexture = new Texture2D(32, 32) { name = "Crosshair" };

        GameObject canvas = Make("Canvas", null);
        ctrl.HUD = Make("HUD", canvas);
        ctrl.partNameDisplay = MakeText("Part Name", ctrl.HUD);
        ctrl.modeNameDisplay = MakeText("Mode Name", ctrl.HUD);
        // The money text belongs to the HUD but is handed below to the shop as its moneyDisplay,
        // not to the controller.
        Text money = MakeText("Money", ctrl.HUD);
        ctrl.modeSelectMenu = Hidden("Mode Select", canvas);
        // Buttons keeps the given order, so index 0 is Mount, 1 is Unmount and 2 is Cabling.
        ctrl.modeButtons = Buttons(ctrl.modeSelectMenu, "Mount", "Unmount", "Cabling");
        ctrl.clipboard = Hidden("Clipboard", canvas);
        ctrl.instructionsMenu = Hidden("Instructions", canvas);
        ctrl.inventory = Hidden("Inventory", canvas);
        // These ten category buttons end with "All", while the shop's category list further down
        // starts with it.
        ctrl.categoryButtons = Buttons(ctrl.inventory, "GPU", "CPU", "Motherboard", "Memory", "Storage", "PSU", "Case", "Cooling", "Misc", "All");
        // Labelled and Texts each make nine entries, so slots, category texts and quantity texts
        // line up by index 0 to 8.
        ctrl.itemSlots = Labelled("Slot", ctrl.inventory);
        ctrl.categoryDisplay = Texts("Category", ctrl.inventory);
        ctrl.quantityDisplay = Texts("Quantity", ctrl.inventory);
        ctrl.leftArrow = MakeButton("Left", ctrl.inventory);
        ctrl.rightArrow = MakeButton("Right", ctrl.inventory);
        ctrl.inGameMenu = Hidden("Pause Menu", canvas);
        // pause[0] is Resume, and so on through pause[4], which is Exit.
        Button[] pause = Buttons(ctrl.inGameMenu, "Resume", "Order", "Options", "Main Menu", "Exit");
        ctrl.resumeButton = pause[0];
        ctrl.orderButton = pause[1];
        ctrl.optionsButton = pause[2];
        ctrl.mainMenuButton = pause[3];
        ctrl.exitGameButton = pause[4];
        ctrl.optionsMenu = Hidden("Options", canvas);
        OptionsMenu options = ctrl.optionsMenu.AddComponent<OptionsMenu>();
        // OptionsMenu gets the same controls as the main menu's options, with Back leading to the
        // pause menu. It also gets a sensitivity slider that only this in-game menu has.
        Options(options, ctrl.optionsMenu, ctrl.inGameMenu);
        options.sens = Make("Sensitivity", ctrl.optionsMenu).AddComponent<Slider>();
        ctrl.cablingMenu = Hidden("Cabling Menu", canvas);
        toComponents.connectButton = MakeButton("Connect", ctrl.cablingMenu);
        GameObject shopWindow = Hidden("Shop", canvas);
        GameObject prompt = Hidden("Shop Prompt", canvas);
        GameObject project = Hidden("Project", canvas);
        GameObject panels = Make("Tutorial", canvas);
        // Eighteen hidden step panels named Step 1 to Step 18, so panels[i] is step i + 1.
        tutorial.panels = new GameObject[18];
        for (int i = 0; i < 18; i++)
        {
            tutorial.panels[i] = Hidden("Step " + (i + 1), panels);
        }
        tutorial.cablePanels = new[] { Hidden("Main", panels), Hidden("CPU", panels), Hidden("SATA", panels) };

        GameObject counter = Make("Shop Counter", null, -3, 0, 2);
        counter.AddComponent<Collider>();
        Shop shop = counter.AddComponent<Shop>();
        shop.shop = shopWindow;
        shop.shopPrompt = prompt;
        shop.moneyDisplay = money;
        // The shop keeps its item and category buttons as GameObjects, so each Button is converted
        // to its object.
        shop.shopButtons = Array.ConvertAll(Labelled("Item", shopWindow), b => b.gameObject);
        shop.categoryButtons = Array.ConvertAll(Buttons(shopWindow, "All", "GPU", "CPU", "Motherboard", "Memory", "Storage", "PSU", "Case", "Cooling", "Misc"), b => b.gameObject);
        shop.inShopMoneyDisplay = MakeText("Money", shopWindow);
        shop.categoryDisplay = Texts("Category", shopWindow);
        shop.priceDiplay = Texts("Price", shopWindow);
        // The player starts with 1000, and the controller and the tutorial hold the same Shop
        // object.
        shop.playerMoney = 1000;
        ctrl.shop = shop;
        tutorial.shop = shop;

        GameObject platform = Make("Assembly Platform", null, 2, 0, 4);
        platform.AddComponent<AssemblyPlatform>();
        GameObject platformButtons = Make("Buttons", platform);
        // Left gets direction -1 and Right gets 1; both are visible bodies with colliders.
        Body(Make("Left", platformButtons), true).AddComponent<PlatformButton>().direction = -1;
        Body(Make("Right", platformButtons), true).AddComponent<PlatformButton>().direction = 1;
        GameObject plate = Make("Plate", platform);
        plate.AddComponent<Collider>();
        // The plate is given the hidden "Project" panel as its projectCanvas.
        plate.AddComponent<PlatformPlate>().projectCanvas = project;

        // The case stands at z 5, and each slot below is placed relative to it. Every slot is a
        // body whose renderer AddSlot leaves off.
        GameObject pcCase = Make("Case", null, 0, 0, 5);
        tutorial.standoffSlots = new[] {
            MakeSlot("Standoff 1", pcCase, "Standoff", -0.2f, 0.3f, 0).gameObject,
            MakeSlot("Standoff 2", pcCase, "Standoff", 0.2f, 0.3f, 0).gameObject,
            MakeSlot("Standoff 3", pcCase, "Standoff", 0, 0.6f, 0).gameObject };
        tutorial.psuSlot = MakeSlot("PSU Slot", pcCase, "PSU", 0, -0.4f, 0).gameObject;
        Slot ioShield = MakeSlot("IO Shield Slot", pcCase, "IOShield", -0.3f, 0.5f, 0.1f);
        Slot board = MakeSlot("Motherboard Slot", pcCase, "Motherboard", 0, 0.3f, 0.05f);
        // The IO shield slot lists the motherboard slot as blocking it.
        ioShield.blockedBy = new[] { board.gameObject };
        // The latch shares the HDD slot's x and y, with the slot 0.05 further along z. The latch
        // is its own pivot and turns at speed 90.
        GameObject latch = Body(Make("Drive Latch", pcCase, 0.4f, -0.2f, 0), true);
        Scout2DrivesPin drivePin = latch.AddComponent<Scout2DrivesPin>();
        drivePin.rotPoint = latch;
        drivePin.plastic = Make("Plastic", latch);
        drivePin.speed = 90;
        drivePin.slot = MakeSlot("HDD Slot", pcCase, "HDD", 0.4f, -0.2f, 0.05f);
        tutorial.ctrl = ctrl;
        tutorial.computer = pcCase;
        tutorial.highlightedMaterial = highlight;
        tutorial.normalMaterial = new Material { name = "Normal" };
        tutorial.IOShieldSlot = ioShield.gameObject;
        tutorial.MBSlot = board.gameObject;
        tutorial.HDDSlot = drivePin.slot.gameObject;
        tutorial.FanSlot = MakeSlot("Fan Slot", pcCase, "Fan", 0, 0.5f, -0.3f).gameObject;

        // Cable names match the connectors' cableNames: the board's "24-pin" and "8-pin", the
        // HDD's "SATA" and the case fan's "Fan". Only the first two go to the motherboard slot;
        // the other two exist only under Cables.
        toComponents.cables = Make("Cables", null);
        board.cables = new[] { MakeCable(toComponents.cables, "24-pin"), MakeCable(toComponents.cables, "8-pin") };
        MakeCable(toComponents.cables, "SATA");
        MakeCable(toComponents.cables, "Fan");

        // The bench fan is two units in front of the camera; its mount is as far away, 30 degrees to
        // the right.
        GameObject benchFan = Body(Make("Bench Fan", null, 0, 1, 2), true);
        // With the player at the origin, the camera is at (0, 1, 0), so the fan at (0, 1, 2) is 2
        // away. The mount at (1, 1, 1.7320508) is also 2 away: 1 = 2·sin 30° across and 1.7320508
        // ≈ 2·cos 30° ahead.
        benchFan.AddComponent<Rigidbody>().isKinematic = true;
        MouseDrag drag = benchFan.AddComponent<MouseDrag>();
        drag.slot = Make("Fan Mount", null, 1, 1, 1.7320508f);
        drag.minDist = 0.2f;
        AddFan(benchFan);

        // The prefabs hang under a hidden root, so the templates stay inactive. The list's order
        // is the index shared by itemQuantities and by the shop's itemsInShop and itemPrices.
        GameObject prefabs = Hidden("Prefabs", null);
        ctrl.itemsInInventory = new List<GameObject> {
            Part("Standoff", prefabs, "Standoff", "Standoff", "Case").gameObject,
            Part("PSU", prefabs, "Power Supply", "PSU", "PSU").gameObject,
            Part("IO Shield", prefabs, "IO Shield", "IOShield", "Case").gameObject,
            MotherboardPrefab(prefabs),
            CPUPrefab(prefabs),
            Part("Thermal Paste", prefabs, "Thermal Paste", "ThermalPaste", "Misc").gameObject,
            AddFan(Part("CPU Cooler", prefabs, "CPU Cooler", "CPUCooler", "Cooling").gameObject),
            Part("GPU", prefabs, "Graphics Card", "GPU", "GPU").gameObject,
            Part("RAM", prefabs, "4GB RAM", "RAM", "Memory").gameObject,
            Powered(Part("HDD", prefabs, "1TB HDD", "HDD", "Storage"), "SATA Power", "SATA"),
            Powered(Part("Case Fan", prefabs, "Case Fan", "Fan", "Cooling"), "Fan Cable", "Fan"),
            Part("Screw", prefabs, "Screw", "Screw", "Misc").gameObject };
        // Index 10 is the case fan, which also gets a Fan with a Rotor child. Index 11 is the
        // screw, the only part given a Screw component.
        AddFan(ctrl.itemsInInventory[10]);
        ctrl.itemsInInventory[11].AddComponent<Screw>();
        // Quantities by index: 3 standoffs (index 0), 4 RAM modules (index 8), 4 screws (index 11)
        // and one of each other part.
        ctrl.itemQuantities = new[] { 3, 1, 1, 1, 1, 1, 1, 1, 4, 1, 1, 4 };
        // ToArray copies the list into a new array, so the shop holds the same GameObjects, but
        // later changes to the list do not reach it. Prices follow the same order, from 1 for a
        // standoff to 0.5 for a screw.
        shop.itemsInShop = ctrl.itemsInInventory.ToArray();
        shop.itemPrices = new[] { 1f, 60f, 5f, 150f, 300f, 8f, 35f, 250f, 40f, 55f, 10f, 0.5f };
    }

    /// <summary>
    /// "ASUS P8P67_Final": the CPU socket, the GPU and RAM slots, a screw slot and the two power
    /// connectors, whose grandparent is the slot the board sits in.
    /// </summary>
    static GameObject MotherboardPrefab(GameObject prefabs)
    {
        ComponentPC part = Part("ASUS P8P67_Final", prefabs, "ASUS P8P67", "Motherboard", "Motherboard");
        Motherboard board = part.gameObject.AddComponent<Motherboard>();
        // An extra child named "GameObject" holds the socket and the GPU slots. The RAM slots,
        // pins, screw slot and connectors hang directly off the board.
        GameObject holder = Make("GameObject", part.gameObject);
        GameObject socket = Make("LGA-1156 socket with Core i7-2600K", holder);
        GameObject shield = Body(Make("Shield", socket), true);
        // LGASlot sits on the visible shield body. The CPU slot and the cooler slot, 0.05 higher,
        // are children of the socket.
        LGASlot lga = shield.AddComponent<LGASlot>();
        lga.CPUSlot = MakeSlot("CPUSlot", socket, "CPU", 0, 0, 0);
        GameObject coolerSlot = MakeSlot("CPU Cooler Slot", socket, "CPUCooler", 0, 0.05f, 0).gameObject;
        lga.shield = shield;
        lga.pin = Make("Lever", socket, 0.05f, 0, 0);
        lga.pinRotationPoint = Make("Lever Hinge", socket, 0.05f, 0, -0.04f);
        lga.shieldRotationPoint = Make("Shield Hinge", socket, 0, 0, -0.04f);
        // Directions are given as words and speeds as numbers. The lever hinge sits 0.04 back in z
        // from the lever, and the shield hinge sits 0.04 back from the socket centre.
        lga.pinRotationDirection = "right";
        lga.shieldMovementDirection = "back";
        lga.shieldRotationDirection = "right";
        lga.pinRotationSpeed = 36;
        lga.shieldRotationSpeed = 40;
        lga.shieldMovementSpeed = 0.01f;
        GameObject gpu1 = MakeSlot("GPUSlot1", holder, "GPU", 0, -0.1f, 0).gameObject;
        GameObject gpu2 = MakeSlot("GPUSlot2", holder, "GPU", 0, -0.2f, 0).gameObject;
        board.ramSlots = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            // RAMSlot comes before Slot, so it sees the module in the frame it is dropped in.
            GameObject ram = Make("RAMSlot" + (i + 1), part.gameObject, 0.1f + 0.02f * i, 0.05f, 0);
            RAMSlot ramSlot = ram.AddComponent<RAMSlot>();
            AddSlot(ram, "RAM");
            ramSlot.slot = ram;
            // The slots sit at x 0.1, 0.12, 0.14 and 0.16. Each gets two pins, 0.06 above and 0.06
            // below it, made as children of the board rather than of the slot.
            ramSlot.pin1 = MakePin(ram.name + " Pin 1", part.gameObject, ram.transform.localPosition + Vector3.up * 0.06f);
            ramSlot.pin2 = MakePin(ram.name + " Pin 2", part.gameObject, ram.transform.localPosition - Vector3.up * 0.06f);
            board.ramSlots[i] = ram;
        }
        GameObject screwSlot = MakeSlot("Screw Slot", part.gameObject, "Screw", -0.1f, 0, 0).gameObject;
        PowerConnector main = Connector("Main Power", part.gameObject, "Main Power", "24-pin");
        PowerConnector cpuPower = Connector("CPU Power", part.gameObject, "CPU Power", "8-pin");
        // subslots holds the CPU slot, the cooler slot, both PCIe slots and the four RAM slots, in
        // that order. The screw slot goes in screws and the two connectors in powerConnectors.
        part.subslots = new[] { lga.CPUSlot.gameObject, coolerSlot, gpu1, gpu2, board.ramSlots[0], board.ramSlots[1], board.ramSlots[2], board.ramSlots[3] };
        part.powerConnectors = new[] { main, cpuPower };
        part.screws = new[] { screwSlot };
        board.cpuSlot = lga.CPUSlot.gameObject;
        board.cpuCoolerSlot = coolerSlot;
        board.pcieSlots = new[] { gpu1, gpu2 };
        // The shield, which carries LGASlot, is also the board's cpuPin.
        board.cpuPin = shield;
        board.mainPowerCable = main.gameObject;
        board.cpuPowerCable = cpuPower.gameObject;
        return part.gameObject;
    }

    /// <summary>
    /// ComponentPC comes before CPU, so that CPU turns the collider back on for the paste.
    /// </summary>
    static GameObject CPUPrefab(GameObject prefabs)
    {
        CPU cpu = Part("CPU", prefabs, "Core i7-2600K", "CPU", "CPU").gameObject.AddComponent<CPU>();
        cpu.thermalPasteMaterial = new Material { name = "Thermal Paste" };
        cpu.thermalPasteClean = new Texture2D(64, 64) { name = "Clean" };
        cpu.thermalPasteDot = new Texture2D(64, 64) { name = "Dot" };
        cpu.thermalPasteSpread = new Texture2D(64, 64) { name = "Spread" };
        return cpu.gameObject;
    }

    /// <summary>
    /// The controls that OptionsMainMenu and OptionsMenu share, set by field name as the inspector
    /// does.
    /// </summary>
    static void Options(dynamic options, GameObject panel, GameObject back)
    {
        // Because options is dynamic, each assignment is bound by field name at run time. Both
        // OptionsMainMenu and OptionsMenu must declare every field set here, or the assignment
        // throws when Options runs.
        options.optionsMenu = panel;
        options.mainMenu = back;
        options.quality = Make("Quality", panel).AddComponent<Dropdown>();
        options.aa = Make("Antialiasing", panel).AddComponent<Dropdown>();
        options.refreshRate = Make("Refresh Rate", panel).AddComponent<Dropdown>();
        options.screenResolution = Make("Resolution", panel).AddComponent<Dropdown>();
        options.tripleBuffering = Make("Triple Buffering", panel).AddComponent<Toggle>();
        options.anisotropicFiltering = Make("Anisotropic Filtering", panel).AddComponent<Toggle>();
        options.fullscreen = Make("Fullscreen", panel).AddComponent<Toggle>();
        options.apply = MakeButton("Apply", panel);
        options.back = MakeButton("Back", panel);
    }

    /// <summary>
    /// The position is set after parenting, so x, y and z are relative to the parent. Parenting
    /// keeps the world position, which the next line then overwrites.
    /// </summary>
    static GameObject Make(string name, GameObject parent, float x = 0, float y = 0, float z = 0)
    {
        GameObject go = new GameObject(name);
        if (parent != null)
        {
            go.transform.parent = parent.transform;
        }
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    static GameObject Hidden(string name, GameObject parent)
    {
        // The object is deactivated after it is made, so it and every child added later start
        // hidden.
        GameObject go = Make(name, parent);
        go.SetActive(false);
        return go;
    }

    /// <summary>
    /// A collider, and a renderer shown or not.
    /// </summary>
    static GameObject Body(GameObject go, bool shown)
    {
        // Every body has a collider; only its renderer's enabled flag differs.
        go.AddComponent<Collider>();
        go.AddComponent<MeshRenderer>().enabled = shown;
        return go;
    }

    static Button MakeButton(string name, GameObject parent)
    {
        return Make(name, parent).AddComponent<Button>();
    }

    static Button[] Buttons(GameObject parent, params string[] names)
    {
        return Array.ConvertAll(names, name => MakeButton(name, parent));
    }

    /// <summary>
    /// Nine buttons, each with a Text child that shows what it holds.
    /// </summary>
    static Button[] Labelled(string name, GameObject parent)
    {
        Button[] buttons = new Button[9];
        for (int i = 0; i < 9; i++)
        {
            buttons[i] = MakeButton(name + " " + (i + 1), parent);
            MakeText("Text", buttons[i].gameObject);
        }
        return buttons;
    }

    static Text MakeText(string name, GameObject parent)
    {
        return Make(name, parent).AddComponent<Text>();
    }

    static Text[] Texts(string name, GameObject parent)
    {
        Text[] texts = new Text[9];
        for (int i = 0; i < 9; i++)
        {
            texts[i] = MakeText(name + " " + (i + 1), parent);
        }
        return texts;
    }

    /// <summary>
    /// The slot's renderer is its highlight, hidden until the scripts show it.
    /// </summary>
    static Slot AddSlot(GameObject go, string partType)
    {
        Slot slot = Body(go, false).AddComponent<Slot>();
        slot.partType = partType;
        return slot;
    }

    static Slot MakeSlot(string name, GameObject parent, string partType, float x, float y, float z)
    {
        return AddSlot(Make(name, parent, x, y, z), partType);
    }

    static ComponentPC Part(string name, GameObject parent, string partName, string type, string category)
    {
        // Parts are visible bodies. Type uses the same strings as the slots' partType, such as
        // "Motherboard", and category uses the names of the inventory and shop category buttons.
        ComponentPC part = Body(Make(name, parent), true).AddComponent<ComponentPC>();
        part.Name = partName;
        part.Type = type;
        part.category = category;
        return part;
    }

    static GameObject AddFan(GameObject go)
    {
        // The fan's rotator is a new empty child named Rotor.
        go.AddComponent<Fan>().rotator = Make("Rotor", go);
        return go;
    }

    static GameObject MakePin(string name, GameObject parent, Vector3 position)
    {
        GameObject go = Body(Make(name, parent, position.x, position.y, position.z), true);
        Pin pin = go.AddComponent<Pin>();
        // Each pin turns about itself at speed 90, like the drive latch.
        pin.rotPoint = go;
        pin.speed = 90;
        return go;
    }

    static PowerConnector Connector(string name, GameObject parent, string type, string cableName)
    {
        // The connector's renderer is off. Its type names it, and cableNames holds a single cable
        // name.
        PowerConnector connector = Body(Make(name, parent), false).AddComponent<PowerConnector>();
        connector.type = type;
        connector.cableNames = new[] { cableName };
        return connector;
    }

    static GameObject Powered(ComponentPC part, string connector, string cableName)
    {
        // The connector's object name and its type are the same string, for example "SATA Power".
        part.powerConnectors = new[] { Connector(connector, part.gameObject, connector, cableName) };
        return part.gameObject;
    }

    /// <summary>
    /// A cable is shown only while attached; it comes from the PSU slot.
    /// </summary>
    static GameObject MakeCable(GameObject cables, string name)
    {
        // originSlotName matches the "PSU Slot" made in Tutorial. Each cable also gets a hidden
        // Plug child.
        GameObject go = Make(name, cables);
        go.AddComponent<MeshRenderer>().enabled = false;
        go.AddComponent<Cable>().originSlotName = "PSU Slot";
        Hidden("Plug", go);
        return go;
    }
}
