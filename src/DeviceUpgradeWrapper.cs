/*
 * Looks up device stats and upgrade costs by level. Stat rows are keyed by the device kind's enum
 * name, and each stat is an array indexed by level; an out-of-range level logs an error and yields
 * null. The fake variant reads the same shape from a separate sheet for power, damage, shield,
 * duration and dps figures. GetGameUnitToUpgrade picks the currency and amount for the next
 * upgrade.
 */
using UnityEngine;

public class DeviceUpgradeInfoWrapper  {
    public static DeviceUpgradeInfo GetUpgradeInfo(DeviceKind kind, int level) {
        DeviceUpgradeInfo upgradeInfo = null;
        string id = kind.ToString();

        // The bound is checked against the damage array only, so every other array in the row must
        // be at least as long.
        if (level < DeviceUpgradeInfoSheet.Get(id).damage.Length) {
            upgradeInfo = new DeviceUpgradeInfo(DeviceUpgradeInfoSheet.Get(id).damage[level], 
                DeviceUpgradeInfoSheet.Get(id).health[level],
                DeviceUpgradeInfoSheet.Get(id).duration[level],
                DeviceUpgradeInfoSheet.Get(id).coolDown[level],
                DeviceUpgradeInfoSheet.Get(id).ratioByTime[level]);
        } else {
            Debug.LogError("Level Device Is Too Big");
        }
        return upgradeInfo;
    }

    public static DeviceUpgradeInfoFake GetUpgradeInfoFake(DeviceKind kind, int level) {
        DeviceUpgradeInfoFake upgradeInfo = null;
        string id = kind.ToString();

        if (level < DeviceUpgradeFakeinfoSheet.Get(id).damage.Length) {
            // The sheet's shield value is stored in the health field.
            upgradeInfo = new DeviceUpgradeInfoFake(DeviceUpgradeFakeinfoSheet.Get(id).power[level],
                DeviceUpgradeFakeinfoSheet.Get(id).damage[level],
                DeviceUpgradeFakeinfoSheet.Get(id).shield[level],
                DeviceUpgradeFakeinfoSheet.Get(id).duration[level], 
                DeviceUpgradeFakeinfoSheet.Get(id).dps[level]);
        } else {
            Debug.LogError("Level Device Is Too Big");
        }
        return upgradeInfo;
    }

    public static GameUnitAndValue GetGameUnitToUpgrade(int level) {
        GameUnitAndValue data = new GameUnitAndValue();

        // A level past the last sheet entry returns null, meaning no further upgrade exists.
        if(level > GameUnitToUpgradeDeviceSheet.GetDictionary().Count - 1) {
            return null;
        }
        // Every fourth level costs modules and the rest cost money. Level 8 gives 8 % 4 = 0 and
        // uses moduleToPromote, while level 9 gives 1 and uses moneyToUpgrade. Level 0 also counts
        // as a module step.
        int check = level % 4;

        if (check == 0 ) {
            data.kind = GameUnit.ModuleDevice;
            data.value = GameUnitToUpgradeDeviceSheet.Get(level).moduleToPromote;
        } else {
            data.kind = GameUnit.Money;
            data.value = GameUnitToUpgradeDeviceSheet.Get(level).moneyToUpgrade;
        }


        return data;
    }


}

public class DeviceUpgradeInfo {
    public int damage;
    public int health;
    public float duration;
    public float coolDown;
    public float ratioByTime;

    public DeviceUpgradeInfo(int dmg, int hp, float duration, float cooldown, float ratioByTime) {
        damage = dmg;
        health = hp;
        this.duration = duration;
        coolDown = cooldown;
        this.ratioByTime = ratioByTime;


    }
}

public class DeviceUpgradeInfoFake {
    public int power;
    public int damage;
    public int health;
    public float duration;
    public float dps;

    public DeviceUpgradeInfoFake(int power, int dmg, int hp, float duration, float dps) {
        this.power = power;
        this.damage = dmg;
        this.health = hp;
        this.duration = duration;
        this.dps = dps;
    }
}
