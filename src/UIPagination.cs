/*
 * Shows one dot per item of the referenced SnapPanel and lights the dot for its current offset.
 * Start reads the offset and subscribes Change to the panel's responders, and every change reruns
 * Set, which resizes the dot list through NumberOfItems and then names and centres each dot.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIPagination : MonoBehaviour
{
	private int NumberOfItems
	{
		get { return numberOfItems; }
		set
		{
			// Grows by instantiating the named Resources prefab under this object, and shrinks by
			// destroying dots from the end.
			if (value != numberOfItems)
			{
				while (dots.Count < value)
				{
					GameObject obj = (GameObject) Instantiate(Resources.Load(dotPrefabName));
					dots.Add(obj.GetComponent<UISprite>());
					obj.transform.parent = gameObject.transform;	
				}
				
				while (dots.Count > value)
				{
					UISprite sprite = dots[dots.Count - 1];
					dots.RemoveAt(dots.Count - 1);
					Destroy(sprite.gameObject);
				}
			}
			
			numberOfItems = value;
		}
	}
	
	private int numberOfItems;
	[SerializeField] private SnapPanel reference;
		
	[SerializeField] private float dotSpacing = 20;
	[SerializeField] private string offSprite = "Dark";
	[SerializeField] private string onSprite = "Bright";
	[SerializeField] private string dotPrefabName = "Pagination Dot";
	
	private List<UISprite> dots = new List<UISprite>();
	private int selected;
		
	private void Start()
	{
		selected = reference.Offset;
		reference.responders += Change;
		Set();
	}
	
	private void OnDestroy()
	{
		reference.responders -= Change;
	}
	
	private void Change(int offset) 
	{
		selected = offset;
		Set();
	}
	
	private void Set()
	{
		NumberOfItems = reference.NumberOfItems;
				
		for (int i = 0; i < NumberOfItems; i++)
		{
			UISprite sprite = dots[i];
			GameObject dot = sprite.gameObject;				
			string spriteName = offSprite;
			// The offset is compared to i + 1, so offset 1 lights the first dot and offset 0
			// lights none.
			if (i == selected - 1)
				spriteName = onSprite;
			
			sprite.spriteName = spriteName;
			sprite.MakePixelPerfect();
			
			// Centres the row on zero: three dots at spacing 20 land at -20, 0 and 20.
			Vector3 position = new Vector3( ((float)i * dotSpacing) - ((float)(NumberOfItems - 1) * dotSpacing)/2.0f, -0.5F, 0);
			dot.transform.localPosition = position;
		}
	}	
}
