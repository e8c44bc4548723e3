/*
 * Drives the beam gun's camera shake through the ControlPointNoise inherited from NoiseController.
 * Beam down enables the noise with the strong start settings and begins a cool-down. After
 * noiseCoolDownDelay seconds, Update switches to the gentle active settings. Once less than half a
 * second is left before overheat, it switches to the overheat settings and vibrates if the
 * vibration setting is on. Beam up disables the noise and stops the cool-down. After the pre-trap
 * event, only the active settings are applied.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Controls the Noise Settings. Attach to an AR camera
/// </summary>
public class GunNoiseController : NoiseController {
	
	//	Single gun effect configs
	[SerializeField]
	private Vector3 gunStartPerlinFrequency = new Vector3(2.0f, 2.0f, 2.0f);
	[SerializeField]
	private Vector3 gunStartPerlinAmplitude = new Vector3(0.2f, 0.2f, 0.2f);
	[SerializeField]
	private Vector3 gunOverheatPerlinFrequency = new Vector3(3.0f, 3.0f, 3.0f);
	[SerializeField]
	private Vector3 gunOverheatPerlinAmplitude = new Vector3(0.3f, 0.3f, 0.3f);
	[SerializeField]
	private Vector3 gunActivePerlinFrequency = new Vector3(1.0f, 1.0f, 1.0f);
	[SerializeField]
	private Vector3 gunActivePerlinAmplitude = new Vector3(0.05f, 0.05f, 0.05f);
	
	private BeamButtonClick overheatController;
	
	[SerializeField] private float noiseCoolDownDelay = 1.0f;
	private float timeTillOverheatGunShake =0.5f;
	private bool isCooledDown = false;
	private bool isInPreTrap = false;
	
	protected override void Start () {
		base.Start();
		// Takes the first BeamButtonClick under the battle UI, inactive ones included. At least
		// one must exist.
		overheatController = GameObject.Find(GONameDefines.BATTLE_UI_NAME).GetComponentsInChildren<BeamButtonClick>(true)[0];
		BRATEVELEventManager.Instance.AddListener(TransitionToPreTrap, BRATEVELEventDefines.TRANSITION_TO_PRE_TRAP);
	}
	
	protected override void OnDestroy()
	{
		base.OnDestroy();
		BRATEVELEventManager.Instance.DetachListener(TransitionToPreTrap, BRATEVELEventDefines.TRANSITION_TO_PRE_TRAP);
	}

	private void Update() {
		if (Noise.enabled && isCooledDown) 
		{ 
			if (overheatController.TimeTillOverheat < timeTillOverheatGunShake && !isInPreTrap)
			{
				OverheatGunNoiseSettings ();
				if (PlayerStats.Instance.GameSettings.Get (PlayerStats.PlayerGameSettings.SettingsTypeEnum.VIBRATION)) {
					Handheld.Vibrate();
				}
			}
			else
			{
				ActiveGunNoiseSettings();
			}
		}
	}
	
	protected override void BeamButtonDownInternal () {
		Noise.enabled = true;
		StartGunNoiseSettings();
		// The coroutine is started by name so that BeamButtonUpInternal can stop it with
		// StopCoroutine(string).
		StartCoroutine("NoiseCoolDown");
	}
	
	protected override void BeamButtonUpInternal () {
		Noise.enabled = false;
		StopCoroutine("NoiseCoolDown");
	}

	private void OverheatGunNoiseSettings() {
		Noise.PerlinAmplitude = gunOverheatPerlinAmplitude;
		Noise.PerlinFrequency = gunOverheatPerlinFrequency;
	}
	
	private void StartGunNoiseSettings() {
		Noise.PerlinAmplitude = gunStartPerlinAmplitude;
		Noise.PerlinFrequency = gunStartPerlinFrequency;
	}
	
	private void ActiveGunNoiseSettings() {
		Noise.PerlinAmplitude = gunActivePerlinAmplitude;
		Noise.PerlinFrequency = gunActivePerlinFrequency;
	}
	
	private IEnumerator NoiseCoolDown() {
		// isCooledDown stays true after a release, so it is cleared here on every new press, which
		// keeps Update from changing the start settings during the delay.
		isCooledDown = false;
		yield return new WaitForSeconds(noiseCoolDownDelay);
		isCooledDown = true;
		ActiveGunNoiseSettings();
	}

	private bool TransitionToPreTrap(object obj) {
		isInPreTrap = true;
		ActiveGunNoiseSettings();
		return false;
	}
}
