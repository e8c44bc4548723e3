using System;
using System.Collections;
using UnityEngine;


public class PreloadManager : MonoBehaviour
{	
	private IEnumerator Start ()
	{
        Input.location.Start();
        iPhoneUtils.PlayMovie( "splash_2x.mp4", Color.black, iPhoneMovieControlMode.CancelOnTouch );
        if (QualitySettingsManager.Instance.IsSuperHD())
		{
			Instantiate(Resources.Load ("NGUIAtlasReplacementManager"));
			NGUIAtlasReplacementManager.Call("LoadFontAtlases");
			NGUIAtlasReplacementManager.Call("LoadLoadingGeneralAtlas");
		}

        //  Yield for NGUIAtlasReplacementManager to call  LoadFontAtlases.  LoadFontAtlases instantiates NGUITools and therefore must be called before we get tags.
        yield return null;

        //  Once UITools has been instantiated, we can call OnStart of AudioManager.
        GameObject.FindGameObjectWithTag(GOTagDefines.MENUS_AUDIO_MANAGER).GetComponent<BRATEVELBehaviour>().Init();
        TransitionToGame();
	}
	
	private void TransitionToGame()
	{
        // Super HD always goes to the firehall; tutorial mode is only checked otherwise.
        if (QualitySettingsManager.Instance.IsSuperHD())
        {
            SceneManager.Instance.TransitionToFirehall();
        }
        else
        {
            if (PlayerStats.Instance.TutorialMode)
            {

                // Frees memory before loading the tutorial battle.
                Resources.UnloadUnusedAssets();
                System.GC.Collect();

                SceneManager.Instance.TransitionToPreBattle();
            }
            else
            {
                SceneManager.Instance.TransitionToFirehall();
            }
        }

		// The loader destroys itself once it has picked the first scene.
		Destroy(gameObject);
	}
}
