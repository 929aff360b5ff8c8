/*
 * Turns one row of the level reward sheet into a LevelRewardInfo. GetCampainLevelReward fetches
 * the row and copies the four currency columns of the chosen difficulty. It then hands each ID
 * column and its number column to AddKinds, which parses the IDs into enum kinds and adds the
 * amounts into the matching dictionary of the new info. Kinds left out of the row stay absent, and
 * GetListReward later drops any entry whose amount is zero or less.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Builds campaign level rewards from LevelRewardSheet, using the columns of one difficulty.
/// </summary>
public class LevelRewardWrapper
{
    /// <summary>
    /// level is 1-based, as the sheet is keyed. Module and boost IDs name their kind; an empty ID
    /// is skipped and a kind listed twice is summed.
    /// </summary>
    public static LevelRewardInfo GetCampainLevelReward(int level, DifficultKind difficult)
    {
        LevelRewardSheet sheet = LevelRewardSheet.Get(level);
        LevelRewardInfo res = new LevelRewardInfo();

        // A difficulty outside these three cases matches no branch, so the result keeps every
        // amount at zero and every dictionary empty.
        switch (difficult)
        {
            case DifficultKind.Easy:
                res.money = sheet.gold_Easy;
                res.gem = sheet.gem_Easy;
                res.honorPoint = sheet.honor_Easy;
                res.energy = sheet.energy_Easy;
                AddKinds(res.moduleAircraft, sheet.moduleAircraft_ID_Easy, sheet.moduleAircraft_Number_Easy);
                AddKinds(res.moduleWingman, sheet.moduleWingman_ID_Easy, sheet.moduleWingman_Number_Easy);
                AddKinds(res.moduleDevice, sheet.moduleDevice_ID_Easy, sheet.moduleDevice_Number_Easy);
                AddKinds(res.boost, sheet.boost_ID_Easy, sheet.boost_Number_Easy);
                break;
            case DifficultKind.Medium:
                res.money = sheet.gold_Medium;
                res.gem = sheet.gem_Medium;
                res.honorPoint = sheet.honor_Medium;
                res.energy = sheet.energy_Medium;
                AddKinds(res.moduleAircraft, sheet.moduleAircraft_ID_Medium, sheet.moduleAircraft_Number_Medium);
                AddKinds(res.moduleWingman, sheet.moduleWingman_ID_Medium, sheet.moduleWingman_Number_Medium);
                AddKinds(res.moduleDevice, sheet.moduleDevice_ID_Medium, sheet.moduleDevice_Number_Medium);
                AddKinds(res.boost, sheet.boost_ID_Medium, sheet.boost_Number_Medium);
                break;
            case DifficultKind.Hard:
                res.money = sheet.gold_Hard;
                res.gem = sheet.gem_Hard;
                res.honorPoint = sheet.honor_Hard;
                res.energy = sheet.energy_Hard;
                AddKinds(res.moduleAircraft, sheet.moduleAircraft_ID_Hard, sheet.moduleAircraft_Number_Hard);
                AddKinds(res.moduleWingman, sheet.moduleWingman_ID_Hard, sheet.moduleWingman_Number_Hard);
                AddKinds(res.moduleDevice, sheet.moduleDevice_ID_Hard, sheet.moduleDevice_Number_Hard);
                AddKinds(res.boost, sheet.boost_ID_Hard, sheet.boost_Number_Hard);
                break;
        }
        return res;
    }

    private static void AddKinds<TKind>(Dictionary<TKind, int> target, string[] ids, int[] numbers) where TKind : struct
    {
        // If either column is missing, nothing is added and the dictionary stays as it was.
        if (ids == null || numbers == null)
        {
            return;
        }
        // IDs and numbers are paired by index, and the extra tail of the longer array is ignored.
        // For example, IDs {A, B, C} with numbers {2, 5} add A:2 and B:5 and drop C.
        int count = Math.Min(ids.Length, numbers.Length);
        for (int i = 0; i < count; i++)
        {
            if (string.IsNullOrEmpty(ids[i]))
            {
                continue;
            }
            // Trim lets padded cells parse. Enum.Parse matches names case-sensitively here and
            // throws ArgumentException for a name that is not in TKind, which stops the whole
            // reward build.
            TKind kind = (TKind)Enum.Parse(typeof(TKind), ids[i].Trim());
            int amount;
            // TryGetValue leaves amount at 0 for a kind not yet present. IDs {X, X} with numbers
            // {1, 3} therefore store 1 and then 4.
            target.TryGetValue(kind, out amount);
            target[kind] = amount + numbers[i];
        }
    }
}
