/*
 * Returns the energy cost of a level at a difficulty. Sheet rows are keyed one above the level, so
 * level 0 reads row 1, and a difficulty outside the three cases costs 0.
 */
using UnityEngine;

public class EnergyWrapper  {
    /// <summary>
    /// the number of energy to play with each level + difficult
    /// </summary>
    public static int GetEnergyToPlay(int level, DifficultKind kind) {
        int res = 0;

        switch (kind) {
            case DifficultKind.Easy:
                res = EnergyInfoSheet.Get(level + 1).numberUse_Easy;
                break;
            case DifficultKind.Medium:
                res = EnergyInfoSheet.Get(level + 1).numberUse_Medium;
                break;
            case DifficultKind.Hard:
                res = EnergyInfoSheet.Get(level + 1).numberUse_Hard;
                break;
        }
        return res;
    }
}
