/*
 * Plays the game's scenes through the static Game helpers and asserts on what the player would see
 * or own afterwards: drawn GUI boxes, options controls, quality settings, shop money and stock,
 * and slot state. Each test first loads a scene with Tutorial or Host.Start, then issues commands
 * in order, because a later click needs the menu that an earlier press or click opened.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game;

/// <summary>
/// Results of the jobs that their own tests do not check, each played through the start's scenes.
/// </summary>
public class ResultTests
{
    [Fact]
    public void InfoBoxesSitAtTheCursorMeasuredFromTheTop()
    {
        Tutorial();
        Select("Case");
        Run("point Case/Standoff 1 100 200");
        // The drawn y is Screen.height minus the pointed 200, so the box lands in GUI coordinates
        // counted from the top while the pointer counts from the bottom.
        Assert.Contains(GUI.drawn, d => d.content == "Install Standoff" && d.rect.x == 100 && d.rect.y == Screen.height - 200);
        Controller.textToShow = "Info";
        // A short wait lets a frame pass so the box redraws with the new text at the same height.
        Run("wait 0.02");
        Assert.Contains(GUI.drawn, d => d.content == "Info" && d.rect.y == Screen.height - 200);
    }

    [Fact]
    public void TripleBufferingToggleAndAntialiasingDropdownShowTheCurrentSetting()
    {
        // The main menu must read these settings: 2 queued frames shows triple buffering on, and
        // 4x antialiasing shows as dropdown index 2.
        QualitySettings.maxQueuedFrames = 2;
        QualitySettings.antiAliasing = 4;
        Host.Start();
        Run("click Canvas/Main Menu/Options");
        Assert.True(Get<Toggle>("Canvas/Options Menu/Triple Buffering").isOn);
        Assert.Equal(2, Get<Dropdown>("Canvas/Options Menu/Antialiasing").value);
        // With 0 queued frames the pause-menu toggle starts off, and turning it on then applying
        // writes 3 while antialiasing stays at 4.
        QualitySettings.maxQueuedFrames = 0;
        Tutorial();
        Run("press Escape", "click Canvas/Pause Menu/Options");
        Toggle toggle = Get<Toggle>("Canvas/Options/Triple Buffering");
        Assert.False(toggle.isOn);
        Run("set Canvas/Options/Triple Buffering true", "click Canvas/Options/Apply");
        Assert.Equal(3, QualitySettings.maxQueuedFrames);
        Assert.Equal(4, QualitySettings.antiAliasing);
    }

    [Fact]
    public void ShopButtonBuysTheItemItShowsAfterAFilter()
    {
        Tutorial();
        // After the CPU filter, Item 1 is the CPU, so CPU stock rises to 2 while Standoff stock
        // stays at 3.
        Run("point Shop Counter", "press E", "click Canvas/Shop/CPU", "click Canvas/Shop/Item 1");
        Assert.Equal(2, Stock("CPU"));
        Assert.Equal(3, Stock("Standoff"));
        Assert.Equal(700, Get<Shop>("Shop Counter").playerMoney);
    }

    [Fact]
    public void ShopSellsAPartThatCostsExactlyTheMoneyLeft()
    {
        Tutorial();
        // At 60 the part under Item 2 costs exactly the money left, so the purchase must go
        // through and leave 0.
        Get<Shop>("Shop Counter").playerMoney = 60;
        Run("point Shop Counter", "press E", "click Canvas/Shop/Item 2");
        Assert.Equal(2, Stock("PSU"));
        Assert.Equal(0, Get<Shop>("Shop Counter").playerMoney);
    }

    [Fact]
    public void MoneyShowsItsLeadingZero()
    {
        Tutorial();
        // 0.5 must print as "$ 0.5" with its leading zero, and zero as "$ 0".
        Get<Shop>("Shop Counter").playerMoney = 0.5f;
        Run("wait 0.02");
        Assert.Equal("$ 0.5", Get<Text>("Canvas/HUD/Money").text);
        Get<Shop>("Shop Counter").playerMoney = 0;
        Run("wait 0.02");
        Assert.Equal("$ 0", Get<Text>("Canvas/HUD/Money").text);
    }

    [Fact]
    public void InstallingEndsOnceTheCopyReachesTheSlot()
    {
        Tutorial();
        Mount("Case", "Case/Standoff 1");
        Assert.True(Get<Slot>("Case/Standoff 1").installing);
        // Three seconds lets the moving copy reach the slot, which clears installing.
        Run("wait 3");
        Assert.False(Get<Slot>("Case/Standoff 1").installing);
    }
}
