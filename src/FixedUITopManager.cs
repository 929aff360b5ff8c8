/*
 * Keeps the top bar's energy, gold and gem texts in step with GameUnitWrapper. It listens to
 * GameUnitWrapper's static change events and fills in the current values once in Start. When the
 * premium subscription is active, the energy icon switches to a gold sprite and the energy text
 * reads Unlimited instead of a count. The subscription check runs on every enable and on the
 * shop's purchase event, until it first finds the subscription active.
 */
using MoreMountains.Tools;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class FixedUITopManager : MonoBehaviour
{
    public TextMeshProUGUI txtEnergy;
    public TextMeshProUGUI txtGold;
    public TextMeshProUGUI txtGem;
    
    private Image iconDogTag;

    private const string NAME_GROUP_ENERGY = "groupEnergys";
    private const string NAME_GROUP_ICON = "icon";
    /// <summary>
    /// Once set to true, this is never cleared in this class, so the Unlimited display stays for
    /// the object's lifetime.
    /// </summary>
    private bool isActiveSupcription;
    private const string strFullEnergy = "Unlimited";
    private void Start()
    {
        GameUnitWrapper.OnEnergyChanged += OnEnergyChanged;
        GameUnitWrapper.OnMoneyChanged += OnMoneyChanged;
        GameUnitWrapper.OnGemChanged += OnGemChanged;
        Singleton<ShopHandler>.Instance.OnBuyPremiumSubscription += OnBuyPremiumSubription;
        
        // The handlers are called once with the current values so the texts are filled before any
        // change event fires.
        OnEnergyChanged(Singleton<GameUnitWrapper>.Instance.Energy);
        OnMoneyChanged(Singleton<GameUnitWrapper>.Instance.Money);
        OnGemChanged(Singleton<GameUnitWrapper>.Instance.Gem);
    }

    private void OnEnable()
    {
        // OnEnable runs before Start, so the subscription check happens on the first enable and
        // again each time the bar is re-enabled.
        OnBuyPremiumSubription();
    }

    private void OnBuyPremiumSubription()
    {
        if (!isActiveSupcription)
        {
            if (iconDogTag == null)
            {
                // The icon is found by the child path groupEnergys then icon and cached, so the
                // prefab must keep those child names.
                iconDogTag = transform.FindInChildren(NAME_GROUP_ENERGY).FindInChildren(NAME_GROUP_ICON).GetComponent<Image>();
            }
            
            if(SubscriptionOfferWrapper.IsInSubscription("PremiumStatusSubscription"))
            {
                isActiveSupcription = true;
                iconDogTag.sprite = PersistentHumbleSingleton<ResourceChapter>.Instance.sprIconEnergyGold;
                iconDogTag.SetNativeSize();
                
                // The energy text is redrawn so it changes from a count to Unlimited right away.
                OnEnergyChanged(Singleton<GameUnitWrapper>.Instance.Energy);
            }
        }
    }

    private void OnDestroy()
    {
        GameUnitWrapper.OnEnergyChanged -= OnEnergyChanged;
        GameUnitWrapper.OnMoneyChanged -= OnMoneyChanged;
        GameUnitWrapper.OnGemChanged -= OnGemChanged;
        Singleton<ShopHandler>.Instance.OnBuyPremiumSubscription -= OnBuyPremiumSubription;
    }

    private void OnGemChanged(int obj)
    {
        txtGem.SetText("{0}", obj);
    }

    private void OnMoneyChanged(int obj)
    {
        txtGold.SetText("{0}", obj);
    }

    private void OnEnergyChanged(int obj)
    {
        if (isActiveSupcription)
        {
            txtEnergy.SetText(strFullEnergy);
        }
        else
        {
            // The cap of 100 is fixed in this format. For example, 45 energy shows as 45/100.
            txtEnergy.SetText("{0}/{1}", obj, 100);    
        }
    }
}
