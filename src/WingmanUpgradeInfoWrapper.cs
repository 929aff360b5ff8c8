/*
 * Maps a wingman kind and upgrade level to per-hit damage, read either from the upgrade sheet as
 * one number or from the second sheet as an int array. It also says what upgrading to a level
 * costs. An out-of-range level or an unlisted kind logs an error through Debug.LogError and
 * returns a fallback value instead of throwing.
 */
using UnityEngine;

public class WingmanUpgradeInfoWrapper
{
	public static int GetDamagePerHitUpgradeInfo(WingmanKind kind, int level)
	{
		// This value is returned unchanged when the level is too big or the kind has no case,
		// after the error is logged.
		int damages = 20;
		// Rows are read by index, so the sheet must be keyed 0 to Count-1. Negative levels pass
		// this check and go straight to Get.
		if(level < WingmanUpgradeInfoSheet.GetDictionary().Count)
		{
			// Each case reads the column for its kind. A new WingmanKind member needs a case here
			// and in the second method, or it falls to default and gets the fallback.
			switch(kind)
			{
				case WingmanKind.P47Thunderbolt:
					damages = WingmanUpgradeInfoSheet.Get(level).P47Thunderbolt;
					break;
				case WingmanKind.F4UCorsair:
					damages = WingmanUpgradeInfoSheet.Get(level).F4UCorsair;
					break;
				case WingmanKind.FockeWulfFw190:
					damages = WingmanUpgradeInfoSheet.Get(level).FockeWulfFw190;
					break;
				case WingmanKind.AlbatrosDIII:
					damages = WingmanUpgradeInfoSheet.Get(level).AlbatrosDIII;
					break;
				case WingmanKind.XF5FSkyrocket:
					damages = WingmanUpgradeInfoSheet.Get(level).XF5FSkyrocket;
					break;
				case WingmanKind.XP56BlackBullet:
					damages = WingmanUpgradeInfoSheet.Get(level).XP56BlackBullet;
					break;
				case WingmanKind.XF5U1Pancake:
					damages = WingmanUpgradeInfoSheet.Get(level).XF5U1Pancake;
					break;
				case WingmanKind.YakovlevYak9:
					damages = WingmanUpgradeInfoSheet.Get(level).YakovlevYak9;
					break;
				case WingmanKind.XF85Goblin:
					damages = WingmanUpgradeInfoSheet.Get(level).XF85Goblin;
					break;
				case WingmanKind.SupermarineSpitfire:
					damages = WingmanUpgradeInfoSheet.Get(level).SupermarineSpitfire;
					break;
				case WingmanKind.LockheedXFVI:
					damages = WingmanUpgradeInfoSheet.Get(level).LockheedXFVI;
					break;
				case WingmanKind.McDonnellDouglasF4:
					damages = WingmanUpgradeInfoSheet.Get(level).McDonnellDouglasF4;
					break;
				case WingmanKind.XFY1Pogo:
					damages = WingmanUpgradeInfoSheet.Get(level).XFY1Pogo;
					break;
				case WingmanKind.MesserschmittMe262:
					damages = WingmanUpgradeInfoSheet.Get(level).MesserschmittBF109;
					break;
				case WingmanKind.VoughtF7UCutlass:
					damages = WingmanUpgradeInfoSheet.Get(level).VoughtF7UCutlass;
					break;
				case WingmanKind.McDonnellDouglasF15Eagle:
					damages = WingmanUpgradeInfoSheet.Get(level).McDonnellDouglasF15Eagle;
					break;
				case WingmanKind.RyanST:
					damages = WingmanUpgradeInfoSheet.Get(level).RyanST;
					break;
				case WingmanKind.A10Warthog:
					damages = WingmanUpgradeInfoSheet.Get(level).A10Warthog;
					break;
				case WingmanKind.BoeingSikorskyRAH66Comanche:
					damages = WingmanUpgradeInfoSheet.Get(level).BoeingSikorskyRAH66Comanche;
					break;
				case WingmanKind.GrummanF4F:
					damages = WingmanUpgradeInfoSheet.Get(level).GrummanF4F;
					break;
				default:
					Debug.LogError("There is no Wingman has that name: " + kind.ToString());
					break;
			}
		}
		else
		{
			// Only logs; the caller still receives the fallback damage.
			Debug.LogError("Level Wanna Get Is Too Big");
		}

		return damages;
	}


	// thêm 1 function dành riêng cho Fake list
	public static int[] GetDamagePerHitUpgradeInfoFake(WingmanKind kind, int level)
	{
		// The fallback is a new array of three zeros, returned when the level is too big or the
		// kind has no case.
		int[] damages = new int[3];
		if(level < WingmanUpgradeinfofakeSheet.GetDictionary().Count)
		{
			switch(kind)
			{
				case WingmanKind.P47Thunderbolt:
					damages = WingmanUpgradeinfofakeSheet.Get(level).P47Thunderbolt;
					break;
				case WingmanKind.F4UCorsair:
					damages = WingmanUpgradeinfofakeSheet.Get(level).F4UCorsair;
					break;
				case WingmanKind.FockeWulfFw190:
					damages = WingmanUpgradeinfofakeSheet.Get(level).FockeWulfFw190;
					break;
				case WingmanKind.AlbatrosDIII:
					damages = WingmanUpgradeinfofakeSheet.Get(level).AlbatrosDIII;
					break;
				case WingmanKind.XF5FSkyrocket:
					damages = WingmanUpgradeinfofakeSheet.Get(level).XF5FSkyrocket;
					break;
				case WingmanKind.XP56BlackBullet:
					damages = WingmanUpgradeinfofakeSheet.Get(level).XP56BlackBullet;
					break;
				case WingmanKind.XF5U1Pancake:
					damages = WingmanUpgradeinfofakeSheet.Get(level).XF5U1Pancake;
					break;
				case WingmanKind.YakovlevYak9:
					damages = WingmanUpgradeinfofakeSheet.Get(level).YakovlevYak9;
					break;
				case WingmanKind.XF85Goblin:
					damages = WingmanUpgradeinfofakeSheet.Get(level).XF85Goblin;
					break;
				case WingmanKind.SupermarineSpitfire:
					damages = WingmanUpgradeinfofakeSheet.Get(level).SupermarineSpitfire;
					break;
				case WingmanKind.LockheedXFVI:
					damages = WingmanUpgradeinfofakeSheet.Get(level).LockheedXFVI;
					break;
				case WingmanKind.McDonnellDouglasF4:
					damages = WingmanUpgradeinfofakeSheet.Get(level).McDonnellDouglasF4;
					break;
				case WingmanKind.XFY1Pogo:
					damages = WingmanUpgradeinfofakeSheet.Get(level).XFY1Pogo;
					break;
				case WingmanKind.MesserschmittMe262:
					damages = WingmanUpgradeinfofakeSheet.Get(level).MesserschmittBF109;
					break;
				case WingmanKind.VoughtF7UCutlass:
					damages = WingmanUpgradeinfofakeSheet.Get(level).VoughtF7UCutlass;
					break;
				case WingmanKind.McDonnellDouglasF15Eagle:
					damages = WingmanUpgradeinfofakeSheet.Get(level).McDonnellDouglasF15Eagle;
					break;
				case WingmanKind.RyanST:
					damages = WingmanUpgradeinfofakeSheet.Get(level).RyanST;
					break;
				case WingmanKind.A10Warthog:
					damages = WingmanUpgradeinfofakeSheet.Get(level).A10Warthog;
					break;
				case WingmanKind.BoeingSikorskyRAH66Comanche:
					damages = WingmanUpgradeinfofakeSheet.Get(level).BoeingSikorskyRAH66Comanche;
					break;
				case WingmanKind.GrummanF4F:
					damages = WingmanUpgradeinfofakeSheet.Get(level).GrummanF4F;
					break;
				default:
					Debug.LogError("There is no Wingman Fake has that name: " + kind.ToString());
					break;
			}
		}
		else
		{
			// Only logs; the caller receives the zero-filled array.
			Debug.LogError("Level Wanna Get Is Too Big");
		}

		return damages;
	}

	//=================================================================================================

    public static System.Tuple<GameUnit, int>  GetGameUnitToUpgrade(int level)
    {
        // Returns the unit and amount needed for the given level, or null past the last row.
        System.Tuple<GameUnit, int> obj = null;
        // Count-1 is the highest valid level. With 30 rows, levels 0 to 29 resolve and level 30
        // returns null.
        if (level > GameUnitToUpgradeWingmanSheet.GetDictionary().Count - 1)
        {
            return null;
        }

        // Levels 0, 6, 12 and so on cost wingman modules from moduleToPromote. Every other level
        // costs money from moneyToUpgrade; for example, level 7 gives Money with row 7's
        // moneyToUpgrade.
        int devide = (level % 6);

        if (devide == 0)
        {
            obj = System.Tuple.Create(GameUnit.ModuleWingman, GameUnitToUpgradeWingmanSheet.Get(level).moduleToPromote);
        }
        else
        {
            obj = System.Tuple.Create(GameUnit.Money, GameUnitToUpgradeWingmanSheet.Get(level).moneyToUpgrade);
        }

        return obj;
    }
}
