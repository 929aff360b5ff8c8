using System;

/// <summary>
/// The five-star pack of the day, saved as "FiveStarOffer". currentDate is the day it was picked,
/// so ShopHandler picks a new one on a later day.
/// </summary>
public class EquipmentOfferImpl
{
    public DateTime currentDate;
    public bool isBought;
    public OfferKind kind;

    /// <summary>
    /// offerId is the sheet id, which names an OfferKind (FiveStarOffer_1..4).
    /// </summary>
    public EquipmentOfferImpl(string offerId)
    {
        this.currentDate = DateTime1945.Now.Date;
        this.kind = (OfferKind)Enum.Parse(typeof(OfferKind), offerId);
        this.isBought = false;
    }
}
