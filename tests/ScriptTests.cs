/*
 * Builds minimal scenes directly from GameObjects and components and steps Engine frames by hand,
 * to test AssemblyPlatform turning and CablesToComponents connecting a cable. Test parallelization
 * is off for the whole assembly, so tests that clear and step the one Engine never interleave.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// AssemblyPlatform and CablesToComponents, each on the few objects it needs.
/// </summary>
public class ScriptTests
{
    static void Frames(int n)
    {
        for (int i = 0; i < n; i++)
        {
            Engine.Frame();
        }
    }

    [Fact]
    public void PlatformTurnsOnlyWhileRotatingTheWayOfItsDirection()
    {
        Engine.Clear();
        AssemblyPlatform platform = new GameObject("Platform").AddComponent<AssemblyPlatform>();
        platform.direction = -1;
        // Thirty frames without rotating must leave forward unchanged.
        Frames(30);
        Assert.Equal(Vector3.forward, platform.transform.forward);
        platform.rotating = true;
        Frames(60);
        // 45 degrees a second the negative way turns forward toward the left.
        Vector3 turned = platform.transform.forward;
        // The bounds x < -0.7 and z > 0.7 hold only near a 45-degree turn, since cos 45° is about
        // 0.707.
        Assert.True(turned.x < -0.7f && turned.z > 0.7f, turned.ToString());
        platform.rotating = false;
        // Once rotating is off, further frames must keep the exact angle reached.
        Frames(30);
        Assert.Equal(turned, platform.transform.forward);
    }

    [Fact]
    public void ConnectorGetsItsCableOnlyWhileTheOriginSlotHoldsAPart()
    {
        Engine.Clear();
        GameObject menu = new GameObject("Cabling Menu");
        GameObject cam = new GameObject("Main Camera");
        cam.AddComponent<Camera>();
        GameController ctrl = cam.AddComponent<GameController>();
        // The disabled controller gets no Update, so only the calls made here toggle the cabling
        // menu.
        ctrl.enabled = false;
        ctrl.cablingMenu = menu;
        CablesToComponents toComponents = cam.AddComponent<CablesToComponents>();
        toComponents.connectButton = new GameObject("Connect").AddComponent<Button>();
        GameObject psuSlot = new GameObject("PSU Slot");
        GameObject cable = new GameObject("24-pin");
        // The hidden renderer and the inactive plug let the test see whether connecting shows
        // them.
        cable.AddComponent<MeshRenderer>().enabled = false;
        cable.AddComponent<Cable>().originSlotName = "PSU Slot";
        GameObject plug = new GameObject("Plug");
        plug.transform.parent = cable.transform;
        plug.SetActive(false);
        PowerConnector connector = new GameObject("Main Power").AddComponent<PowerConnector>();
        connector.enabled = false;
        connector.cable = cable;
        toComponents.currentConnector = connector.gameObject;

        // Two frames let the components start; PSU Slot is still empty, so connect must fail yet
        // still close the menu.
        Frames(2);
        ctrl.ToggleCablingMenu();
        toComponents.connectButton.onClick.Invoke();
        Assert.False(connector.connected);
        Assert.False(cable.GetComponent<Renderer>().enabled);
        Assert.False(menu.activeSelf);

        // Any child under PSU Slot counts as the part its origin slot holds, and one frame lets
        // that be seen before connecting again.
        new GameObject("PSU").transform.parent = psuSlot.transform;
        Frames(1);
        ctrl.ToggleCablingMenu();
        toComponents.connectButton.onClick.Invoke();
        Assert.True(connector.connected);
        Assert.True(cable.GetComponent<Renderer>().enabled);
        Assert.True(plug.activeSelf);
        Assert.False(menu.activeSelf);
        Assert.False(ctrl.cablingMenuIsShowing);
    }
}
