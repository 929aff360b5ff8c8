/*
 * Shows the offer countdown only when GetOffer returns an offer, hiding this object otherwise, and
 * aims the countdown at GetEndOfOffer.
 */
using MoreMountains.Tools;
using UnityEngine;

public class CombatEventOfferEndDate : MonoBehaviour
{
    [SerializeField] private ClockCountDownToTargetDay countDown;

    void Start()
    {
        CombatEventManager.CombatEventOffer offer = Singleton<CombatEventManager>.Instance.GetOffer();
        if (offer == null)
        {
            gameObject.SetActive(false);
        }
        else
        {
            gameObject.SetActive(true);

            countDown.SetTargetDate(Singleton<CombatEventManager>.Instance.GetEndOfOffer());
        }
    }
}
