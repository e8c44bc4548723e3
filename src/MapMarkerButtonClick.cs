/*
 * Map marker for one venue and ghost. It shows captured or uncaptured art and, when clicked, plays
 * a sound and announces itself through the event manager.
 */
using UnityEngine;

public class MapMarkerButtonClick : MonoBehaviour
{
	[SerializeField]
	private UISprite markerSprite;
    AudioManager audioManager;
	private FoursquareVenue venue;

	//Meta data for fetching game data
	private int difficulty;
	private string ghostName;
	private int indexInWave;

	//Image Names 
	private const string uncappedName = "gb_hq_ghost";
	private const string cappedName = "gb_hq_ghostcaptured";

	//Encapsulation
	public FoursquareVenue Venue { get { return venue; } set { venue = value; } }

	public int Difficulty { get { return difficulty; } set { difficulty = value; } }
	public string GhostName { get { return ghostName; } set { ghostName = value; } }
	public int IndexInWave { get { return indexInWave; } set { indexInWave = value; } }

	public void SetSprite (bool isCaptured)
	{
				// MakePixelPerfect resizes the sprite to the new image's native size. The
				// animator's glow turns white when captured and red otherwise.
				MapMarkerAnimator markerAnimator = GetComponent<MapMarkerAnimator> ();
				if (isCaptured) {
						markerSprite.spriteName = cappedName;
						markerSprite.MakePixelPerfect ();
						markerAnimator.glowMask = Color.white;
				} else {
						markerSprite.spriteName = uncappedName;
						markerAnimator.glowMask = Color.red;
						markerSprite.MakePixelPerfect ();
				}
		}

        void Start() {
            // Needs an object tagged as the menus audio manager at Start; OnClick uses this cached
            // reference.
            audioManager = GameObject.FindGameObjectWithTag(GOTagDefines.MENUS_AUDIO_MANAGER).GetComponent<AudioManager>();
        }

		void OnClick ()
		{
				audioManager.PlayAudio(AudioManager.MARKER_SOUND);

				// The marker itself is the payload, so listeners can read Venue, Difficulty,
				// GhostName and IndexInWave.
				BRATEVELEventManager.Instance.QueueEvent (BRATEVELEventDefines.MAP_MARKER_DOWN, this);

				GetComponent<MapMarkerAnimator> ().StayHighlighted = true;
		}
}
