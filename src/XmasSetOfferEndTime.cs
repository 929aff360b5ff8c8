/*
 * Shows this object with a countdown to the current event offer's end when one exists, and hides
 * it otherwise.
 */
using UnityEngine;
using MoreMountains.Tools;

public class XmasSetOfferEndTime : MonoBehaviour {
    [SerializeField] ClockCountDownToTargetDay countDown;

    void Start() {
        XmasEventManager.XmasOffer offer = XmasEventManager.Instance.GetOffer();
        if (offer == null) {
            gameObject.SetActive(false);
        }
        else {
            gameObject.SetActive(true);
            countDown.SetTargetDate(offer.endDate);
        }
    }
}
