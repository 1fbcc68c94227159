/*
 * Serializable settings for one selectable ball: name, availability, selection state, textures,
 * glow colour, friction and bounce values, a value and a page number.
 */
using UnityEngine;

[System.Serializable]
public class BallHandling
{
    public string BallName;
    public bool isAvailable;
    public bool isSelected;
    public Texture BallTexture,SelectedBallTexture;
    public Color GlowColor;
    public float balldynamicfriction;
    public float ballstaticfriction;
    public float ballbouncines;
    public int BallValue;
    public string BallTypeName;
    public Texture BallDetailTexture;
    public int PageNo;
}
