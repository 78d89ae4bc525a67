/*
 * Sets the graphic to a random hue at full saturation and full brightness.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIRandomColorSetter : MonoBehaviour
{
    [SerializeField]
    private Graphic graphic;

    public void Set()
    {
        graphic.color = Color.HSVToRGB(Random.value, 1, 1);
    }
}
