/*
 * Describes one unlock requirement: the kind of game value it reads, a configured value, and how
 * the two are compared. Choosing name in the Odin inspector runs OnConditionKindChanged, which
 * sets the value type, a default comparison and which value field is shown. At run time canUnlock
 * receives the game's value for that kind and dispatches on valueType to a comparison method.
 */
using System.Collections.Generic;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.Serialization;

[System.Serializable]
public class Condition
{
    public enum ValueType
    {
        INT,
        STRING,
        AIRCRAFT,
        WINGMAN,
        DEVICE
    }

    public enum CompareType
    {
        EQUALS,
        GREATERTHAN,
        LESSTHAN,
        CONTAINS
    }

    [Sirenix.OdinInspector.EnumToggleButtonsAttribute] public ValueType valueType = ValueType.STRING;

    [Sirenix.OdinInspector.OnValueChangedAttribute("OnConditionKindChanged")]
    public ConditionKind name;

    [Sirenix.OdinInspector.ShowIf("isConditionAircraftKind")]
    public List<AircraftKind> valueListAircraft;

    /// <summary>
    /// These flags drive Odin's ShowIf attributes. They are private and not marked for
    /// serialization, so only OnConditionKindChanged sets them.
    /// </summary>
    private bool isConditionAircraftKind;

    [Sirenix.OdinInspector.ShowIf("isConditionWingmanKind")]
    public List<WingmanKind> valueListWingman;

    private bool isConditionWingmanKind;

    [Sirenix.OdinInspector.ShowIf("isConditionDeviceKind")]
    public List<DeviceKind> valueListDevice;

    private bool isConditionDeviceKind;

    [Sirenix.OdinInspector.ShowIf("isStringKind")]
    public string valueString;

    private bool isStringKind;

    [Sirenix.OdinInspector.ShowIf("isIntKind")]
    public int valueInt;

    private bool isIntKind;

    [Sirenix.OdinInspector.EnumToggleButtonsAttribute] public CompareType compareType;

    /// <summary>
    /// Only STRING and INT are dispatched; any other valueType returns false.
    /// </summary>
    public bool canUnlock(object o)
    {
        switch (valueType)
        {
            case ValueType.STRING:
                return canUnlockString(o);
            case ValueType.INT:
                return canUnlockInt(o);
        }

        return false;
    }

    /// <summary>
    /// Clears every visibility flag first, so only the field for the new kind is shown. Count-like
    /// kinds fall through to the INT case, and any kind not listed becomes a STRING EQUALS
    /// condition.
    /// </summary>
    private void OnConditionKindChanged()
    {
        ResetAllBooleanField();
        switch (name)
        {
            case ConditionKind.UserRank:

            case ConditionKind.GameUnit_Money:
            case ConditionKind.GameUnit_Gem:
            case ConditionKind.GameUnit_Energy:

            case ConditionKind.AircraftNumberOwn:
            case ConditionKind.WingmanNumberOwn:
            case ConditionKind.DeviceNumberOwn:


            case ConditionKind.NumberLevelPass:
            case ConditionKind.NumberChapterPass:
                valueType = Condition.ValueType.INT;
                // Default compare for counts is GREATERTHAN, which passes when the game's value
                // exceeds the configured value.
                compareType = Condition.CompareType.GREATERTHAN;
                isIntKind = true;
                break;


            case ConditionKind.AircraftKindOwn:
                valueType = ValueType.AIRCRAFT;
                compareType = CompareType.CONTAINS;
                isConditionAircraftKind = true;
                break;
            case ConditionKind.WingmanKindOwn:
                valueType = ValueType.WINGMAN;
                compareType = CompareType.CONTAINS;
                isConditionWingmanKind = true;
                break;
            case ConditionKind.DeviceKindOwn:
                valueType = ValueType.DEVICE;
                compareType = CompareType.CONTAINS;
                isConditionDeviceKind = true;
                break;
            default:
                valueType = ValueType.STRING;
                compareType = CompareType.EQUALS;
                isStringKind = true;
                break;
        }
    }


    private void ResetAllBooleanField()
    {
        isConditionAircraftKind = false;
        isConditionWingmanKind = false;
        isConditionDeviceKind = false;
        isConditionDeviceKind = false;
        isIntKind = false;
        isStringKind = false;
    }

    /// <summary>
    /// o.ToString() fails on null. CONTAINS checks that the game value contains the configured
    /// text: a game value of "AC1;AC3" with valueString "AC3" passes. GREATERTHAN and LESSTHAN
    /// return false.
    /// </summary>
    public bool canUnlockString(object o)
    {
        var value = o.ToString();
        switch (compareType)
        {
            case CompareType.EQUALS:
                return valueString == value;

            case CompareType.CONTAINS:
                return value.Contains(valueString);
        }

        return false;
    }

    public bool canUnlockInt(object o)
    {
        // Parses the text form of o, so a boxed int or numeric string works and any other text
        // throws FormatException.
        var value = int.Parse(o.ToString());
        switch (compareType)
        {
            case CompareType.EQUALS:
                return valueInt == value;
            case CompareType.GREATERTHAN:
                // The game value is on the left, so GREATERTHAN with valueInt 5 passes only
                // for game values from 6.
                return value > valueInt;
            // LESSTHAN with valueInt 5 passes only for values up to 4; CONTAINS returns false.
            case CompareType.LESSTHAN:
                return value < valueInt;
        }

        return false;
    }

    /// <summary>
    /// The cast throws if o is not a List&lt;AircraftKind&gt;. CONTAINS passes only when every
    /// configured kind is in the game's list, so an empty configured list passes. Other comparisons
    /// return false.
    /// </summary>
    public bool canUnlockAircraft(object o)
    {
        var value = (List<AircraftKind>) o;

        switch (compareType)
        {
            case CompareType.GREATERTHAN:
                break;
            case CompareType.LESSTHAN:
                break;
            case CompareType.CONTAINS:
                foreach (var t in valueListAircraft)
                {
                    if (!value.Contains(t))
                    {
                        return false;
                    }
                }

                return true;
        }

        return false;
    }

    /// <summary>
    /// Follows the same rules as canUnlockAircraft, applied to WingmanKind lists.
    /// </summary>
    public bool canUnlockWingman(object o)
    {
        var value = (List<WingmanKind>) o;
        switch (compareType)
        {
            case CompareType.GREATERTHAN:
                break;
            case CompareType.LESSTHAN:
                break;
            case CompareType.CONTAINS:
                foreach (var t in valueListWingman)
                {
                    if (!value.Contains(t))
                    {
                        return false;
                    }
                }

                return true;
        }

        return false;
    }

    /// <summary>
    /// Follows the same rules as canUnlockAircraft, applied to DeviceKind lists.
    /// </summary>
    public bool canUnlockDevice(object o)
    {
        var value = (List<DeviceKind>) o;
        switch (compareType)
        {
            case CompareType.GREATERTHAN:
                break;
            case CompareType.LESSTHAN:
                break;
            case CompareType.CONTAINS:
                foreach (var t in valueListDevice)
                {
                    if (!value.Contains(t))
                    {
                        return false;
                    }
                }

                return true;
        }

        return false;
    }
}
