/*
 * Checks DataManager's save and load through ObscuredPrefs and PlayerPrefs. The constructor wipes
 * both the in-memory prefs and PlayerPrefs.json, so each test starts as a first launch. A later
 * new DataManager stands for the next launch, reading what the first one wrote.
 */
using System.IO;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Xunit;
using static CombineBlockInfo.eBlockProperty;

public class DataManagerTests
{
    public DataManagerTests()
    {
        PlayerPrefs.DeleteAll();
        File.Delete("PlayerPrefs.json");
    }

    [Fact]
    public void FirstLaunchBuildsTheStarterSetAndSavesTheDefaults()
    {
        DataManager data = new DataManager();

        Assert.Equal(new[] { Fire, Ice, Fire, Lightning, Death }, data.inventory.Select(block => block.blockProperty));
        Assert.Equal(new[] { 3, 3, 5, 4, 4 }, data.inventory.Select(block => block.posList.Count));
        Assert.All(data.inventory, block => Assert.Equal(1, block.attack));
        Assert.Equal(5, data.inventory.Select(block => block.id).Distinct().Count());
        // CombineBlockInfo keeps reference equality, so on a first launch the hand holds the very
        // objects of the inventory; after a reload the two lists hold separate copies.
        Assert.Equal(data.inventory, data.handBlocks);

        Assert.Equal(new[] { 2000, 1, 1, 1, 1, 1, 1, 0 }, new int[] { data.Money, data.CurStage, data.ChooseStage, data.FireLevel, data.LightningLevel, data.IceLevel, data.DarkLevel, data.PlayCount });
        Assert.True(data.IsBGMOn && data.IsEffectOn);
        Assert.False(data.IsNoAds || data.IsPackage0Buy || data.IsRated || data.IsBombFirst || data.IsDontTouchFirst || data.IsMoneyFirst || data.IsHealerFirst);

        // The stored keys are read back through ObscuredPrefs, which decodes them; GameCount reads
        // 1 after one launch.
        Assert.Equal(1, ObscuredPrefs.GetInt("GameCount", 0));
        Assert.Equal(2000, ObscuredPrefs.GetInt("Money", 0));
        Assert.NotEmpty(ObscuredPrefs.GetString("HandBlocks"));
    }

    [Fact]
    public void LaterLaunchLoadsBothListsAndEveryValue()
    {
        DataManager first = new DataManager();
        first.FireLevel = 2;
        first.LightningLevel = 3;
        first.IceLevel = 4;
        first.DarkLevel = 5;
        first.IsBGMOn = false;
        first.IsEffectOn = false;
        first.IsNoAds = true;
        first.IsPackage0Buy = true;
        first.IsRated = true;
        first.IsDontTouchFirst = true;
        first.IsMoneyFirst = true;
        first.IsHealerFirst = true;
        first.PlayCount = 6;

        DataManager later = new DataManager();

        Assert.Equal(first.inventory.Select(block => block.id), later.inventory.Select(block => block.id));
        Assert.Equal(first.handBlocks.Select(block => block.id), later.handBlocks.Select(block => block.id));
        Assert.Equal(first.inventory[2].posList, later.inventory[2].posList);
        Assert.Equal(first.inventory[3].blockProperty, later.handBlocks[3].blockProperty);
        Assert.NotSame(later.inventory[0], later.handBlocks[0]);

        Assert.Equal(new[] { 2000, 1, 0, 2, 3, 4, 5, 6 }, new int[] { later.Money, later.CurStage, later.ChooseStage, later.FireLevel, later.LightningLevel, later.IceLevel, later.DarkLevel, later.PlayCount });
        Assert.False(later.IsBGMOn || later.IsEffectOn || later.IsBombFirst);
        Assert.True(later.IsNoAds && later.IsPackage0Buy && later.IsRated && later.IsDontTouchFirst && later.IsMoneyFirst && later.IsHealerFirst);
    }

    [Fact]
    public void SettersWriteTheirOwnKeyOrEverythingAndOnlyCurStageFlushes()
    {
        DataManager data = new DataManager();
        // Clearing the list calls no setter, so nothing is written yet. The Money and IsBombFirst
        // setters write only their own keys, so the reload still finds the five saved blocks.
        data.inventory.Clear();
        data.Money = 5;
        data.IsBombFirst = true;
        data.ChooseStage = 7;

        DataManager reloaded = new DataManager();
        Assert.Equal(5, reloaded.inventory.Count);
        Assert.Equal(5, (int)reloaded.Money);
        Assert.True(reloaded.IsBombFirst);
        Assert.Equal(0, (int)reloaded.ChooseStage);

        // FireLevel writes everything, the cleared inventory with it, so a new instance loads no
        // blocks; the prefs still sit in memory, with no file written.
        data.FireLevel = 2;
        Assert.Empty(new DataManager().inventory);
        Assert.False(File.Exists("PlayerPrefs.json"));

        // Only the CurStage setter flushes the prefs to PlayerPrefs.json.
        data.CurStage = 4;
        Assert.True(File.Exists("PlayerPrefs.json"));
        Assert.Equal(4, (int)new DataManager().CurStage);
    }
}
