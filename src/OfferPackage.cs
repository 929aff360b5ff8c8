/*
 * Keeps one offer's kind, name and purchase state, saved through SaveLoadHandler under the kind's
 * enum name. Prices come from the offer sheet row with that same name and are localized by
 * IAPController.
 */
using System;

public class OfferPackage
{
    public OfferKind id;
    public string name;
    public OfferPackageState state;

    public OfferPackage()
    {
    }

    public OfferPackage(string id)
    {
        // Enum.Parse throws if the string names no OfferKind. A package built this way starts
        // unlocked and is saved at once.
        this.id = (OfferKind) Enum.Parse(typeof(OfferKind), id);
        state = OfferPackageState.Unlock;
        Save();
    }

    public string GetPrice()
    {
        // A product ID of "not" marks a row with no product, so null is returned instead of a
        // price.
        if (ShopOfferInitInfoSheet.Get(id.ToString()).productID.Equals("not"))
        {
            return null;
        }

        return IAPController.Instance.GetLocalizePrice(ShopOfferInitInfoSheet.Get(id.ToString()).productID);
    }

    public string GetSalePrice()
    {
        if (ShopOfferInitInfoSheet.Get(id.ToString()).productIDSale.Equals("not"))
        {
            return null;
        }

        return IAPController.Instance.GetLocalizePrice(ShopOfferInitInfoSheet.Get(id.ToString()).productIDSale);
    }

    /// <summary>
    /// Only changes memory; Save must be called to persist the new state.
    /// </summary>
    public void SetState(OfferPackageState s)
    {
        state = s;
    }

    public void Buy()
    {
        state = OfferPackageState.Bought;
        Save();
    }

    public void Save()
    {
        SaveLoadHandler.Save(id.ToString(), this);
    }
}
