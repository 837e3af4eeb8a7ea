/*
 * Serializable style whose Apply sets the color of the button's Image; a button without an Image
 * is left unchanged.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class DynamicButtonStyleSave
{
    public Color buttonColor = Color.white;

    public void Apply(Button button)
    {
        var image = button.GetComponent<Image>();
        if (image) image.color = buttonColor;
    }
}
