/*
 * Relays clicks: pressing this object's Button invokes the onClick of btnCloneOnClick, so every
 * listener registered there runs too.
 */
using UnityEngine;
using UnityEngine.UI;

public class CloneOnclickButton : MonoBehaviour
{
    public Button btnCloneOnClick;
    Button btnMine;
    void Start()
    {
        btnMine = GetComponent<Button>();

        btnMine.onClick.AddListener(() =>
        {
            btnCloneOnClick.onClick.Invoke();
        });
    }
}
