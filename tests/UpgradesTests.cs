/*
 * Exercises the upgrade shop and its ad offer against the shared scene: leveling charged in coins
 * or medals, refusals, the free offered upgrade, when offers appear, reset, saving across a
 * restart and loading of older save keys. Helpers read upgrade values, take the current offer,
 * count played games and build serialization entries so Load can be fed one entry at a time, as
 * reading a save would. Offer checks depend on data.gameplays and on games counted after an offer
 * is taken.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Xunit;
using Type = Upgrades.Type;

public class UpgradesTests : SceneTest
{
    Upgrades upgrades { get { return scene.upgrades; } }

    Upgrades.UpgradeValue Value(Type type)
    {
        return upgrades.GetUpgradeValue(type);
    }

    void TakeOffer()
    {
        // Taking the offer goes through IncreaseLevel, so it must succeed even with no coins.
        Assert.True(upgrades.IncreaseLevel(upgrades.UpgradeForAds.type));
    }

    void PlayGames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            upgrades.OnGamePlayed();
        }
    }

    void LeaveOnlyStarsToOffer()
    {
        // Raises these levels so that, in the tests using it, the next offer comes out as STARS.
        Value(Type.ARMOR).LevelIndex = 20;
        Value(Type.HEALTH).LevelIndex = 20;
        Value(Type.AIM).LevelIndex = 5;
    }

    /// <summary>
    /// Arguments alternate a string name and a value, so an odd count runs past the array's end;
    /// the entries come from a SerializationInfo built for GameData, as a real save would hold
    /// them.
    /// </summary>
    static List<SerializationEntry> Entries(params object[] namesAndValues)
    {
        SerializationInfo info = new SerializationInfo(typeof(GameData), new FormatterConverter());
        for (int i = 0; i < namesAndValues.Length; i += 2)
        {
            info.AddValue((string)namesAndValues[i], namesAndValues[i + 1]);
        }
        List<SerializationEntry> entries = new List<SerializationEntry>();
        foreach (SerializationEntry entry in info)
        {
            entries.Add(entry);
        }
        return entries;
    }

    [Fact]
    public void EachLevelIsChargedInItsOwnCurrency()
    {
        data.Coins = 50;
        data.Medals = 10;

        // The first armor level costs all 50 coins and leaves the medals alone; the second costs
        // the 10 medals.
        Assert.True(upgrades.IncreaseLevel(Type.ARMOR));
        Assert.Equal(0, data.Coins);
        Assert.Equal(10, data.Medals);

        Assert.True(upgrades.IncreaseLevel(Type.ARMOR));
        Assert.Equal(0, data.Coins);
        Assert.Equal(0, data.Medals);
        Assert.Equal(2, Value(Type.ARMOR).LevelIndex);
    }

    [Fact]
    public void UpgradeIsRefusedWhenShortOrAtTheTopLevel()
    {
        // One coin short of the first health level, so the upgrade is refused.
        data.Coins = 49;
        Assert.False(upgrades.IncreaseLevel(Type.HEALTH));

        data.Coins = 1000;
        data.Medals = 1000;
        // At level 2 health is refused even with 1000 of each currency, and no coins are taken.
        Value(Type.HEALTH).LevelIndex = 2;
        Assert.False(upgrades.IncreaseLevel(Type.HEALTH));
        Assert.Equal(1000, data.Coins);
    }

    [Fact]
    public void OfferedUpgradeIsFreeAndClearsTheOffer()
    {
        // Two played games are enough for an offer; the offered level costs nothing, and taking it
        // clears the offer.
        data.gameplays = 2;
        upgrades.GenerateUpgradeForAds();
        Type offered = upgrades.UpgradeForAds.type;

        TakeOffer();
        Assert.Equal(1, Value(offered).LevelIndex);
        Assert.Equal(0, data.Coins);
        Assert.Null(upgrades.UpgradeForAds);
    }

    [Fact]
    public void OfferNeedsTwoGamesThenComesWhenTheCountRunsOutAndThePurgeDropsIt()
    {
        // One game is too few, so no offer is made.
        data.gameplays = 1;
        upgrades.GenerateUpgradeForAds();
        Assert.Null(upgrades.UpgradeForAds);

        data.gameplays = 2;
        upgrades.GenerateUpgradeForAds();
        TakeOffer();
        // After an offer is taken, two more games bring none and the third brings the next one.
        PlayGames(2);
        upgrades.GenerateUpgradeForAds();
        Assert.Null(upgrades.UpgradeForAds);
        PlayGames(1);
        upgrades.GenerateUpgradeForAds();
        Assert.NotNull(upgrades.UpgradeForAds);

        // A purge time one minute in the past, read back as from a save, drops the offer at the
        // next generation.
        foreach (SerializationEntry entry in Entries("Upgrades_PurgeUpgradeForAdsTime", DateTime.Now.AddMinutes(-1)))
        {
            upgrades.Load(entry);
        }
        upgrades.GenerateUpgradeForAds();
        Assert.Null(upgrades.UpgradeForAds);
    }

    [Fact]
    public void OnlyTheFirstOfferCanBeStars()
    {
        data.gameplays = 2;
        // With the other types raised, the first offer is STARS; after it is taken, three games
        // bring no new offer at all.
        LeaveOnlyStarsToOffer();

        upgrades.GenerateUpgradeForAds();
        Assert.Equal(Type.STARS, upgrades.UpgradeForAds.type);
        TakeOffer();
        PlayGames(3);
        upgrades.GenerateUpgradeForAds();
        Assert.Null(upgrades.UpgradeForAds);
    }

    [Fact]
    public void TimerOfferRestartsTheCountAndCountOfferTurnsItOff()
    {
        data.gameplays = 2;
        upgrades.GenerateUpgradeForAds();
        TakeOffer();
        // A second offer comes three games after the first, and once it is taken even ten games
        // bring no further offer.
        PlayGames(3);
        upgrades.GenerateUpgradeForAds();
        TakeOffer();

        PlayGames(10);
        upgrades.GenerateUpgradeForAds();
        Assert.Null(upgrades.UpgradeForAds);
    }

    [Fact]
    public void ClearSaveDataStartsTheUpgradesAndOffersAgain()
    {
        data.gameplays = 2;
        upgrades.GenerateUpgradeForAds();
        TakeOffer();
        Value(Type.QUIVERS).LevelIndex = 2;

        // ClearSaveData sets every type back to level 0 and lets a STARS offer come first again.
        upgrades.ClearSaveData();
        foreach (Type type in Enum.GetValues(typeof(Type)))
        {
            Assert.Equal(0, Value(type).LevelIndex);
        }
        LeaveOnlyStarsToOffer();
        upgrades.GenerateUpgradeForAds();
        Assert.Equal(Type.STARS, upgrades.UpgradeForAds.type);
    }

    [Fact]
    public void SaveBringsBackUpgradesOfferFarmAndSentEvents()
    {
        data.gameplays = 2;
        // The farm purchase below takes 150 coins down to 50, and the restart must read back that
        // balance, the aim level, the offered type and the farm upgrade.
        data.Coins = 150;
        Value(Type.AIM).LevelIndex = 2;
        upgrades.GenerateUpgradeForAds();
        Type offered = upgrades.UpgradeForAds.type;
        AppsFlyerAnalytics.ReportEvent(AppsFlyerAnalytics.EventId.TUTOR_START);
        scene.manager.PushState<MetaGameState>();
        scene.Touch(scene.farm.buttonUpgrade.transform.position);
        AppsFlyerAnalytics.ReportEvent(AppsFlyerAnalytics.EventId.TUTOR_END);

        Restart();
        Assert.Equal(2, Value(Type.AIM).LevelIndex);
        Assert.Equal(offered, upgrades.UpgradeForAds.type);
        Assert.Equal(50, data.Coins);
        Assert.Equal(1, data.GetUpgradesCount());
        // TUTOR_START, reported before the farm purchase, stays marked as sent after the restart,
        // while TUTOR_END, reported after it, is sent again.
        Assert.DoesNotContain("TutorStart", Output(() => AppsFlyerAnalytics.ReportEvent(AppsFlyerAnalytics.EventId.TUTOR_START)));
        Assert.Contains("TutorEnd", Output(() => AppsFlyerAnalytics.ReportEvent(AppsFlyerAnalytics.EventId.TUTOR_END)));
    }

    [Fact]
    public void LoadConvertsOlderKeysAndRefusesOthers()
    {
        // Upgrades.Load accepts the older upgrade keys and refuses a key it does not own, which
        // returns false.
        List<bool> taken = Entries("upgradeArmor", 2, "upgradeAim", 1, "upgradeRainbow", 3, "GameData_Coins", 5)
            .ConvertAll(entry => upgrades.Load(entry));

        Assert.Equal(new[] { true, true, true, false }, taken);
        // Older values are converted: armor 2 becomes level 11, aim 1 becomes 2, and the rainbow
        // key fills STARS at 11.
        Assert.Equal(11, Value(Type.ARMOR).LevelIndex);
        Assert.Equal(2, Value(Type.AIM).LevelIndex);
        Assert.Equal(11, Value(Type.STARS).LevelIndex);
        // The analytics loader likewise refuses a key that belongs to the upgrades.
        Assert.False(AppsFlyerAnalytics.Load(Entries("Upgrades_AimLevel", 1)[0]));
    }
}
