/*
 * Drives the farm meta screen and the popup that leads to it through the shared test scene. Each
 * test sets coins or upgrade counts on the loaded game data, pushes states onto the scene's state
 * manager, then touches buttons and advances frames by seconds to check purchases, visible farm
 * objects, button states and which state is on top. Several steps rely on timed transitions, so
 * the checks come in the order the delays elapse.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class FarmTests : SceneTest
{
    [Fact]
    public void TouchOnUpgradeButtonBuysNextUpgradeAndItBlinksIn()
    {
        // Exactly one upgrade's worth of coins, so the purchase must leave the balance at 0.
        data.Coins = Constants.META_UPGRADE_COST;
        scene.manager.PushState<MetaGameState>();

        scene.Touch(scene.farm.buttonUpgrade.transform.position);
        Assert.Equal(1, data.GetUpgradesCount());
        Assert.Equal(0, data.Coins);

        // After 1.6 seconds the blink-in is over, and upgradeHouse1 must be the only active farm
        // object.
        scene.Frames(1.6f);
        Assert.Equal(new[] { "upgradeHouse1" }, scene.farmObjects.Where(o => o.activeSelf).Select(o => o.name));
    }

    [Fact]
    public void ButtonsFollowStarsAndUpgradesLeft()
    {
        // Thirty short of the cost: the buy button is hidden, the locked one is shown and the
        // label gives the 30 still needed.
        data.Coins = Constants.META_UPGRADE_COST - 30;
        scene.manager.PushState<MetaGameState>();
        Assert.False(scene.farm.buttonUpgrade.gameObject.activeSelf);
        Assert.True(scene.farm.buttonUpgradeLocked.activeSelf);
        Assert.Equal("30", scene.farm.starsTogoLabel.text);

        // The touch lands where the hidden buy button sits and must buy nothing.
        scene.Touch(scene.farm.buttonUpgrade.transform.position);
        Assert.Equal(0, data.GetUpgradesCount());

        data.Coins = 1000;
        // With every upgrade bought, both buttons are hidden even with coins to spare;
        // CalcUpgradeButtonState recomputes them from the new data.
        data.upgradesCount = Constants.META_UPGRADES_COUNT;
        scene.farm.CalcUpgradeButtonState();
        Assert.False(scene.farm.buttonUpgrade.gameObject.activeSelf);
        Assert.False(scene.farm.buttonUpgradeLocked.activeSelf);
    }

    [Fact]
    public void FarmShowsWhatWasBoughtWithReplacedObjectsHidden()
    {
        // With 8 upgrades, mill2 is shown while mill1 and sheep1, which later objects replace,
        // stay hidden.
        data.upgradesCount = 8;
        scene.manager.PushState<MetaGameState>();

        Assert.True(scene.farm.upgradeMill2.activeSelf);
        Assert.False(scene.farm.upgradeMill1.activeSelf);
        Assert.False(scene.farm.upgradeSheep1.activeSelf);
    }

    [Fact]
    public void PopupCloseGoesAfterHalfASecond()
    {
        scene.manager.PushState<MetaGameState>();
        scene.manager.PushState<PlayState>();
        scene.manager.PushState<NewMetaState>();
        // The flag is static and would otherwise carry a value over from an earlier test.
        NewMetaState.wasClosed = false;

        scene.Touch(scene.popup.buttonClose.transform.position);
        Assert.True(NewMetaState.wasClosed);
        // The popup stays on top at 0.4 seconds and is popped by 0.5, leaving PlayState.
        scene.Frames(0.4f);
        Assert.Equal("NewMetaState", scene.TopState());
        scene.Frames(0.1f);
        Assert.Equal("PlayState", scene.TopState());
        Assert.False(scene.popup.gameObject.activeSelf);
    }

    [Fact]
    public void PopupUpgradeGoesToTheFarmWhichBuysTheNextUpgrade()
    {
        data.Coins = Constants.META_UPGRADE_COST;
        scene.manager.PushState<MetaGameState>();
        scene.manager.PushState<PlayState>();
        scene.manager.PushState<NewMetaState>();

        scene.Touch(scene.popup.buttonUpgrade.transform.position);
        // The popup first passes through the transition state, which clears the stack down to
        // MetaGameState within 0.3 seconds.
        Assert.Equal("PauseToMainMenuTransitionState", scene.TopState());
        scene.Frames(0.3f);
        Assert.Equal(new[] { "MetaGameState" }, scene.manager.stack.Select(s => s.GetType().Name));
        Assert.Equal(0, data.GetUpgradesCount());

        // The farm buys the upgrade only after another 0.7 seconds, and the house shows 1.6
        // seconds after that.
        scene.Frames(0.7f);
        Assert.Equal(1, data.GetUpgradesCount());
        scene.Frames(1.6f);
        Assert.True(scene.farm.upgradeHouse1.activeSelf);
    }

    [Fact]
    public void ButtonFiresOnlyWhenReleasedInside()
    {
        scene.manager.PushState<NewMetaState>();
        int calls = 0;
        scene.popup.buttonClose.SetHandler(() => calls++);

        // A touch at a point outside the close button must not call the handler.
        scene.Touch(new Vector3(-2, -6));
        Assert.Equal(0, calls);
        // A press that is released at that outside point must not fire either, so the release
        // position decides.
        scene.popup.buttonClose.OnMouseDown(new Vector2(2, 3));
        scene.popup.buttonClose.OnMouseUp(new Vector2(-2, -6));
        Assert.Equal(0, calls);
        scene.Touch(scene.popup.buttonClose.transform.position);
        Assert.Equal(1, calls);
    }
}
