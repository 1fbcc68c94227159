/*
 * Serializable settings for one environment option: name, availability, selection state, textures,
 * text colour, a value and a type name.
 */
using UnityEngine;

[System.Serializable]
public class EnvironmentHandling
{
    public string EnvironmentName;
    public bool isAvailable;
    public bool isSelected;
    public Texture EnvironmentTexture1, EnvironmentTexture2, SelectedEnvironmentTexture;
    public Color textcolor;
    public int EnvironmentValue;
    public string EnvironmentTypeName;
}
