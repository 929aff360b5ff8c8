/*
 * Spawns one preview model as a child on Awake, chosen by static fields that must be set before
 * Awake runs. typePreview picks the array, and the kind's enum value is the array index. Device
 * previews spawn nothing.
 */
using UnityEngine;

public class PreivewSpreadAttack : MonoBehaviour
{
    public enum TypePreview
    {
        Aircraft,
        Wingman,
        Device,
    }

    public static AircraftKind aircraftKind;
    public static WingmanKind wingmanKind;
    public static DeviceKind deviceKind;
    public static TypePreview typePreview;
    
    public GameObject[] previewAircrafts;
    public GameObject[] previewWingmans;

    private void Awake()
    {
        switch (typePreview)
        {
            case TypePreview.Aircraft:
                Debug.Log("Index aircraft: " + (int)aircraftKind);
                // The enum's integer value indexes the array, so previewAircrafts must follow
                // AircraftKind's order.
                GameObject aircraft = Instantiate(previewAircrafts[(int) aircraftKind]);
                aircraft.transform.SetParent(transform);
                // Set after SetParent and in world space, so the model sits at the world origin
                // whatever the parent's position.
                aircraft.transform.position = Vector3.zero;
                break;
            
            case TypePreview.Wingman:
                Debug.Log("Index wingman: " + (int)wingmanKind);
                GameObject wingman = Instantiate(previewWingmans[(int) wingmanKind]);
                wingman.transform.SetParent(transform);
                wingman.transform.position = Vector3.zero;
                break;
            
            case TypePreview.Device:
                break;
        }
    }
}
