/*
 * Tints a left or right glow mesh as the ghost drifts away from where it stood when trapping
 * began, showing which way it is escaping. GHOST_IN_TRAPING records the ghost's start position and
 * right axis and turns the glow on. TRAP_DONE clears the colors and tilt icons and turns the glow
 * off. While the glow is on, each frame the distance from the start sets the color. The side comes
 * from projecting the change in the ghost's normalized position onto the recorded right axis.
 */
using UnityEngine;

public class TrapBeamGlowManager : MonoBehaviour
{
	[SerializeField]
	private GameObject leftGlow = null;
	[SerializeField]
	private GameObject rightGlow = null;

	private MeshRenderer leftGlowRender = null;
	private MeshRenderer rightGlowRenderer = null;
	
	private TiltIconManager tiltIconManager = null;
	private GameObject ghostGO = null;

	private bool shouldGlow = false;		
	private float timeInDangerZone = 0f;
	
	private Color colorTransparent = new Color(0,0,0,0);
	private float maxMagnitude = 15;
	private BattleResultData battleResultData = null;
	private Vector3 ghostDirectionRight = Vector3.zero;
	private Vector3 ghostInitPosition = Vector3.zero;
	private float angleToShowTilt = 5.0f;
	private PlayerStats.PlayerGameSettings gameSettings = null;

	void Start ()
	{
		leftGlowRender = leftGlow.GetComponent<MeshRenderer> ();
		rightGlowRenderer = rightGlow.GetComponent<MeshRenderer> ();
		tiltIconManager = GameObject.FindGameObjectWithTag (GOTagDefines.TILT_ICON_MANAGER).GetComponent<TiltIconManager> ();
		battleResultData = GameObject.FindGameObjectWithTag (GOTagDefines.BATTLE_RESULT_DATA_TAG).GetComponent<BattleResultData> ();
		
        // The renderers must be fetched first; both glows start fully transparent.
        ResetColors();
		gameSettings = PlayerStats.Instance.GameSettings;
		BRATEVELEventManager.Instance.AddListener (TrapDone, BRATEVELEventDefines.TRAP_DONE);
		BRATEVELEventManager.Instance.AddListener (InitialGhostTrapDirection, BRATEVELEventDefines.GHOST_IN_TRAPING);
	}
	
	void OnDestroy()
	{
		BRATEVELEventManager.Instance.DetachListener (TrapDone, BRATEVELEventDefines.TRAP_DONE);
		BRATEVELEventManager.Instance.DetachListener (InitialGhostTrapDirection, BRATEVELEventDefines.GHOST_IN_TRAPING);
	}

	void OnEnable()
	{
		if (ghostGO == null) {
			ghostGO = GameObject.FindGameObjectWithTag(GOTagDefines.GHOST_TAG);
		}
	}

	void Update () 
	{
		// The ghost is looked up when this is enabled and again when trapping starts; until one is
		// found, nothing is drawn.
		if(ghostGO == null) {
			return;
		}
		
		if (shouldGlow) {
			GlowTween();
		}
	}
	
	private void HideTiltIcons()
	{
		tiltIconManager.FadeOutIcons();	
	}
	
	private void ShowTiltIcon()
	{
		Vector3 ghostNormalizedPos = ghostGO.transform.position.normalized;
		Vector3 ghostInitNormalized = ghostInitPosition.normalized;
		//the angle will be the dot product, they are normalized, not divided by magnitude (times the two)
		float angle = Vector3.Dot(ghostNormalizedPos-ghostInitNormalized, ghostDirectionRight) * Mathf.Rad2Deg;
		
		if (angle > angleToShowTilt) {
			tiltIconManager.ShowLeftIcon();
		} else if (angle < -angleToShowTilt) {
			tiltIconManager.ShowRightIcon();
		}
			
	}
	
	private void GlowTween()
	{
		float ghostMagnitude = Vector3.Magnitude(ghostGO.transform.position-ghostInitPosition);

		Color color = Color.black;
		// Below 15 units the glow grows with distance: at 3 units, alpha and red are 3 / 7.5 =
		// 0.4, green is 0.2, and the tilt icons fade out.
		if (ghostMagnitude < maxMagnitude) {
			float maxMagnitudeHalf = maxMagnitude/2;
			color.a = ghostMagnitude/maxMagnitudeHalf; 
			color.r = ghostMagnitude/maxMagnitudeHalf;
			color.g = Mathf.Clamp(color.r/2,0,.5f);
			HideTiltIcons();
		}
		else {
			// At 15 units or more, green clamps to 0 and alpha keeps black's 1, giving (1, 0, 0,
			// 1). If the setting is on, vibration fires every frame here.
			if(gameSettings.Get(PlayerStats.PlayerGameSettings.SettingsTypeEnum.VIBRATION)) {
				Handheld.Vibrate();
			}
			ShowTiltIcon();
			color.r = 1;
			color.g = Mathf.Clamp((maxMagnitude-ghostMagnitude)/maxMagnitude,0,.5f);
			timeInDangerZone += Time.deltaTime;
			// The running danger-zone time is written to the battle results as a string on every
			// frame spent out here.
			battleResultData.SetValueWithKey(BattleResultData.TIME_SPEND_IN_DANGER_ZONE,timeInDangerZone.ToString());
		}
		
		// Same projection as in ShowTiltIcon: a positive value lights the right glow and blanks
		// the left, and zero or negative does the reverse.
		if (Vector3.Dot(ghostGO.transform.position.normalized-ghostInitPosition.normalized, ghostDirectionRight) * Mathf.Rad2Deg > 0) {
			rightGlowRenderer.material.color = color;
			leftGlowRender.material.color = colorTransparent;
		} else {
			leftGlowRender.material.color = color;
			rightGlowRenderer.material.color = colorTransparent;		
		}
	}
	
	private void ResetColors()
	{
		Color colorToReset = colorTransparent;
		leftGlowRender.material.color = colorToReset;
		rightGlowRenderer.material.color = colorToReset;	
	}
	
	private bool TrapDone(object trapCollided)
	{
		ResetColors();
		shouldGlow = false;
		HideTiltIcons();
		return false;
	}
	
	private bool InitialGhostTrapDirection(object obj)
	{
		ghostGO = GameObject.FindGameObjectWithTag (GOTagDefines.GHOST_TAG);
		ghostDirectionRight = Vector3.Normalize(ghostGO.transform.right);
		ghostInitPosition = ghostGO.transform.position;
		// The renderers are switched on here; ResetColors only makes them transparent and never
		// disables them.
		leftGlowRender.enabled = rightGlowRenderer.enabled = true;
		shouldGlow = true;
		tiltIconManager.HideIconsNoFade();
		return false;
	}
}
