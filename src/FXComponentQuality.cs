using UnityEngine;

/// <summary>
/// Removes effect components on low-memory devices once, at Start. Each entry pairs a component
/// with a flag. The decision uses the memory figure that QualitySettingsManager sets in its own
/// Start, so the result depends on that having run first.
/// </summary>
public class FXComponentQuality : MonoBehaviour
{
	[System.Serializable]
	public class QualityConfiguration
	{
		[SerializeField]
        private Component component;
		[SerializeField]
        private bool iPhone4Compatible;
		
		public Component Component
		{
			get { return component; }
		}
		
		public bool IsiPhone4Compatible
		{
			get { return iPhone4Compatible; }
		}
	}

	[SerializeField]
	private QualityConfiguration[] qualityConfigurationArray;
	
	void Start ()
	{
		foreach(QualityConfiguration qualityConfig in qualityConfigurationArray)
		{
			if(qualityConfig != null)
			{
	            Component component = qualityConfig.Component;
	            // && binds tighter than ||. Unflagged entries go on last-gen devices (below 63),
	            // and flagged entries only on the lowest end (below 50). Example: at 55 an
	            // unflagged entry is removed and a flagged one is kept.
	            if(!qualityConfig.IsiPhone4Compatible && QualitySettingsManager.Instance.IsLastGen() || qualityConfig.IsiPhone4Compatible && QualitySettingsManager.Instance.IsLowestEnd())
				{
					// The component is switched off through its most specific type so it stops
					// this frame, because the GameObject destruction below is deferred to the end
					// of the frame.
					if(component is ParticleSystem)
					{
						(component as ParticleSystem).enableEmission = false;
					}
					else if(component is ParticleEmitter)
					{
						(component as ParticleEmitter).enabled = false;
					}
					else if(component is Renderer)
					{
						(component as Renderer).enabled = false;
					}
					else if(component is Behaviour)
					{
						(component as Behaviour).enabled = false;
					}
					
					// The whole GameObject holding the component is destroyed, not only the
					// component.
					Object.DestroyObject(component.gameObject);
				}
			}
		}
	}
}
