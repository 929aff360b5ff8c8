/*
 * Stretches a RectTransform over the device's safe area by turning Screen.safeArea's pixel
 * rectangle into normalized anchors. It checks in Awake and again every LateUpdate, and reapplies
 * only when the safe area has changed.
 */
using UnityEngine;

[ExecuteInEditMode]
public class SafeAreaPanel : MonoBehaviour
{
    public RectTransform panel;
    private Rect lastSafeArea = new Rect(0, 0, 0, 0);
    
    void Awake() {
        SetupSafeArea();
    }

    void SetupSafeArea() {
        if (panel == null) return;
        
        Rect safeArea = Screen.safeArea;

        if (safeArea != lastSafeArea) {
            ApplySafeArea(safeArea);
        }
    }

    void ApplySafeArea (Rect area) {
        panel.anchoredPosition = Vector2.zero;
        panel.sizeDelta = Vector2.zero;

        Vector2 anchorMin = area.position;
        Vector2 anchorMax = area.position + area.size;

        // Example: a safe area at (0,100) of size 1080x2200 on a 1080x2400 screen gives anchors
        // (0,0.042) to (1,0.958).
        anchorMin.x /= Screen.width;
        anchorMin.y /= Screen.height;
        anchorMax.x /= Screen.width;
        anchorMax.y /= Screen.height;

        panel.anchorMin = anchorMin;
        panel.anchorMax = anchorMax;

        lastSafeArea = area;
    }

    void LateUpdate() {
        SetupSafeArea();
    }
}
