/*
 * Keeps the player's save data (block inventory, hand blocks, money, stage, element levels,
 * settings and one-time flags) in a single lazily created instance backed by ObscuredPrefs. The
 * constructor counts launches under the GameCount key and either seeds defaults through Init or
 * restores stored values through LoadData. Properties write back on assignment in three ways: some
 * write only their own key, CurStage also calls ObscuredPrefs.Save, and the level, ad, sound and
 * package properties rewrite everything through SaveData. The two block lists are public fields,
 * so changes to them are stored only when SaveData runs.
 */
using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using System.IO;
using System;
using System.Runtime.Serialization.Formatters.Binary;

public class DataManager
{
    /// <summary>
    /// Filled on the first read of Instance, so the constructor's prefs reads and writes happen at
    /// that moment rather than at class load.
    /// </summary>
    static DataManager instance = null;
    public static DataManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new DataManager();
            }

            return instance;
        }
    }

    /// <summary>
    /// Both lists are serialized whole by SaveData; after Init they hold the same five
    /// CombineBlockInfo objects, so editing an entry through one list changes it in the other until
    /// a save and load cycle gives each list its own copies.
    /// </summary>
    public List<CombineBlockInfo> inventory;
    public List<CombineBlockInfo> handBlocks;

    ObscuredInt money;
    ObscuredInt curStage;
    ObscuredInt gameCount;
    /// <summary>
    /// Not written to or read from prefs anywhere in this class, so its value lasts only while the
    /// instance lives.
    /// </summary>
    ObscuredInt chooseStage;

    ObscuredInt fireLevel;
    ObscuredInt lightningLevel;
    ObscuredInt iceLevel;
    ObscuredInt darkLevel;

    /// <summary>
    /// Saved only by its own setter; SaveData does not write this key, though LoadData reads it.
    /// </summary>
    ObscuredInt playCount;
    
    ObscuredBool isNoAds;
    ObscuredBool isEffectOn;
    ObscuredBool isBGMOn;
    ObscuredBool isPackage0Buy;
    ObscuredBool isRated = false;
    ObscuredBool isBombFirst;
    ObscuredBool isDontTouchFirst;
    ObscuredBool isMoneyFirst;
    ObscuredBool isHealerFirst;

    public ObscuredInt Money
    {
        get
        {
            return money;
        }

        // Writes only the Money key and does not call ObscuredPrefs.Save, so the value is flushed
        // to disk when a later Save runs.
        set
        {
            money = value;
            ObscuredPrefs.SetInt("Money", money);
        }
    }
    public ObscuredInt CurStage
    {
        get
        {
            return curStage;
        }
        set
        {
            curStage = value;
            ObscuredPrefs.SetInt("CurStage", curStage);
            // The only explicit flush in this class; it also flushes any other keys written since
            // the last save.
            ObscuredPrefs.Save();
        }
    }

    public ObscuredInt PlayCount
    {
        get
        {
            return playCount;
        }
        set
        {
            playCount = value;
            ObscuredPrefs.SetInt("PlayCount", playCount);
        }
    }

    public ObscuredInt ChooseStage
    {
        get
        {
            return chooseStage;
        }
        set
        {
            // Changes only the in-memory field; no key is written.
            chooseStage = value;
        }
    }

    public ObscuredInt FireLevel
    {
        get
        {
            return fireLevel;
        }
        set
        {
            fireLevel = value;
            // Calls SaveData, which re-serializes both block lists and rewrites every stored key,
            // not just FireLevel; the other level, ad, sound and package setters below do the
            // same.
            SaveData();
        }
    }

    public ObscuredInt LightningLevel
    {
        get
        {
            return lightningLevel;
        }
        set
        {
            lightningLevel = value;
            SaveData();
        }
    }

    public ObscuredInt IceLevel
    {
        get
        {
            return iceLevel;
        }
        set
        {
            iceLevel = value;
            SaveData();
        }
    }

    public ObscuredInt DarkLevel
    {
        get
        {
            return darkLevel;
        }
        set
        {
            darkLevel = value;
            SaveData();
        }
    }

    public ObscuredBool IsNoAds
    {
        get
        {
            return isNoAds;
        }
        set
        {
            isNoAds = value;
            SaveData();
        }
    }

    public ObscuredBool IsEffectOn
    {
        get
        {
            return isEffectOn;
        }
        set
        {
            isEffectOn = value;
            SaveData();
        }
    }

    public ObscuredBool IsBGMOn
    {
        get
        {
            return isBGMOn;
        }
        set
        {
            isBGMOn = value;
            SaveData();
        }
    }

    public ObscuredBool IsPackage0Buy
    {
        get
        {
            return isPackage0Buy;
        }
        set
        {
            isPackage0Buy = value;
            SaveData();
        }
    }

    public ObscuredBool IsRated
    {
        get
        {
            return isRated;
        }
        set
        {
            isRated = value;
            // Writes only its own key, as do the four IsXFirst setters below, skipping the full
            // SaveData rewrite.
            ObscuredPrefs.SetBool("IsRated", value);
        }
    }

    public ObscuredBool IsBombFirst
    {
        get
        {
            return isBombFirst;
        }
        set
        {
            isBombFirst = value;
            ObscuredPrefs.SetBool("IsBombFirst", value);
        }
    }

    public ObscuredBool IsDontTouchFirst
    {
        get
        {
            return isDontTouchFirst;
        }
        set
        {
            isDontTouchFirst = value;
            ObscuredPrefs.SetBool("IsDontTouchFirst", value);
        }
    }

    public ObscuredBool IsMoneyFirst
    {
        get
        {
            return isMoneyFirst;
        }
        set
        {
            isMoneyFirst = value;
            ObscuredPrefs.SetBool("IsMoneyFirst", value);
        }
    }

    public ObscuredBool IsHealerFirst
    {
        get
        {
            return isHealerFirst;
        }
        set
        {
            isHealerFirst = value;
            ObscuredPrefs.SetBool("IsHealerFirst", value);
        }
    }

    /// <summary>
    /// Runs once through Instance, and each run raises the stored launch count by one.
    /// </summary>
    public DataManager()
    {
        // Example: on the first launch the key is absent, GetInt returns 0, the count becomes 1
        // and Init runs; on the next launch 1 becomes 2 and LoadData runs instead.
        gameCount = ObscuredPrefs.GetInt("GameCount", 0);
        gameCount++;
        ObscuredPrefs.SetInt("GameCount", gameCount);

        // Selection depends only on the counter, so if the prefs are cleared the count restarts at
        // 1 and defaults are seeded again.
        if (gameCount == 1)
        {
            Init();
        }
        else
        {
            LoadData();
        }
    }

    /// <summary>
    /// Replaces both lists and every stored field with starting values, then persists them through
    /// SaveData, so calling it later discards existing progress.
    /// </summary>
    public void Init()
    {
        inventory = new List<CombineBlockInfo>();
        handBlocks = new List<CombineBlockInfo>();

        CombineBlockInfo infoFire = new CombineBlockInfo();
        CombineBlockInfo infoIce = new CombineBlockInfo();
        CombineBlockInfo infoLightning = new CombineBlockInfo();
        CombineBlockInfo infoDeath = new CombineBlockInfo();
        CombineBlockInfo infoTile = new CombineBlockInfo();

        // Offsets are grid cells relative to the (0,0) anchor; this block is a horizontal run of
        // three cells.
        infoFire.posList.Add(new IntVector2(-1, 0));
        infoFire.posList.Add(new IntVector2(0, 0));
        infoFire.posList.Add(new IntVector2(1, 0));
        infoFire.blockProperty = CombineBlockInfo.eBlockProperty.Fire;
        infoFire.attack = 1;
        infoFire.id = Util.GetRandomID();

        // Vertical run of three cells through the anchor.
        infoIce.posList.Add(new IntVector2(0, -1));
        infoIce.posList.Add(new IntVector2(0, 0));
        infoIce.posList.Add(new IntVector2(0, 1));
        infoIce.blockProperty = CombineBlockInfo.eBlockProperty.Ice;
        infoIce.attack = 1;
        infoIce.id = Util.GetRandomID();

        // Four cells: a horizontal run from -1 to 1 minus its right end, plus the cell below the
        // left end at (-1,-1).
        infoLightning.posList.Add(new IntVector2(-1, -1));
        infoLightning.posList.Add(new IntVector2(-1, 0));
        infoLightning.posList.Add(new IntVector2(0, 0));
        infoLightning.posList.Add(new IntVector2(1, 0));
        infoLightning.blockProperty = CombineBlockInfo.eBlockProperty.Lightning;
        infoLightning.attack = 1;
        infoLightning.id = Util.GetRandomID();

        // Four cells: a horizontal run of three plus (0,-1) under the middle.
        infoDeath.posList.Add(new IntVector2(-1, 0));
        infoDeath.posList.Add(new IntVector2(0, 0));
        infoDeath.posList.Add(new IntVector2(1, 0));
        infoDeath.posList.Add(new IntVector2(0, -1));
        infoDeath.blockProperty = CombineBlockInfo.eBlockProperty.Death;
        infoDeath.attack = 1;
        infoDeath.id = Util.GetRandomID();

        // Five cells: a horizontal run of three plus the two cells above its ends, (-1,1) and
        // (1,1).
        infoTile.posList.Add(new IntVector2(0, 0));
        infoTile.posList.Add(new IntVector2(-1, 0));
        infoTile.posList.Add(new IntVector2(1, 0));
        infoTile.posList.Add(new IntVector2(-1, 1));
        infoTile.posList.Add(new IntVector2(1, 1));
        infoTile.blockProperty = CombineBlockInfo.eBlockProperty.Fire;
        infoTile.attack = 1;
        infoTile.id = Util.GetRandomID();

        inventory.Add(infoFire);
        inventory.Add(infoIce);
        inventory.Add(infoTile);
        inventory.Add(infoLightning);
        inventory.Add(infoDeath);

        // The same object references as in inventory are added here, not copies.
        handBlocks.Add(infoFire);
        handBlocks.Add(infoIce);
        handBlocks.Add(infoTile);
        handBlocks.Add(infoLightning);
        handBlocks.Add(infoDeath);

        //고정 단계 데이터 초기화
        fireLevel = 1;
        lightningLevel = 1;
        iceLevel = 1;
        darkLevel = 1;
        curStage = 1;
        chooseStage = 1;
        // Starting money is 2000, while LoadData falls back to 0 when the Money key is missing.
        money = 2000;
        isNoAds = false;
        playCount = 0;

        isBGMOn = true;
        isEffectOn = true;
        isPackage0Buy = false;

        isRated = false;

        isBombFirst = false;
        isDontTouchFirst = false;
        isHealerFirst = false;
        isMoneyFirst = false;

        SaveData();
    }

    /// <summary>
    /// Neither list is null-checked before serializing, so Init or LoadData must have set both
    /// first.
    /// </summary>
    public void SaveData()
    {
        BinaryFormatter formatter = new BinaryFormatter();

        MemoryStream ms;

        ms = new MemoryStream();
        formatter.Serialize(ms, inventory);
        // GetBuffer returns the stream's whole internal array, including any unused capacity
        // beyond the written length, and that whole array is what gets Base64-encoded.
        ObscuredPrefs.SetString("Inventory", Convert.ToBase64String(ms.GetBuffer()));

        ms = new MemoryStream();
        formatter.Serialize(ms, handBlocks);
        ObscuredPrefs.SetString("HandBlocks", Convert.ToBase64String(ms.GetBuffer()));

        ObscuredPrefs.SetInt("Money", money);
        ObscuredPrefs.SetInt("CurStage", curStage);

        ObscuredPrefs.SetInt("FireLevel", fireLevel);
        ObscuredPrefs.SetInt("LightningLevel", lightningLevel);
        ObscuredPrefs.SetInt("IceLevel", iceLevel);
        ObscuredPrefs.SetInt("DarkLevel", darkLevel);


        ObscuredPrefs.SetBool("IsNoAds", isNoAds);
        ObscuredPrefs.SetBool("IsBGMOn", isBGMOn);
        ObscuredPrefs.SetBool("IsEffectOn", isEffectOn);
        // The key is IsPackageBuy, not named after the property; LoadData reads the same key.
        ObscuredPrefs.SetBool("IsPackageBuy", isPackage0Buy);

        ObscuredPrefs.SetBool("IsRated", isRated);

        ObscuredPrefs.SetBool("IsBombFirst", isBombFirst);
        ObscuredPrefs.SetBool("IsDontTouchFirst", isDontTouchFirst);
        ObscuredPrefs.SetBool("IsHealerFirst", isHealerFirst);
        ObscuredPrefs.SetBool("IsMoneyFirst", isMoneyFirst);
    }

    /// <summary>
    /// Reads every stored value back into the fields; chooseStage is not restored and keeps
    /// whatever value the field already holds.
    /// </summary>
    public void LoadData()
    {
        string inventory_str = ObscuredPrefs.GetString("Inventory");
        string hand_block_str = ObscuredPrefs.GetString("HandBlocks");

        // When a list key is missing or empty, the matching field is left unchanged, which on a
        // freshly constructed instance means it was never assigned.
        if (!string.IsNullOrEmpty(inventory_str))
        {
            BinaryFormatter bf = new BinaryFormatter();
            MemoryStream readMemoryStream = new MemoryStream(Convert.FromBase64String(inventory_str));
            // Serialize and Deserialize must agree on the CombineBlockInfo type; if the stored
            // data does not match, Deserialize throws and the exception leaves this method.
            this.inventory = (List<CombineBlockInfo>)bf.Deserialize(readMemoryStream);
        }

        if (!string.IsNullOrEmpty(hand_block_str))
        {
            BinaryFormatter bf = new BinaryFormatter();
            MemoryStream readMemoryStream = new MemoryStream(Convert.FromBase64String(hand_block_str));
            this.handBlocks = (List<CombineBlockInfo>)bf.Deserialize(readMemoryStream);
        }

        // Each fallback applies only when its key is absent, for example a stage of 1 and both
        // sound settings on.
        money = ObscuredPrefs.GetInt("Money", 0);
        curStage = ObscuredPrefs.GetInt("CurStage", 1);
        fireLevel = ObscuredPrefs.GetInt("FireLevel", 1);
        lightningLevel = ObscuredPrefs.GetInt("LightningLevel", 1);
        iceLevel = ObscuredPrefs.GetInt("IceLevel", 1);
        darkLevel = ObscuredPrefs.GetInt("DarkLevel", 1);
        isNoAds = ObscuredPrefs.GetBool("IsNoAds", false);
        isEffectOn = ObscuredPrefs.GetBool("IsEffectOn", true);
        isBGMOn = ObscuredPrefs.GetBool("IsBGMOn", true);
        isPackage0Buy = ObscuredPrefs.GetBool("IsPackageBuy", false);
        isRated = ObscuredPrefs.GetBool("IsRated", false);
        playCount = ObscuredPrefs.GetInt("PlayCount", 0);

        isBombFirst = ObscuredPrefs.GetBool("IsBombFirst", false);
        isDontTouchFirst = ObscuredPrefs.GetBool("IsDontTouchFirst", false);
        isHealerFirst = ObscuredPrefs.GetBool("IsHealerFirst", false);
        isMoneyFirst = ObscuredPrefs.GetBool("IsMoneyFirst", false);
    }
}
