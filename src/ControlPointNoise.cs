/*
 * Jitters this transform's local position each LateUpdate with Perlin noise. It removes last
 * frame's offset before adding a new one, so the jitter never accumulates and movement made by
 * other code is kept as the base.
 */
using UnityEngine;

public class ControlPointNoise : MonoBehaviour {

	Perlin noise;
	Vector3 lastNoise = Vector3.zero;
	
	[SerializeField]
	Vector3 perlinFrequency = new Vector3(2.0f,2.0f,2.0f);
	
	[SerializeField]
	Vector3 perlinAmplitude = new Vector3( 10.0f, 10.0f, 0.0f );

	/// <summary>
	/// Per-axis multipliers on time, so the three noise inputs advance at different rates.
	/// </summary>
	Vector3 timeFactor = new Vector3(0.1365143f, 1.21688f, 2.5564f);

	public Vector3 PerlinAmplitude {
		get { return perlinAmplitude; }
		set { perlinAmplitude = value; }
	}

	public Vector3 PerlinFrequency {
		get { return perlinFrequency; }
		set { perlinFrequency = value; }
	}

	// Use this for initialization
	void Start () {
		noise = new Perlin();
	}
	
	void LateUpdate()
	{
		Vector3 basePosition = transform.localPosition - lastNoise;

		float x = Time.time * this.perlinFrequency.x * timeFactor.x;
		float y = Time.time * this.perlinFrequency.y * timeFactor.y;
		float z = Time.time * this.perlinFrequency.z * timeFactor.z;

		// Each axis samples the noise with the time terms in a different order, giving three
		// unlike values. Amplitude z defaults to 0, so by default depth stays unmoved.
		lastNoise.x = this.perlinAmplitude.x * noise.Noise(x + basePosition.x, y + basePosition.y, z + basePosition.z);
		lastNoise.y = this.perlinAmplitude.y * noise.Noise(z + basePosition.x, x + basePosition.y, y + basePosition.z);
		lastNoise.z = this.perlinAmplitude.z * noise.Noise(y + basePosition.x, z + basePosition.y, x + basePosition.z);
		
		basePosition.x += lastNoise.x;		
		basePosition.y += lastNoise.y;		
		basePosition.z += lastNoise.z;		
		
		transform.localPosition = basePosition;
	}
	
}
