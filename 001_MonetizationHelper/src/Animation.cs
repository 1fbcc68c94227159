/*
 * Animates a sprite sheet by shifting the main texture offset to a frame chosen from elapsed time,
 * wrapping over the tile grid.
 */
using UnityEngine;

public class Animation : MonoBehaviour
{
    public float uvAnimationTileX;
    public float uvAnimationTileY;
    public float framesPerSecond;
    public int mainIndex;

    void Start()
    {
   
	}
   
	// Update is called once per frame
	void Update () 
    {
        int index = (int)(Time.time * framesPerSecond);
        index = (int)(index % (uvAnimationTileX * uvAnimationTileY));
        mainIndex = index;
  
        Vector2 size = new Vector2(1.0f / uvAnimationTileX, 1.0f / uvAnimationTileY);       
        float uIndex = index % uvAnimationTileX;
        float vIndex = (int)(index / uvAnimationTileX);        
        // Rows start at the top: a 4x2 grid at index 5 gives u 1, v 1, and offset (0.25, 0).
        Vector2 offset = new Vector2(uIndex * size.x, 1.0f - size.y - vIndex * size.y);
  
        GetComponent<Renderer>().material.SetTextureOffset("_MainTex", offset);	
	}
}
