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
        Mount("Case", "Case/PSU Slot");
        Assert.Equal(0, Find("Case/PSU Slot").transform.childCount);
        Assert.Equal(3, Stock("Standoff"));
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
        Run("press F1", "click Canvas/Mode Select/Unmount", "click " + Board, "wait 1.1");
        Assert.NotNull(Find(Board));
        Assert.Equal(0, Stock("ASUS P8P67_Final"));
        Run("click " + Board + "/GameObject/GPUSlot1/GPU(Clone)", "wait 1.1");
        Assert.Equal(0, Find(Board + "/GameObject/GPUSlot1").transform.childCount);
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
        Run("point Shop Counter", "press E", "click Canvas/Shop/Item 4");
        Assert.Equal(100, shop.playerMoney);
        Assert.Equal(1, Stock("ASUS P8P67_Final"));
    }
}
