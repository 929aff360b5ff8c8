/// <summary>
/// Each name is also the save key of its SubscriptionOffer.
/// </summary>
public enum SubscriptionKind
{
    PremiumStatusSubscription
}
