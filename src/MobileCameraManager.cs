/*
 * Shows the device camera feed on this object's renderer and manages the AR camera around it.
 * Start picks the pause button, flips the local scale, asks for webcam and microphone permission,
 * starts a WebCamTexture (mirroring again for a front-facing device), hides the vignette, records
 * the AR field of view, registers zoom and pause events and takes a first screenshot. Zoom events
 * set a target field of view that Update eases toward; battle pauses and app pauses stop, pause or
 * resume the feed; TakeSnapShot saves a PNG of the screen to PictureStorage, then calls the given
 * delegate.
 */
using UnityEngine;
using System.Collections;

public class MobileCameraManager : MonoBehaviour
{
	[SerializeField]
	private float zoomInFOV = 46f;

	[SerializeField]
	private Camera cameraAR;

	[SerializeField]
	private GameObject vignette;

	private float zoomSpeed = 0.1f;
	private float originalFOV = 60f;
	
	private WebCamTexture webcamTextureBack;
	
	private bool userHasAuthorized;
	/// <summary>
	/// The full-screen area that ScreenshotEncode reads into screenCapTexture.
	/// </summary>
	private Rect screenRect = new Rect(0, 0, Screen.width, Screen.height);
	
	// camera zooming
	private bool isZoomingCamera;
	private float zoomTime;
	private float targetFOV;

	private Texture2D screenCapTexture;

    private bool isGamePaused;
	
	private bool isFrontFacing;

    [SerializeField]
    private PauseButton pauseButton;

	private DeviceOrientation currentOrientation = DeviceOrientation.Portrait;
	
	private IEnumerator Start()
	{
        // In tutorial mode the serialized pauseButton is kept; otherwise the battle root's pause
        // button replaces it.
        if (!PlayerStats.Instance.TutorialMode)
        {
            pauseButton = GameObject.FindGameObjectWithTag(GOTagDefines.ROOT_BATTLE_TAG).GetComponent<RootBattleScript>().BattlePauseButton;
        }

		Vector3 scale = transform.localScale;
		scale.z *= -1;
		transform.localScale = scale;

		// Waits for the permission prompt, then one more frame, before reading the result.
		yield return Application.RequestUserAuthorization(UserAuthorization.WebCam | UserAuthorization.Microphone);
		yield return null;
		
		userHasAuthorized = Application.HasUserAuthorization(UserAuthorization.WebCam | UserAuthorization.Microphone);

		if (userHasAuthorized)
		{
			// Asks for half the screen size with height first, e.g. 568 by 320 on a 640 by 1136
			// screen; the device may pick another size.
			webcamTextureBack = new WebCamTexture(Screen.height / 2, Screen.width / 2);

			// With no name given the texture uses the default device; the loop only looks it up to
			// see whether it faces the user.
			string webcamTextureDeviceName = webcamTextureBack.deviceName;
			for (int i = 0; i < WebCamTexture.devices.Length; ++i)
			{
				if (webcamTextureDeviceName == WebCamTexture.devices[i].name)
				{
					if (WebCamTexture.devices[i].isFrontFacing)
					{
						SetupTransformFrontFacing();
						isFrontFacing = true;
					}
					break;
				}
			}

			webcamTextureBack.Play();
			renderer.material.mainTexture = webcamTextureBack;

			// The vignette stays visible half a second after the feed starts, then is hidden with
			// its children.
			yield return new WaitForSeconds(0.5f);

			vignette.SetActiveRecursively(false);
		}

		// Saved as the zoom-out target.
		originalFOV = cameraAR.fov;

		// Sized to the screen so a full-screen ReadPixels fits.
		screenCapTexture = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
		
		// Added only after the permission wait, so zoom or pause events raised earlier are missed.
		BRATEVELEventManager.Instance.AddListener(ZoomInCameraPreTrap, BRATEVELEventDefines.ZOOM_IN_CAMERA_PRETRAP);
		BRATEVELEventManager.Instance.AddListener(ZoomOutCameraPostTrap, BRATEVELEventDefines.ZOOM_OUT_CAMERA_POSTTRAP);
        BRATEVELEventManager.Instance.AddListener(BattlePaused, BRATEVELEventDefines.BATTLE_PAUSED);

		TakeSnapShot(ShapShotTakenDelegateDefault);
	}

	private void OnApplicationPause(bool pause)
	{
        Debug.LogWarning("OnApplPause");

        // A pause only stops the feed; on resume the game is paused through the button if it is
        // not already, and the feed restarts only when BattlePaused receives false.
        if (pause)
        {
            if (userHasAuthorized)
            {
                webcamTextureBack.Stop();
            }
        }
        else if(!isGamePaused && pauseButton != null)
        {
            Debug.Log("force pause");
            pauseButton.Pause();
        }
	}

	private void OnDestroy()
	{
		// Textures are not freed with the component, so the screenshot texture is destroyed here.
		DestroyObject(screenCapTexture);

		BRATEVELEventManager.Instance.DetachListener(ZoomInCameraPreTrap, BRATEVELEventDefines.ZOOM_IN_CAMERA_PRETRAP);
		BRATEVELEventManager.Instance.DetachListener(ZoomOutCameraPostTrap, BRATEVELEventDefines.ZOOM_OUT_CAMERA_POSTTRAP);
        BRATEVELEventManager.Instance.DetachListener(BattlePaused, BRATEVELEventDefines.BATTLE_PAUSED);

		// webcamTextureBack exists only when permission was granted.
		if (userHasAuthorized)
		{
			webcamTextureBack.Stop();
		}
	}
	
	private void Update () 
	{
		if (isZoomingCamera)
		{
			// The blend factor zoomSpeed * zoomTime grows each frame, reaching 0.2 after two
			// seconds, so the zoom speeds up as it goes.
			zoomTime+= Time.deltaTime;
			// The target is scaled by FovScaleFactor, and the stop test below compares with the
			// same scaled target.
			cameraAR.fov = MathFx.Hermite(cameraAR.fov, targetFOV * AspectRatioCamera.FovScaleFactor, zoomSpeed * zoomTime);
			
			// Within one degree counts as arrived; the timer is cleared for the next zoom.
			if(Mathf.Abs(cameraAR.fov - targetFOV * AspectRatioCamera.FovScaleFactor) < 1)
			{
				isZoomingCamera = false;
				zoomTime = 0;
			}
		}
	}

	public void TakeSnapShot(ShapshotTakenDelegate shapshotDelegate)
	{
		StartCoroutine(ScreenshotEncode(shapshotDelegate));
	}

	private void SetupTransformFrontFacing()
	{
		Vector3 scale = transform.localScale;
		scale.x *= -1;
		transform.localScale = scale;
	}

	private void ShapShotTakenDelegateDefault() { }

	private IEnumerator ScreenshotEncode(ShapshotTakenDelegate shapshotDelegate)
	{
		// ReadPixels needs the finished frame, so capture waits for the end of the frame.
		yield return new WaitForEndOfFrame();

		screenCapTexture.ReadPixels(screenRect, 0, 0);
		PictureStorage.Instance.SavePictureToCache(screenCapTexture.EncodeToPNG());

		shapshotDelegate();
	}

	private bool ZoomInCameraPreTrap(object obj)
	{
		isZoomingCamera = true;
		targetFOV = zoomInFOV;
		return false;
	}
	
	private bool ZoomOutCameraPostTrap(object obj)
	{
		isZoomingCamera = true;
		targetFOV = originalFOV;
		return false;
	}

    private bool BattlePaused(object isPausedObj)
    {
        // The event argument must be a boxed bool, or this cast throws.
        isGamePaused = (bool)isPausedObj;

        // isGamePaused is kept even without permission, so OnApplicationPause still sees it.
        if (!userHasAuthorized)
        {
            return false;
        }

        if (isGamePaused)
        {
            webcamTextureBack.Pause();
        }
        else
        {
            webcamTextureBack.Play();
        }
        
        return false;
    }
}
