/*
 * Builds an iGUI root with a mainScreen container, shows a yes/no alert through
 * MessagesGUIContainer and runs frames until its warning label appears. The test then invokes the
 * first shown button's click callback, which must call only the yes handler and, after more
 * frames, remove the dialog. Host.Reset runs at both ends so the test starts and leaves with a
 * cleared host.
 */
using System.Linq;
using iGUI;
using UnityEngine;
using Xunit;
using ZennoNix;
using ZennoNix.Common;

/// <summary>The smart-object layer: a real prefab shown by the game's dialog display.</summary>
public class GuiTests
{
    [Fact]
    public void AlertButtonRunsTheGameHandlerAndDismissesTheDialog()
    {
        Host.Reset();
        var root = new GameObject("iGUI Root").AddComponent<iGUIRoot>();
        var mainScreen = root.addElement<iGUIContainer>("mainScreen");
        var messages = new MessagesGUIContainer(new ActiveOnlyDialogDisplayImpl(mainScreen));
        bool yes = false, no = false;

        messages.ShowYesNoAlert("Sell the rod?", () => yes = true, () => no = true);
        Frames.RunUntil(() => Shown().Any(e => e.name == "warningTextLabel"));
        Assert.Equal("Sell the rod?", Shown().First(e => e.name == "warningTextLabel").label.text);
        var yesButton = (iGUIButton)Shown().First(e => e is iGUIButton);
        yesButton.clickCallback(yesButton);
        Frames.RunUntil(() => !Shown().Any(e => e.name == "warningTextLabel"));

        Assert.True(yes);
        Assert.False(no);
        Host.Reset();
    }

    static iGUIElement[] Shown() { return iGUIHost.ShownElements(); }
}
