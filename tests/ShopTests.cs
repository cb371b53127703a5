/*
 * Tests buying through the pre-game menu, the shop and the outfits screen. The debug button
 * supplies gems, and the tests read back gems, owned counts, equipped items, analytics events and
 * saved state. Icon paths in brackets are one-based: icon [1] is item 0 (Hardshield), and [8] is
 * upgrade 7. A gem pack has its own tests: one ends unpaid with no gems added, and one calls the
 * store's completion directly, after which the pack credits its contents.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ShopTests : Fresh
{
    /// <summary>
    /// The first power-up icon's background, the part a tap must hit, in the power-up grid.
    /// </summary>
    const string FirstPowerUp = "PowerUps/Grid/ShopIcon(Clone)[1]/Background";

    static ShopItemDescriptor Item(ShopItemDescriptor.ShopCategories category, int index)
    {
        return GameData.instance.GetShopItem(category, index);
    }

    [Fact]
    public void PreGameBuysAPowerUpThroughTheWindowAndPlayStartsTheRunWithIt()
    {
        Play(1f);
        // The pre-game mode is set after a second of startup, and the wait that follows lets the
        // menu open in that mode.
        GameData.instance.initialMenu = GameData.InitialMenu.PREGAME;
        Do("wait 3", "gui 1K GEMS", "tap " + FirstPowerUp, "wait 1");
        Assert.Equal("Buy Hardshield for 120 gems?", Label("PreGameBuyWindow/Message"));
        Do("tap OkButton", "wait 1");
        // Hardshield costs 120, so 1000 gems leave 880.
        Assert.Equal(880, GameData.instance.gems);
        Assert.Equal("Power-up selected", Label("PreGameMenu/PowerUpLabel"));

        Do("tap PreGameMenu/PlayButton", "wait 1");
        Assert.Equal(Scenes.Game, Engine.loadedLevelName);
        Assert.Equal(PowerUpType.HARDSHIELD, GameData.instance.equippedPowerUpType);
        // Starting the run equips the bought power-up and takes it out of stock, leaving none
        // owned.
        Assert.Equal(0, Item(ShopItemDescriptor.ShopCategories.POWER_UPS, 0).owned);
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void ThePreGameCantBuyWindowSpendsNothing()
    {
        Play(1f);
        GameData.instance.initialMenu = GameData.InitialMenu.PREGAME;
        // With no gems, upgrade 7 opens the can't-buy dialog, and closing it changes neither gems
        // nor stock.
        Do("wait 3", "tap Upgrades/Grid/ShopIcon(Clone)[8]/Background", "wait 1");
        Assert.Equal("Not enough gems", Label("PreGameDialog/Title"));
        Do("tap OkButton", "wait 1");
        Assert.Equal(0, GameData.instance.gems);
        Assert.Equal(0, Item(ShopItemDescriptor.ShopCategories.UPGRADES, 7).owned);
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void TheShopSellsForGemsEquipsSavesAndReportsWhileAPackEndsUnpaid()
    {
        Play(4f);
        // Cleared so that only events from the steps below are checked.
        FlurryAgent.sent.Clear();
        Do("gui 1K GEMS", "tap ShopButton", "wait 1", "tap " + FirstPowerUp, "tap BuyButton", "wait 1", "tap OkButton", "wait 1", "tap EquipButton");
        Assert.Equal("880", Label("TopLeftMenu/GemLabel"));
        Assert.Equal("HARDSHIELD", GameData.instance.equippedPowerUp);
        Assert.Equal("Unequip", Label("EquipButton/Label"));
        Assert.Contains("event GemsSpent Gems=120", FlurryAgent.sent);
        Assert.Contains("event ItemBought Items=powerup_gem_hardshield", FlurryAgent.sent);

        Do("drag left " + FirstPowerUp, "wait 1");
        Assert.Equal("Upgrades", Label("ShopScreen/PageMarker/PageName"));
        Do("tap GemPacks/Grid/ShopIcon(Clone)[1]/Background", "tap BuyButton", "wait 1");
        // The gem pack purchase does not complete; the dialog reports failure and the balance
        // stays at 880.
        Assert.Equal("Purchase failed", Label("ShopDialog/Title"));
        Assert.Equal(880, GameData.instance.gems);

        Restart();
        Play(4f);
        // After a Restart the bought Hardshield and the 880 gems are still there, so both were
        // saved.
        Assert.Equal(1, Item(ShopItemDescriptor.ShopCategories.POWER_UPS, 0).owned);
        Assert.Equal("880", Label("TopLeftMenu/GemLabel"));
    }

    [Fact]
    public void TheBuyButtonStaysOffPastTheBalanceOrTheLimit()
    {
        Play(4f);
        Do("tap ShopButton", "wait 1", "tap " + FirstPowerUp);
        // With no gems the buy button's collider is off. Each later check re-taps the icon so the
        // button state is worked out again.
        Assert.False(Host.Find("ShopScreen/BuyButton").GetComponent<Collider>().enabled);
        GameData.instance.gems = 10000;
        ShopItemDescriptor shield = Item(ShopItemDescriptor.ShopCategories.POWER_UPS, 0);
        // Enough gems but a full stock still keeps the button off. Only when both are within
        // limits is it on.
        shield.owned = shield.maxCount;
        Do("tap " + FirstPowerUp);
        Assert.False(Host.Find("ShopScreen/BuyButton").GetComponent<Collider>().enabled);
        shield.owned = 0;
        Do("tap " + FirstPowerUp);
        Assert.True(Host.Find("ShopScreen/BuyButton").GetComponent<Collider>().enabled);
    }

    [Fact]
    public void OnlyAPaidPackCreditsItsGemsPowerUpsUpgradesAndSkin()
    {
        Play(4f);
        Do("tap ShopButton", "wait 1");
        // The store's completion is called directly for package 4. With no gems before, the
        // balance must equal exactly that pack's gems, and the balance is saved too.
        StoreManager.instance.TransactionCompleted(Scenes.PackagesId[4]);
        GameData gd = GameData.instance;
        Assert.Equal(StoreManager.instance.Gems[4], gd.gems);
        Assert.Equal(StoreManager.instance.PowerUps[4], Item(ShopItemDescriptor.ShopCategories.POWER_UPS, 6).owned);
        Assert.Equal(StoreManager.instance.Upgrades[4], Item(ShopItemDescriptor.ShopCategories.UPGRADES, 0).owned);
        Assert.True(gd.GetOutfit(OutfitItemDescriptor.Categories.SKIN, 3).owned);
        Assert.Equal(gd.gems, PlayerPrefs.GetInt("gems"));
    }

    [Fact]
    public void AnOutfitBoughtWithGemsIsWornInTheMenuAndInTheRun()
    {
        Play(4f);
        FlurryAgent.sent.Clear();
        Do("gui 1K GEMS", "tap OutfitsButton", "wait 1", "tap Masks/Grid/ShopIcon(Clone)[2]/Background", "wait 1", "tap OkButton", "wait 1");
        // The mask costs 200 (1000 to 800). Icon [2] gives index 1 in the mask slot.
        Assert.Equal(800, GameData.instance.gems);
        Assert.Equal(1, GameData.instance.equippedOutfits[(int)OutfitItemDescriptor.Categories.MASK]);
        Assert.Contains("event ItemBought Items=outfits_pirate_patch", FlurryAgent.sent);
        // The menu character wears the mask as the first child of its face bone, and 679 checks
        // the same on Dink in the run.
        Assert.Equal("pirate_mask(Clone)", GameObject.Find("MainMenuDinkDresser/Bones/Face").transform.GetChild(0).name);

        Do("tap BackButton", "wait 1", "tap PlayButton", "wait 1");
        Assert.Equal("pirate_mask(Clone)", GameObject.Find("Dink/Bones/Face").transform.GetChild(0).name);
        Assert.Empty(Engine.errors);
    }
}
