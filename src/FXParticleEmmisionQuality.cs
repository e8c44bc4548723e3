using UnityEngine;

/// <summary>
/// On last-gen devices, sets the emission rate of each assigned particle system to lowerEndEmmision
/// (10 by default), skipping null slots. Other devices keep their rates.
/// </summary>
public class FXParticleEmmisionQuality : MonoBehaviour 
{
	[SerializeField]
	private ParticleSystem[] particleSystems;
	[SerializeField]
	private int lowerEndEmmision = 10;
	
	// Use this for initialization
	void Start () 
	{
		if (QualitySettingsManager.Instance.IsLastGen())
		{
			foreach(ParticleSystem particleSystem in particleSystems)
			{
				if (particleSystem != null)
				{
					particleSystem.emissionRate = lowerEndEmmision;
				}
			}
		}
	}
}
