using System;
using MoreMountains.Tools;

/// <summary>
/// Reads the five-star packs from ShopEquipmentOfferInitInfoSheet. Rows are read by index
/// 0..Count-1, like the other shop sheets.
/// </summary>
public class EquipmentOfferMechanim
{
    public static int GetNumberOfOfferFiveStar()
    {
        return ShopEquipmentOfferInitInfoSheet.GetDictionary().Count;
    }

    public static AircraftKind GetAircraftKind(int index)
    {
        return (AircraftKind)Enum.Parse(typeof(AircraftKind), ShopEquipmentOfferInitInfoSheet.Get(index).aircraftKind);
    }

    public static WingmanKind GetListWingmanKind(int index)
    {
        return (WingmanKind)Enum.Parse(typeof(WingmanKind), ShopEquipmentOfferInitInfoSheet.Get(index).wingmanKind);
    }

    public static DeviceKind GetListDeviceKind(int index)
    {
        return (DeviceKind)Enum.Parse(typeof(DeviceKind), ShopEquipmentOfferInitInfoSheet.Get(index).deviceKind);
    }

    public static string GetOfferID(int index)
    {
        return ShopEquipmentOfferInitInfoSheet.Get(index).id;
    }

    public static string GetPriceOriginal(OfferKind kind)
    {
        return Singleton<IAPController>.Instance.GetLocalizePrice(GetOffer(kind).packageOriginalID);
    }

    public static string GetPriceSale(OfferKind kind)
    {
        return Singleton<IAPController>.Instance.GetLocalizePrice(GetOffer(kind).packageSaleID);
    }

    /// <summary>
    /// The row whose id names the kind; throws when the sheet has none.
    /// </summary>
    private static ShopEquipmentOfferInitInfoSheet GetOffer(OfferKind kind)
    {
        foreach (var item in ShopEquipmentOfferInitInfoSheet.GetDictionary())
        {
            if (item.Value.id == kind.ToString())
            {
                return item.Value;
            }
        }

        throw new ArgumentException("No five-star offer " + kind);
    }
}
