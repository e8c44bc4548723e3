using UnityEngine;
 
// we are re-using this script for Texture Atlas sprite sheet animation...
public class AnimatedTexture : MonoBehaviour {
 
	[SerializeField] int initFrameX = 0;
	[SerializeField] int initFrameY = 0;
	[SerializeField] Renderer _myRenderer;
	[SerializeField] bool isUsingRandomFrame = false;

	// following variables track current UV tiling index
	float index_X;
	float index_Y;
	
	// uv atlas sizes for tiling
	Vector2 atlasSize;
	
	[SerializeField] int _uvTieX = 1;
	[SerializeField] int _uvTieY = 1;
	
	[SerializeField] int _fps = 10;
	int lastIndex = -1;
 	
	void Start()
	{  
		// Each cell's UV size: 4x2 cells give 0.25 by 0.5.
		atlasSize = new Vector2(1.0f/_uvTieX, 1.0f/_uvTieY);
		
		if(_myRenderer == null)
		{
			enabled = false;			
			Debug.LogError("Un-assigned Rendered Reference. Please assign the renderer");
			return;
		}

		// Start cells are clamped into the grid.
		index_X = Mathf.Clamp(initFrameX,0,_uvTieX-1);
		index_Y = Mathf.Clamp(initFrameY,0,_uvTieY-1);

		_myRenderer.material.SetTextureScale ("_MainTex", atlasSize);
	}
 
	// Update is called once per frame
	void Update()
	{
		// Calculate index
		int index = (int)(Time.timeSinceLevelLoad * _fps) % (_uvTieX * _uvTieY);
		// Repeat when exhausting all cells (Optional)
		if(index != lastIndex)
		{						
			// The offset uses the index from before this step, so the sprite shown lags the
			// advance by one cell; V counts down from the top, row 0 starting one cell height below it.
			Vector2 pos = new Vector2(index_X*atlasSize.x, 1-atlasSize.y*(index_Y+1));
			
			if (isUsingRandomFrame)
			{
				// Inclusive range, so any cell in the grid can be picked.
				index_X = NGUITools.RandomRange(0, _uvTieX-1);
				index_Y = NGUITools.RandomRange(0, _uvTieY-1);
			}
			else
			{
				index_X++;
				// Float division equals 1 exactly when the column index reaches the column count,
				// wrapping to the next row.
				if ((index_X/_uvTieX) == 1)
				{
					index_Y++;
					index_X = 0;
		
					if((index_Y/_uvTieY) == 1)
					{
						index_Y = 0;
					}
				}
			}
			_myRenderer.material.SetTextureOffset ("_MainTex", pos);		
			lastIndex = index;
		}		
	}
}
