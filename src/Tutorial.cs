/*
 * Drives a step-by-step PC-building tutorial as a state machine that Update polls every frame. The
 * step value selects which check runs. Each check inspects the scene (slot children, pin and plate
 * states, the selected item), highlights what is still missing with highlightedMaterial, and
 * records completion in ok. When a step completes, its instruction panel is closed if still open,
 * step advances, and the matching entry of panels opens through TogglePannel, which also pauses.
 * While ctrl.paused is set, Update turns off walking and mouse look, so every open panel freezes
 * the player. Step 17 shows per-cable panels from cablePanels, then panels[17] ends the sequence
 * at step 18.
 */
using UnityEngine;

public class Tutorial : MonoBehaviour
{
    public GameController ctrl;
    public Shop shop;
    /// <summary>
    /// Indexed by step - 1 for steps 1–17, with panels[17] as the closing message, so at least 18
    /// entries are needed.
    /// </summary>
    public GameObject[] panels;
    /// <summary>
    /// Each entry is matched to connectors in step 17 when its GameObject name appears in the
    /// connector's type, ignoring case.
    /// </summary>
    public GameObject[] cablePanels;
    public GameObject[] standoffSlots;
    /// <summary>
    /// Activated and deactivated together with whichever panel TogglePannel flips.
    /// </summary>
    public GameObject[] parentPanels;
    public Material highlightedMaterial;
    public Material normalMaterial;
    /// <summary>
    /// Holds the CPU plate's own material in steps 8 and 9 so it can be restored after
    /// highlighting. Null means it is captured on the next frame.
    /// </summary>
    public Material customDefault;
    /// <summary>
    /// Per-step completion flags at index step - 1. Steps 3 and 14 reset theirs to true every
    /// frame, then clear it for any unfinished item.
    /// </summary>
    public bool[] ok;
    /// <summary>
    /// Set only in step 17, once every non-fan connector has shown its panel. It triggers the
    /// closing panel at the end of Update.
    /// </summary>
    public bool done;
    public GameObject currentPanel;
    public GameObject computer;
    public GameObject psuSlot;
    public GameObject MBSlot;
    public GameObject CPUSlot;
    public GameObject CPUCoolerSlot;
    public GameObject GPUSlot1;
    public GameObject GPUSlot2;
    public GameObject[] RAMSlots;
    public GameObject HDDSlot;
    public GameObject FanSlot;
    public GameObject IOShieldSlot;
    public bool[] alreadyDisplayed;
    public bool aux;
    /// <summary>
    /// Filled by a scene search in step 13 only while empty, so anything assigned in the inspector
    /// skips the search.
    /// </summary>
    public Pin[] ramPins;
    public PowerConnector[] cableSlots;
    public LGASlot cpuPlate;
    public CPU cpu;

    /// <summary>
    /// Current tutorial stage, starting at 1. After the final panel it is 18, where no stage branch
    /// matches.
    /// </summary>
    public int step = 1;

    void Start ()
    {
        // Opens the first instruction directly rather than through TogglePannel, so parentPanels
        // keep their scene state at this point.
        currentPanel = panels[step - 1];
        currentPanel.SetActive(true);
        ctrl.paused = true;

        // Always replaced by four empty entries, which step 14 fills by name.
        RAMSlots = new GameObject[4];

        ok = new bool[panels.Length];
        foreach (bool o in ok)
        {
            ok[System.Array.IndexOf(ok, o)] = false;
        }

        alreadyDisplayed = new bool[cablePanels.Length];

        foreach (bool o in alreadyDisplayed)
        {
            alreadyDisplayed[System.Array.IndexOf(alreadyDisplayed, o)] = false;
        }
    }

    void Update()
    {
        // Applied every frame, so whatever last set ctrl.paused decides whether the player can
        // move on this frame.
        if (ctrl.paused)
        {
            ctrl.walkScript.enabled = false;
            ctrl.mouseLookScript.enabled = false;
        }
        else
        {
            ctrl.walkScript.enabled = true;
            ctrl.mouseLookScript.enabled = true;
        }

        // T hides or reshows the current instruction and unpauses or pauses with it. In step 7 the
        // same key press also completes the step.
        if (Input.GetKeyDown(KeyCode.T))
        {
            TogglePannel();
        }

        // Q while a panel is open closes it and disables this component, so Update no longer runs
        // after this frame. The rest of the current frame still runs.
        if (Input.GetKeyDown(KeyCode.Q) && currentPanel.activeSelf)
        {
            TogglePannel();
            this.enabled = false;
        }

        if (step == 1)
        {
            // Step 1 has two phases. First the inventory must open, which sets ok. Only closing it
            // afterwards advances the step.
            if (ctrl.inventoryShowing && !ok[step - 1])
            {
                ok[step - 1] = true;
            }
            else if (!ctrl.inventoryShowing && ok[step - 1])
            {
                if (panels[0].activeSelf)
                {
                    panels[0].SetActive(false);
                    ctrl.paused = false;
                }

                // Clears any other open windows before the step-2 panel opens.
                ctrl.CloseAllWindows();
                step = 2;
                currentPanel = panels[1];
                TogglePannel();
            }
        }
        else if (step == 2)
        {
            // Advances as soon as the selected item's ComponentPC is named Standoff.
            if (ctrl.selectedItem != null && ctrl.selectedItem.GetComponent<ComponentPC>().Name == "Standoff")
            {
                if (panels[1].activeSelf)
                {
                    panels[1].SetActive(false);
                    ctrl.paused = false;
                    ok[step - 1] = true;
                }
                step = 3;
                currentPanel = panels[2];
                TogglePannel();
            }
        }
        else if (step == 3)
        {
            // Assumes the step is done, then lets any standoff slot without a child highlight
            // itself and clear the flag. For example, if one slot is still empty, only that slot
            // is shown and the step stays.
            ok[step - 1] = true;
            foreach (GameObject slot in standoffSlots)
            {
                if (slot.transform.childCount == 0)
                {
                    slot.GetComponent<Renderer>().enabled = true;
                    slot.GetComponent<Renderer>().material = highlightedMaterial;
                    ok[step - 1] = false;
                }
                else
                {
                    slot.GetComponent<Renderer>().enabled = false;
                    slot.GetComponent<Renderer>().material = normalMaterial;
                }
            }

            if (ok[step - 1])
            {
                // Closes the finished panel directly if the player left it open, then TogglePannel
                // opens the next one and pauses. In that case parentPanels stay active. If the
                // player had hidden the panel with T, TogglePannel reactivates them.
                if (panels[step - 1].activeSelf)
                {
                    panels[step - 1].SetActive(false);
                    ctrl.paused = false;
                    ok[step - 1] = true;
                }
                step = 4;
                currentPanel = panels[3];
                TogglePannel();
            }
        }
        else if (step == 4)
        {
            // Any child in the PSU slot counts as installed. The slot mesh is shown highlighted
            // only while the slot is empty.
            if (psuSlot.transform.childCount != 0)
            {
                psuSlot.GetComponent<Renderer>().enabled = false;
                psuSlot.GetComponent<Renderer>().material = normalMaterial;
                ok[step - 1] = true;
            }
            else
            {
                psuSlot.GetComponent<Renderer>().enabled = true;
                psuSlot.GetComponent<Renderer>().material = highlightedMaterial;
            }

            if (ok[step - 1])
            {
                if (panels[step - 1].activeSelf)
                {
                    panels[step - 1].SetActive(false);
                    ctrl.paused = false;
                    ok[step - 1] = true;
                }
                step = 5;
                currentPanel = panels[step - 1];
                TogglePannel();
            }
        }
        else if (step == 5)
        {
            // Same child check as the PSU step, applied to the I/O shield slot.
            if (IOShieldSlot.transform.childCount > 0)
            {
                IOShieldSlot.GetComponent<Renderer>().material = normalMaterial;
                IOShieldSlot.GetComponent<Renderer>().enabled = false;
                ok[step - 1] = true;
            }
            else
            {
                IOShieldSlot.GetComponent<Renderer>().material = highlightedMaterial;
                IOShieldSlot.GetComponent<Renderer>().enabled = true;
            }

            if (ok[step - 1])
            {
                if (panels[step - 1].activeSelf)
                {
                    panels[step - 1].SetActive(false);
                    ctrl.paused = false;
                    ok[step - 1] = true;
                }
                step = 6;
                currentPanel = panels[step - 1];
                TogglePannel();
            }
        }
        else if (step == 6)
        {
            // Same child check again, for the motherboard slot. Later steps find their sub-slots
            // under this motherboard.
            if (MBSlot.transform.childCount != 0)
            {
                MBSlot.GetComponent<Renderer>().enabled = false;
                MBSlot.GetComponent<Renderer>().material = normalMaterial;
                ok[step - 1] = true;
            }
            else
            {
                MBSlot.GetComponent<Renderer>().enabled = true;
                MBSlot.GetComponent<Renderer>().material = highlightedMaterial;
            }

            if (ok[step - 1])
            {
                if (panels[step - 1].activeSelf)
                {
                    panels[step - 1].SetActive(false);
                    ctrl.paused = false;
                    ok[step - 1] = true;
                }
                step = 7;
                currentPanel = panels[step - 1];
                TogglePannel();
            }
        }
        else if (step == 7)
        {
            // At the top of this Update, the T check has already closed the step-7 panel. The
            // branch below therefore usually finds it inactive and only opens the step-8 panel.
            if (Input.GetKeyDown(KeyCode.T))
            {
                ok[step - 1] = true;
            }

            if (ok[step - 1])
            {
                if (panels[step - 1].activeSelf)
                {
                    panels[step - 1].SetActive(false);
                    ctrl.paused = false;
                    ok[step - 1] = true;
                }
                step = 8;
                currentPanel = panels[step - 1];
                // Forces step 8 to capture the plate's material on its first frame.
                customDefault = null;
                TogglePannel();
            }
        }
        else if (step == 8)
        {
            if (cpuPlate == null)
            {
                // Resolved once through a fixed hierarchy path under the installed motherboard.
                // This step depends on that exact object structure and names.
                cpuPlate = MBSlot.transform.Find("ASUS P8P67_Final(Clone)/GameObject/LGA-1156 socket with Core i7-2600K/Shield").gameObject.GetComponent<LGASlot>();
            }

            if (customDefault == null)
            {
                customDefault = cpuPlate.GetComponent<Renderer>().material;
            }

            // Opening the plate restores its own material. While it is closed, it stays
            // highlighted.
            if (cpuPlate.open)
            {
                cpuPlate.GetComponent<Renderer>().material = customDefault;
                ok[step - 1] = true;
            }
            else
            {
                cpuPlate.GetComponent<Renderer>().material = highlightedMaterial;
            }

            if (ok[step - 1])
            {
                if (panels[step - 1].activeSelf)
                {
                    panels[step - 1].SetActive(false);
                    ctrl.paused = false;
                    ok[step - 1] = true;
                }
                step = 9;
                currentPanel = panels[step - 1];
                TogglePannel();
                // Cleared after the transition so step 9 recaptures the plate material, which by
                // now has been set back to its own material.
                customDefault = null;
            }
        }
        else if (step == 9)
        {
            if (customDefault == null)
            {
                customDefault = cpuPlate.GetComponent<Renderer>().material;
            }

            if (CPUSlot == null)
            {
                CPUSlot = MBSlot.transform.Find("ASUS P8P67_Final(Clone)/GameObject/LGA-1156 socket with Core i7-2600K/CPUSlot").gameObject;
            }

            // Complete only when a CPU sits in the slot and the plate has been closed over it.
            // While the plate is still open, it stays highlighted.
            if (CPUSlot.transform.childCount > 0)
            {
                CPUSlot.GetComponent<Renderer>().material = normalMaterial;
                CPUSlot.GetComponent<Renderer>().enabled = false;
                if (!cpuPlate.open)
                {
                    cpuPlate.GetComponent<Renderer>().material = customDefault;
                    ok[step - 1] = true;
                }
                else
                {
                    cpuPlate.GetComponent<Renderer>().material = highlightedMaterial;
                }
            }
            else
            {
                CPUSlot.GetComponent<Renderer>().material = highlightedMaterial;
                CPUSlot.GetComponent<Renderer>().enabled = true;
            }

            if (ok[step - 1])
            {
                if (panels[step - 1].activeSelf)
                {
                    panels[step - 1].SetActive(false);
                    ctrl.paused = false;
                    ok[step - 1] = true;
                }

                step = 10;
                currentPanel = panels[step - 1];
                TogglePannel();
            }
        }
        else if (step == 10)
        {
            if (CPUSlot == null)
            {
                CPUSlot = MBSlot.transform.Find("ASUS P8P67_Final(Clone)/GameObject/LGA-1156 socket with Core i7-2600K/CPUSlot").gameObject;
            }

            if (cpuPlate == null)
            {
                cpuPlate = MBSlot.transform.Find("ASUS P8P67_Final(Clone)/GameObject/LGA-1156 socket with Core i7-2600K/Shield").gameObject.GetComponent<LGASlot>();
            }

            if (cpu == null)
            {
                // Takes the first child of the CPU slot, which step 9 required to exist.
                cpu = CPUSlot.transform.GetChild(0).gameObject.GetComponent<CPU>();
            }

            // Completion is detected by comparing the paste material's texture with the CPU's
            // thermalPasteDot texture reference, not by a flag.
            if (cpu.thermalPasteMaterial.mainTexture == cpu.thermalPasteDot)
            {
                ok[step - 1] = true;
            }

            if (ok[step - 1])
            {
                if (panels[step - 1].activeSelf)
                {
                    panels[step - 1].SetActive(false);
                    ctrl.paused = false;
                    ok[step - 1] = true;
                }

                step = 11;
                currentPanel = panels[step - 1];
                TogglePannel();
            }
        }
        else if (step == 11)
        {
            if (CPUCoolerSlot == null)
            {
                // Found by path under the same socket object as the CPU slot.
                CPUCoolerSlot = MBSlot.transform.Find("ASUS P8P67_Final(Clone)/GameObject/LGA-1156 socket with Core i7-2600K/CPU Cooler Slot").gameObject;
            }

            if (CPUCoolerSlot.transform.childCount > 0)
            {
                CPUCoolerSlot.GetComponent<Renderer>().material = normalMaterial;
                CPUCoolerSlot.GetComponent<Renderer>().enabled = false;
                ok[step - 1] = true;
            }
            else
            {
                CPUCoolerSlot.GetComponent<Renderer>().material = highlightedMaterial;
                CPUCoolerSlot.GetComponent<Renderer>().enabled = true;
            }

            if (ok[step - 1])
            {
                if (panels[step - 1].activeSelf)
                {
                    panels[step - 1].SetActive(false);
                    ctrl.paused = false;
                    ok[step - 1] = true;
                }
                step = 12;
                currentPanel = panels[step - 1];
                TogglePannel();
            }
        }
        else if (step == 12)
        {
            if (GPUSlot1 == null)
            {
                GPUSlot1 = MBSlot.transform.Find("ASUS P8P67_Final(Clone)/GameObject/GPUSlot1").gameObject;
            }

            if (GPUSlot2 == null)
            {
                GPUSlot2 = MBSlot.transform.Find("ASUS P8P67_Final(Clone)/GameObject/GPUSlot2").gameObject;
            }

            // The second GPU slot's collider is switched off every frame and back on only once
            // GPUSlot1 holds a card. The code below leaves it enabled when the step completes.
            GPUSlot2.GetComponent<Collider>().enabled = false;

            if (GPUSlot1.transform.childCount > 0)
            {
                GPUSlot1.GetComponent<Renderer>().material = normalMaterial;
                GPUSlot1.GetComponent<Renderer>().enabled = false;
                ok[step - 1] = true;
                GPUSlot2.GetComponent<Collider>().enabled = true;
            }
            else
            {
                GPUSlot1.GetComponent<Renderer>().material = highlightedMaterial;
                GPUSlot1.GetComponent<Renderer>().enabled = true;
            }

            if (ok[step - 1])
            {
                if (panels[step - 1].activeSelf)
                {
                    panels[step - 1].SetActive(false);
                    ctrl.paused = false;
                    ok[step - 1] = true;
                }
                step = 13;
                currentPanel = panels[step - 1];
                TogglePannel();
            }
        }
        else if (step == 13)
        {
            // On the first frame of the step, the empty array triggers a search for every Pin and
            // highlights them all, and completion is checked from the next frame on. If the scene
            // has no Pin, the search repeats each frame and ok stays false.
            if (ramPins.Length == 0)
            {
                ramPins = FindObjectsOfType<Pin>();
                foreach (Pin ramPin in ramPins)
                {
                    ramPin.gameObject.GetComponent<Renderer>().material = highlightedMaterial;
                }
            }
            else
            {
                ok[step - 1] = true;
                // Each open pin gets its normal material back. Any pin that is not open keeps ok
                // false.
                foreach (Pin ramPin in ramPins)
                {
                    if (!ramPin.open)
                    {
                        ok[step - 1] = false;
                    }
                    else
                    {
                        ramPin.GetComponent<Renderer>().material = normalMaterial;
                    }
                }
            }

            if (ok[step - 1])
            {
                if (panels[step - 1].activeSelf)
                {
                    panels[step - 1].SetActive(false);
                    ctrl.paused = false;
                    ok[step - 1] = true;
                }
                step = 14;
                currentPanel = panels[step - 1];
                TogglePannel();
            }
        }
        else if (step == 14)
        {
            // Found by the exact scene object names RAMSlot1 to RAMSlot4.
            if (RAMSlots[0] == null)
            {
                RAMSlots[0] = GameObject.Find("RAMSlot1");
            }
            if (RAMSlots[1] == null)
            {
                RAMSlots[1] = GameObject.Find("RAMSlot2");
            }
            if (RAMSlots[2] == null)
            {
                RAMSlots[2] = GameObject.Find("RAMSlot3");
            }
            if (RAMSlots[3] == null)
            {
                RAMSlots[3] = GameObject.Find("RAMSlot4");
            }

            // All four slots must hold a module. Empty slots are highlighted and clear the flag.
            ok[step - 1] = true;

            foreach (GameObject slot in RAMSlots)
            {
                if (slot.transform.childCount > 0)
                {
                    slot.GetComponent<Renderer>().enabled = false;
                    slot.GetComponent<Renderer>().material = normalMaterial;
                }
                else
                {
                    slot.GetComponent<Renderer>().enabled = true;
                    slot.GetComponent<Renderer>().material = highlightedMaterial;
                    ok[step - 1] = false;
                }
            }

            if (ok[step - 1])
            {
                if (panels[step - 1].activeSelf)
                {
                    panels[step - 1].SetActive(false);
                    ctrl.paused = false;
                    ok[step - 1] = true;
                }

                step = 15;
                currentPanel = panels[step - 1];
                TogglePannel();
            }
        }
        else if (step == 15)
        {
            // Logs the drive slot's name on every frame of this step.
            Debug.Log(HDDSlot.name);
            if (HDDSlot.transform.childCount > 0)
            {
                ok[step - 1] = true;
                HDDSlot.GetComponent<Renderer>().enabled = false;
                HDDSlot.GetComponent<Renderer>().material = normalMaterial;
            }
            else
            {
                HDDSlot.GetComponent<Renderer>().enabled = true;
                HDDSlot.GetComponent<Renderer>().material = highlightedMaterial;
            }

            if (ok[step - 1])
            {
                if (panels[step - 1].activeSelf)
                {
                    panels[step - 1].SetActive(false);
                    ctrl.paused = false;
                    ok[step - 1] = true;
                }
                step = 16;
                currentPanel = panels[step - 1];
                TogglePannel();
            }
        }
        else if (step == 16)
        {
            // Same child check as the other single-slot steps, for the case fan slot.
            if (FanSlot.transform.childCount > 0)
            {
                ok[step - 1] = true;
                FanSlot.GetComponent<Renderer>().enabled = false;
                FanSlot.GetComponent<Renderer>().material = normalMaterial;
            }
            else
            {
                FanSlot.GetComponent<Renderer>().enabled = true;
                FanSlot.GetComponent<Renderer>().material = highlightedMaterial;
            }

            if (ok[step - 1])
            {
                if (panels[step - 1].activeSelf)
                {
                    panels[step - 1].SetActive(false);
                    ctrl.paused = false;
                    ok[step - 1] = true;
                }
                step = 17;
                currentPanel = panels[step - 1];
                TogglePannel();
            }
        }
        else if (step == 17)
        {
            // Collects every PowerConnector in the scene once. Connectors assigned in the
            // inspector skip the search.
            if (cableSlots.Length == 0)
            {
                cableSlots = FindObjectsOfType<PowerConnector>();
            }

            // done starts each frame as true when connectors exist. Any non-fan connector that has
            // not shown its panel yet clears it.
            if (cableSlots.Length != 0)
            {
                done = true;
            }

            foreach (PowerConnector slot in cableSlots)
            {
                // Connectors that have not been displayed are made visible. Fan cables count as
                // finished as soon as they are connected, without showing a panel.
                if (!slot.displayed)
                {
                    slot.GetComponent<Renderer>().enabled = true;
                    if (slot.type != "Fan Cable")
                    {
                        done = false;
                    }
                    else if (slot.connected)
                    {
                        slot.displayed = true;
                    }
                }
                // A newly connected connector opens the first cable panel whose name appears in
                // its type, ignoring case. For example, a panel named "abc" matches the type "ABC
                // Cable". The connector is then hidden and marked displayed, so its panel shows
                // only once.
                if (slot.connected && !slot.displayed)
                {
                    for (int i = 0; i < cablePanels.Length; i++)
                    {
                        if (slot.type.ToLower().Contains(cablePanels[i].name.ToLower()))
                        {
                            currentPanel = cablePanels[i];
                            TogglePannel();
                            slot.displayed = true;
                            slot.GetComponent<Renderer>().enabled = false;
                            break;
                        }
                    }
                }
            }
        }

        // Waits until the last cable panel is closed, so the closing panels[17] never replaces an
        // open one. It then hides all connectors and moves to step 18, which has no branch, so
        // this block runs only once.
        if (done && !currentPanel.activeSelf)
        {
            currentPanel = panels[17];
            TogglePannel();
            foreach (PowerConnector slot in cableSlots)
            {
                slot.GetComponent<Renderer>().enabled = false;
            }
            done = false;
            step = 18;
        }
    }

    /// <summary>
    /// Flips currentPanel and the pause flag together, and sets every parentPanels entry to match.
    /// Which panel it affects depends entirely on currentPanel, so callers must assign that first.
    /// </summary>
    public void TogglePannel()
    {
        if (!currentPanel.activeSelf)
        {
            currentPanel.SetActive(true);
            ctrl.paused = true;
            foreach (GameObject pannel in parentPanels)
            {
                pannel.SetActive(true);
            }
        }
        else
        {
            currentPanel.SetActive(false);
            ctrl.paused = false;
            foreach (GameObject pannel in parentPanels)
            {
                pannel.SetActive(false);
            }
        }
    }
}
