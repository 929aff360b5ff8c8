/*
 * Reads per-enemy stats for a chapter and difficulty. Every lookup builds the key
 * enemyID_C<chapter> and checks it against the Easy sheet only. Medium reads the Normal sheet and
 * any other difficulty reads the Hard sheet, both under the same key. Each getter builds a full
 * EnemyInfoData from the chosen row and returns one field, with HP, hit damage and crash damage
 * picked by index from their arrays. A missing key gives null, -1 or EnemyDie depending on the
 * getter.
 */
using UnityEngine;


public class EnemyInfoWrapper {
    public static EnemyInfoData GetEnemyInfo(string enemyID, int chapter, DifficultKind kind = DifficultKind.Easy) {
        EnemyInfoData res = null;
        // For enemyID X and chapter 2 the key is X_C2.
        string key = string.Format("{0}_C{1}", enemyID, chapter);
        // The Easy sheet alone decides whether the key exists; the Normal and Hard lookups below
        // use the key without their own check.
        if (!EnemysInfoEasySheet.GetDictionary().ContainsKey(key)) {
            
            // In this getter a missing key returns null with nothing logged.
            return null;
        }

        switch (kind) {
            case DifficultKind.Easy:
                // crashingType is stored as text in the sheet and parsed into CrashingType, so the
                // name must match an enum member exactly or Enum.Parse throws.
                res = new EnemyInfoData(EnemysInfoEasySheet.Get(key).name, EnemysInfoEasySheet.Get(key).HP, EnemysInfoEasySheet.Get(key).damageHits, EnemysInfoEasySheet.Get(key).damageCrash, (CrashingType)System.Enum.Parse(typeof(CrashingType), EnemysInfoEasySheet.Get(key).crashingType));
                break;
            case DifficultKind.Medium:
                res = new EnemyInfoData(EnemysInfoNormalSheet.Get(key).name, EnemysInfoNormalSheet.Get(key).HP, EnemysInfoNormalSheet.Get(key).damageHits, EnemysInfoNormalSheet.Get(key).damageCrash, (CrashingType)System.Enum.Parse(typeof(CrashingType), EnemysInfoNormalSheet.Get(key).crashingType));
                break;
            // default covers Hard and any other DifficultKind value.
            default:
                res = new EnemyInfoData(EnemysInfoHardSheet.Get(key).name, EnemysInfoHardSheet.Get(key).HP, EnemysInfoHardSheet.Get(key).damageHits, EnemysInfoHardSheet.Get(key).damageCrash, (CrashingType)System.Enum.Parse(typeof(CrashingType), EnemysInfoHardSheet.Get(key).crashingType));
                break;
        }
        return res;
    }

    public static long GetEnemyHP(string enemyID, int chapter, int index, DifficultKind kind = DifficultKind.Easy) {

        string key = string.Format("{0}_C{1}", enemyID, chapter);
        if (!EnemysInfoEasySheet.GetDictionary().ContainsKey(key)) {
            // Only the HP getter logs a missing key; the two damage getters return the same -1
            // silently.
            Debug.LogError("Not Contain key: " + key);
            return -1;
        }
        EnemyInfoData res;

        switch (kind) {
            case DifficultKind.Easy:
                res = new EnemyInfoData(EnemysInfoEasySheet.Get(key).name, EnemysInfoEasySheet.Get(key).HP, EnemysInfoEasySheet.Get(key).damageHits, EnemysInfoEasySheet.Get(key).damageCrash, (CrashingType)System.Enum.Parse(typeof(CrashingType), EnemysInfoEasySheet.Get(key).crashingType));
                break;
            case DifficultKind.Medium:
                res = new EnemyInfoData(EnemysInfoNormalSheet.Get(key).name, EnemysInfoNormalSheet.Get(key).HP, EnemysInfoNormalSheet.Get(key).damageHits, EnemysInfoNormalSheet.Get(key).damageCrash, (CrashingType)System.Enum.Parse(typeof(CrashingType), EnemysInfoNormalSheet.Get(key).crashingType));
                break;
            default:
                res = new EnemyInfoData(EnemysInfoHardSheet.Get(key).name, EnemysInfoHardSheet.Get(key).HP, EnemysInfoHardSheet.Get(key).damageHits, EnemysInfoHardSheet.Get(key).damageCrash, (CrashingType)System.Enum.Parse(typeof(CrashingType), EnemysInfoHardSheet.Get(key).crashingType));
                break;
        }
        // index chooses one entry of the row's HP array, so index 2 returns the third value; an
        // index past the end of the array throws.
        return res.HP[index];
    }

    public static int GetEnemyDamage(string enemyID, int chapter, int index, DifficultKind kind = DifficultKind.Easy) {
        string key = string.Format("{0}_C{1}", enemyID, chapter);
        if (!EnemysInfoEasySheet.GetDictionary().ContainsKey(key)) {
            return -1;
        }
        EnemyInfoData res;

        switch (kind) {
            case DifficultKind.Easy:
                res = new EnemyInfoData(EnemysInfoEasySheet.Get(key).name, EnemysInfoEasySheet.Get(key).HP, EnemysInfoEasySheet.Get(key).damageHits, EnemysInfoEasySheet.Get(key).damageCrash, (CrashingType)System.Enum.Parse(typeof(CrashingType), EnemysInfoEasySheet.Get(key).crashingType));
                break;
            case DifficultKind.Medium:
                res = new EnemyInfoData(EnemysInfoNormalSheet.Get(key).name, EnemysInfoNormalSheet.Get(key).HP, EnemysInfoNormalSheet.Get(key).damageHits, EnemysInfoNormalSheet.Get(key).damageCrash, (CrashingType)System.Enum.Parse(typeof(CrashingType), EnemysInfoNormalSheet.Get(key).crashingType));
                break;
            default:
                res = new EnemyInfoData(EnemysInfoHardSheet.Get(key).name, EnemysInfoHardSheet.Get(key).HP, EnemysInfoHardSheet.Get(key).damageHits, EnemysInfoHardSheet.Get(key).damageCrash, (CrashingType)System.Enum.Parse(typeof(CrashingType), EnemysInfoHardSheet.Get(key).crashingType));
                break;
        }
        // Same lookup as GetEnemyHP, returning one entry of the hit-damage array.
        return res.damageHit[index];
    }

    public static int GetEnemyDamageCrash(string enemyID, int chapter, int index, DifficultKind kind = DifficultKind.Easy) {
        string key = string.Format("{0}_C{1}", enemyID, chapter);
        if (!EnemysInfoEasySheet.GetDictionary().ContainsKey(key)) {
            return -1;
        }
        EnemyInfoData res;

        switch (kind) {
            case DifficultKind.Easy:
                res = new EnemyInfoData(EnemysInfoEasySheet.Get(key).name, EnemysInfoEasySheet.Get(key).HP, EnemysInfoEasySheet.Get(key).damageHits, EnemysInfoEasySheet.Get(key).damageCrash, (CrashingType)System.Enum.Parse(typeof(CrashingType), EnemysInfoEasySheet.Get(key).crashingType));
                break;
            case DifficultKind.Medium:
                res = new EnemyInfoData(EnemysInfoNormalSheet.Get(key).name, EnemysInfoNormalSheet.Get(key).HP, EnemysInfoNormalSheet.Get(key).damageHits, EnemysInfoNormalSheet.Get(key).damageCrash, (CrashingType)System.Enum.Parse(typeof(CrashingType), EnemysInfoNormalSheet.Get(key).crashingType));
                break;
            default:
                res = new EnemyInfoData(EnemysInfoHardSheet.Get(key).name, EnemysInfoHardSheet.Get(key).HP, EnemysInfoHardSheet.Get(key).damageHits, EnemysInfoHardSheet.Get(key).damageCrash, (CrashingType)System.Enum.Parse(typeof(CrashingType), EnemysInfoHardSheet.Get(key).crashingType));
                break;
        }
        // Same lookup again, returning one entry of the crash-damage array.
        return res.damageCrash[index];
    }

    public static CrashingType GetEnemyCrashType(string enemyID, int chapter, int index) {
        string key = string.Format("{0}_C{1}", enemyID, chapter);
        if (!EnemysInfoEasySheet.GetDictionary().ContainsKey(key)) {
            // A missing key falls back to EnemyDie instead of an error value.
            return CrashingType.EnemyDie;
        }
        // The crash type always comes from the Easy sheet, whatever the difficulty.
        EnemyInfoData res = new EnemyInfoData(EnemysInfoEasySheet.Get(key).name, EnemysInfoEasySheet.Get(key).HP, EnemysInfoEasySheet.Get(key).damageHits, EnemysInfoEasySheet.Get(key).damageCrash, (CrashingType)System.Enum.Parse(typeof(CrashingType), EnemysInfoEasySheet.Get(key).crashingType));
        return res.crashingType;
    }
}

/// <summary>
/// Holds one enemy row. The constructor copies each array into a new one of the same length, so
/// edits to this object leave the sheet's arrays unchanged.
/// </summary>
public class EnemyInfoData {
    public string name;
    public long[] HP;
    public int[] damageHit;
    public int[] damageCrash;
    public CrashingType crashingType;

    public EnemyInfoData() { }
    public EnemyInfoData(string name, long[] hp, int[] dmgHit, int[] dmgCrash, CrashingType crashtype) {
        this.name = name;
        damageHit = new int[dmgHit.Length];
        HP = new long[hp.Length];
        damageCrash = new int[dmgCrash.Length];
        crashingType = crashtype;

        System.Array.Copy(dmgHit, damageHit, dmgHit.Length);
        System.Array.Copy(hp, HP, hp.Length);
        System.Array.Copy(dmgCrash, damageCrash, dmgCrash.Length);
    }

}
