/*
 * Each frame, tints a separate graphic with the button's normal or disabled color so it mirrors
 * whether the button is interactable.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonAssociatedGraphic : MonoBehaviour {

    [SerializeField]
    private Graphic graphic;

    [SerializeField]
    private Button button;

    public void Update() {

        graphic.color = button.interactable ? button.colors.normalColor : button.colors.disabledColor;

    }

    public void Reset() {

        // Reset runs when the component is added or reset in the editor, and pre-fills graphic
        // from the same object.
        graphic = GetComponent<Graphic>();

    }

}
