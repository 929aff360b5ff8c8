/*
 * Shows a countdown to the premium subscription's end date, or hides its own GameObject when no
 * unexpired subscription is saved. The check runs once, in Start.
 */
using UnityEngine;
using TMPro;

public class SubscriptionCountDown : MonoBehaviour
{
    [SerializeField]
    private ClockCountDownToTargetDay countDown;

    private void Start()
    {
        if (SubscriptionOfferWrapper.IsInSubscription("PremiumStatusSubscription"))
        {
            this.gameObject.SetActive(true);
            // IsInSubscription returning true implies the save exists, so the offer loaded here is
            // not null.
            this.countDown.SetTargetDate(SubscriptionOfferWrapper.GetSubscriptionOfferInfo("PremiumStatusSubscription").endDate);
        }
        else
        {
            this.gameObject.SetActive(false);
        }
    }
}
