/*
 * Declares localization helpers: parameter value lookup, asset loading from bundles, spreadsheet
 * update modes, translation and language flags, and plural categories. Flag values are powers of
 * two, usable as bit masks.
 */
using UnityEngine;

namespace I2.Loc
{
    public interface ILocalizationParamsManager
    {
        string GetParameterValue(string Param);
    }

    public interface IResourceManager_Bundles
    {
        Object LoadFromBundle(string path, System.Type assetType);
    }

    public enum eSpreadsheetUpdateMode
    {
        None,
        Replace,
        Merge,
        AddNewTerms
    }

    public enum TranslationFlag : byte
    {
        Normal = 1,
        AutoTranslated = 2
    }

    public enum eLanguageDataFlags
    {
        DISABLED = 1,
        KEEP_LOADED = 2,
        NOT_LOADED = 4
    }

    public enum ePluralType
    {
        Zero,
        One,
        Two,
        Few,
        Many,
        Plural
    }
}
