/*
 * Sets rectTarget's width to a TextMeshPro label's preferred width plus an offset. It runs on
 * demand or, with isWatchSizeDynamic, in each LateUpdate where that width changed.
 */
using TMPro;
using UnityEngine;
using Sirenix.OdinInspector;

public class ResizeRectWithTextMesh : MonoBehaviour
{
    public bool isWatchSizeDynamic;
    public Vector2 offset;
    public RectTransform rectTarget;
    public TextMeshProUGUI textMeshPro;
    /// <summary>
    /// -1 never equals a real preferred width, so the first watched LateUpdate always resizes.
    /// </summary>
    float tempPreferWidth = -1;
    void LateUpdate()
    {
        if (isWatchSizeDynamic && tempPreferWidth != textMeshPro.preferredWidth)
        {
            tempPreferWidth = textMeshPro.preferredWidth;
            SetAutoSize();
        }
    }

    [Button]
    public void SetAutoSize()
    {
        float widthText = GetWidth(textMeshPro);
        Vector2 vc2 = new Vector2(widthText, rectTarget.sizeDelta.y);

        // Empty text gives width 0 and skips the offset, so the rect collapses to zero width;
        // width 120 with offset (20, 0) gives 140.
        if (widthText != 0)
        {
            vc2 += offset;
        }

        rectTarget.sizeDelta = vc2;
    }

    public float GetWidth(TextMeshProUGUI mesh)
    {
        return mesh.preferredWidth;
    }
}
