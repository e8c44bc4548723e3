/*
 * Bounces a UI arrow and fades its child sprites once the configured event fires. PingPong keeps
 * both tweens swinging back and forth after that.
 */
using UnityEngine;

public class ArrowBounceScript : MonoBehaviour {

	[SerializeField]
	private Color FadeColour = new Color(1f,1f,1f,0.3f);
	[SerializeField]
	private float duration = 0.3f;
	[SerializeField]
	private float bounceHeight= 17.0f;
	
	/// <summary>
	/// Event that starts the animation. Start subscribes under this name and OnDestroy unsubscribes
	/// under the same one.
	/// </summary>
	[SerializeField]
	private string triggerEventName=BRATEVELEventDefines.MAP_MARKERS_LOADED;
	
	// Use this for initialization
	void Start () {
			BRATEVELEventManager.Instance.AddListener(new NotificationDelegate(StartAnimating), triggerEventName);
	}
	
	void OnDestroy(){
			BRATEVELEventManager.Instance.DetachListener(new NotificationDelegate(StartAnimating), triggerEventName);
	}
	
	private bool StartAnimating(object o){
			// The target is the current local position raised by bounceHeight, so a y of 40
			// becomes 57 with the default of 17.
			Vector3 endPos = gameObject.transform.localPosition;
			endPos.y += bounceHeight;
		
			TweenPosition tp=TweenPosition.Begin(gameObject, duration, endPos);
			tp.style=UITweener.Style.PingPong;
			tp.method=UITweener.Method.EaseOut;
		
			foreach(UISprite sprite in GetComponentsInChildren<UISprite>()){
					TweenColor tc=TweenColor.Begin(sprite.gameObject, duration, FadeColour);
					tc.style=UITweener.Style.PingPong;
					tc.method=UITweener.Method.EaseOut;
			}
			return false;
	}
}
