/*
 * Checks that actions the rules forbid leave everything unchanged. Each test builds a state with
 * Tutorial, Mount and Run, tries the forbidden action, then compares slot child counts, Stock
 * counts, money or tutorial step with the values the setup left.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Game;

/// <summary>
/// The refusals that the jobs rest on, where a job's own test does not take that path.
/// </summary>
public class RuleTests
{
    [Fact]
    public void BlockedSlotAndSlotOfAnotherTypeRefuseThePart()
    {
        Tutorial();
        Mount("Motherboard", "Case/Motherboard Slot");
        // Mounting from the Case list tries its first item, a Standoff, into a slot of another
        // type, so the refusal keeps Standoff stock at 3.
        Mount("Case", "Case/PSU Slot");
        Assert.Equal(0, Find("Case/PSU Slot").transform.childCount);
        Assert.Equal(3, Stock("Standoff"));
        // Index 2 of the Case list is the IO Shield; with the motherboard in, its slot is blocked
        // and the shield stays in stock.
        Select("Case", 2);
        Assert.Equal("IO Shield", Controller.selectedItem.name);
        Run("click Case/IO Shield Slot");
        Assert.True(Get<Slot>("Case/IO Shield Slot").blocked);
        Assert.Equal(0, Find("Case/IO Shield Slot").transform.childCount);
        Assert.Equal(1, Stock("IO Shield"));
    }

    [Fact]
    public void PartWithAFilledSubslotOrAnAttachedCableStays()
    {
        Tutorial();
        Mount("PSU", "Case/PSU Slot");
        Mount("Motherboard", "Case/Motherboard Slot");
        Mount("GPU", Board + "/GameObject/GPUSlot1");
        // The board holds a GPU in a subslot, so unmounting it must leave it in place and add no
        // board to stock.
        Run("press F1", "click Canvas/Mode Select/Unmount", "click " + Board, "wait 1.1");
        Assert.NotNull(Find(Board));
        Assert.Equal(0, Stock("ASUS P8P67_Final"));
        // Removing the GPU empties the subslot, so the next refusal rests only on the cable.
        Run("click " + Board + "/GameObject/GPUSlot1/GPU(Clone)", "wait 1.1");
        Assert.Equal(0, Find(Board + "/GameObject/GPUSlot1").transform.childCount);
        // Connecting Main Power attaches a cable, which keeps canBeUninstalled false and the board
        // mounted.
        Run("press F1", "click Canvas/Mode Select/Cabling", "click " + Board + "/Main Power", "click Canvas/Cabling Menu/Connect");
        Run("press F1", "click Canvas/Mode Select/Unmount", "click " + Board, "wait 1.1");
        Assert.NotNull(Find(Board));
        Assert.False(Get<ComponentPC>(Board).canBeUninstalled);
        Assert.Equal(0, Stock("ASUS P8P67_Final"));
    }

    [Fact]
    public void ShopRefusesAPriceAboveTheMoney()
    {
        Tutorial();
        Shop shop = Get<Shop>("Shop Counter");
        shop.playerMoney = 100;
        // 100 is below the price of the board under Item 4, so money stays 100 and board stock
        // stays 1.
        Run("point Shop Counter", "press E", "click Canvas/Shop/Item 4");
        Assert.Equal(100, shop.playerMoney);
        Assert.Equal(1, Stock("ASUS P8P67_Final"));
    }

    [Fact]
    public void RAMModuleStaysWhileAPinIsShut()
    {
        Tutorial();
        Mount("Motherboard", "Case/Motherboard Slot");
        // Clicking both pins opens the RAM slot, and the 1.1 second wait lets them finish moving
        // before mounting.
        Run("click " + Board + "/RAMSlot1 Pin 1", "click " + Board + "/RAMSlot1 Pin 2", "wait 1.1");
        Mount("Memory", Board + "/RAMSlot1");
        // The pins are shut again after the install, so unmounting must refuse and RAM stock stays
        // at 3.
        Run("wait 2.1", "press F1", "click Canvas/Mode Select/Unmount", "click " + Board + "/RAMSlot1/RAM(Clone)", "wait 1.1");
        Assert.NotNull(Find(Board + "/RAMSlot1/RAM(Clone)"));
        Assert.Equal(3, Stock("RAM"));
        // Opening both pins first lets the same unmount go through, emptying the slot and raising
        // RAM stock from 3 to 4.
        Run("click " + Board + "/RAMSlot1 Pin 1", "click " + Board + "/RAMSlot1 Pin 2", "wait 1.1", "click " + Board + "/RAMSlot1/RAM(Clone)", "wait 1.1");
        Assert.Equal(0, Find(Board + "/RAMSlot1").transform.childCount);
        Assert.Equal(4, Stock("RAM"));
    }

    [Fact]
    public void TutorialStepTwelveKeepsGPUSlot2ShutWhileGPUSlot1IsEmpty()
    {
        Host.Start();
        // The first 53 tutorial commands stop at step 12, with GPUSlot1 still empty.
        Run(TutorialScript().Take(53).ToArray());
        Assert.Equal(12, Get<Tutorial>("Player/Main Camera").step);
        Run("click " + Board + "/GameObject/GPUSlot2");
        Assert.Equal(0, Find(Board + "/GameObject/GPUSlot2").transform.childCount);
        Assert.Equal(1, Stock("GPU"));
    }
}
