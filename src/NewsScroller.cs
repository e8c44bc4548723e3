/*
 * Runs an endless news ticker of labels that are reused from a pool. Begin starts the chain only
 * once. Each label starts at rightBound and slides left by its own width; LabelIn then starts the
 * next label and sends this one past leftBound, and LabelOut returns it to the pool. Each text is
 * either a filler line or a headline template filled with a displayed venue's name, and
 * fillerPercent sets the split between them.
 */
using UnityEngine;
using System.Collections;

public class NewsScroller : MonoBehaviour {
	[SerializeField] GameObject	newsLabelPrefab;
	ArrayList	labelPool = new ArrayList();
	ArrayList	activeLabels = new ArrayList();
	ArrayList	venues;
	bool		running = false;
	[SerializeField] float		leftBound = -400f;
	[SerializeField] float		rightBound = 400f;
	[SerializeField] float		yPosition = -7.5f;
	[SerializeField] float		zPosition = -1f;
	[SerializeField] float		fontSize = 43f;
	[SerializeField] float		animationSpeed = 100f;
	
	[SerializeField] string[]	fillerNewsList;
	[SerializeField] string[]	headlineTemplates;
	[SerializeField] int		fillerPercent = 50; //1-100
	
	void StartNext()
	{
		GameObject	label = GetLabelFromPool();
		UILabel		uilabel = label.GetComponent<UILabel>();
		// Labels are scaled by fontSize, so relativeSize.x times fontSize is their width in local
		// units. A relative width of 10 at size 43 targets 430 units left of rightBound.
		float		targetPosition = rightBound - uilabel.relativeSize.x * fontSize;
		
		MoveTo(label, targetPosition);
	}
	
	void MoveTo(GameObject go, float xPos, string callback = "LabelIn")
	{
		Vector3	targetPosition = go.transform.localPosition;
		float	distance;
		
		targetPosition.x = xPos;
		distance = Mathf.Abs (targetPosition.x - go.transform.localPosition.x);
		// Duration is distance divided by animationSpeed, which keeps the speed constant: 430
		// units at 100 take 4.3 seconds.
		float	animTime = distance /animationSpeed;

		TweenPosition	tween = TweenPosition.Begin (go, animTime, targetPosition);
		
		// When the tween finishes it calls the named method on this object, LabelIn by default.
		tween.eventReceiver		= gameObject;
		tween.callWhenFinished	= callback;
	}
	
	//Called by the map marker manager
	public void VenuesChanged(ArrayList ven)
	{
		venues = ven;
	}

	public void Begin()
	{
		if (!running)
		{
			running = true;
			StartNext();
		}
	}
	
	//Callback functions
	
	void LabelIn (UITweener tweener)
	{
		// The next label starts as soon as this one is fully in, so labels follow each other
		// without gaps.
		StartNext ();
		
		GameObject	go = tweener.gameObject;
		UILabel		uilabel = go.GetComponent<UILabel>();
		float		targetPosition = leftBound - uilabel.relativeSize.x * fontSize;
		
		MoveTo (go, targetPosition, "LabelOut");
	}
	
	void LabelOut (UITweener tweener)
	{
		RecycleLabel (tweener.gameObject);
	}
	
	GameObject GetLabelFromPool()
	{
		GameObject go;
		
		// The oldest pooled label is reused first; new labels are parented here and scaled to
		// fontSize.
		if (labelPool.Count > 0)
		{
			go = (GameObject)labelPool[0];
			labelPool.RemoveAt(0);
		} else {
			go = (GameObject)Instantiate (newsLabelPrefab);
			go.transform.parent = transform;
			go.transform.localScale = new Vector3 (fontSize, fontSize, 1f);
		}
		
		UILabel uilabel = go.GetComponent<UILabel>();
	
		uilabel.text = getLabelText();
		go.transform.localPosition = new Vector3 (rightBound, yPosition, zPosition);
		uilabel.enabled = true;
	
		activeLabels.Add (go);
	
		return (go);
	}
	
	void RecycleLabel (GameObject go)
	{
		go.GetComponent<UILabel>().enabled = false;
		activeLabels.Remove (go);
		labelPool.Add (go);
	}
	
	string getLabelText()
	{
		string 	text;
		int		num = Random.Range(0, 100);
		
		// num runs from 0 to 99 and a headline is chosen when num is above fillerPercent, so the
		// default of 50 gives headlines 49% of the time. Filler is always used when there are no
		// venues.
		if ( num > fillerPercent && venues != null && venues.Count > 0) {
			num = Random.Range (0, headlineTemplates.Length);
			text = headlineTemplates[num];
			
			num = Random.Range (0, venues.Count);
			string placeName = ((FoursquareVenue)venues[num]).Name;
			// Every "[location]" placeholder in the template is replaced.
			text = text.Replace ("[location]", placeName);
		} else {
			num = Random.Range (0, fillerNewsList.Length);
			text = fillerNewsList[num];
		}
		
		// The trailing separator keeps labels that follow each other apart.
		text = text + " - ";
		
		return (text);
	}
	
	
}
