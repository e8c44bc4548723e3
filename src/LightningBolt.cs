/*
 * Each frame, lays 120 particles along a curve through four transforms' local positions so the
 * particle system draws a bolt. Start finds the particle system and fills the particle buffer.
 * Update then sets each particle's position, color, lifetime and size and writes the buffer back.
 * With wrap-around on, each point is shifted onto a circle in the x–z plane, making the bolt
 * spiral.
 */
using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]
	public class LightningBolt : MonoBehaviour 
	{
		[SerializeField] private Transform StartPoint;
		[SerializeField] private Transform ControlPoint1;
		[SerializeField] private Transform ControlPoint2;
		[SerializeField] private Transform EndPoint;
		[SerializeField] private float radiusOfWrapAround = 0.5f;
		[SerializeField] private  Color colorTint = Color.white;
		[SerializeField] private float particleScale = 1.0f;
		[SerializeField] private bool isWrapAround;

		ParticleSystem pSystem;
		ParticleSystem.Particle[] particles = new ParticleSystem.Particle[120];

		public float ParticleScale
		{
			get
			{
				return particleScale;
			}
			set
			{
				particleScale = value;
			}
		}
		
		private void Start()
		{
			pSystem = gameObject.GetComponent<ParticleSystem>();
			pSystem.GetParticles(particles);
		}

		private void Update()
		{
			DoBezierMotion();		
		}

		private void DoBezierMotion()
		{
			for (int i = 0; i < particles.Length; i++) 
			
			{
				// Particle i sits at curve parameter i/120, so t runs from 0 up to 119/120.
				Vector3 pos = BezierMotion.PointOnQuadraticCurve (StartPoint.localPosition, 
				                                                 ControlPoint1.localPosition,
				                                                 ControlPoint2.localPosition,
				                                                 EndPoint.localPosition, 
				                                                 (float)i/(float)particles.Length);
				Vector3 currLocalPos = pos;
				if (isWrapAround) 
				{
					// Integer degrees making two full turns across the array; for example, i = 60
					// gives 720*60/120 = 360.
					float theta = ((720* i)/particles.Length);
					currLocalPos.x += radiusOfWrapAround * Mathf.Cos(theta*Mathf.Deg2Rad);
					currLocalPos.z += radiusOfWrapAround * Mathf.Sin(theta*Mathf.Deg2Rad);
				}
				
				particles [i].position = currLocalPos;
				particles [i].color = colorTint;
				particles [i].lifetime = 1f;
				particles [i].size = particleScale;
			}
			pSystem.SetParticles (particles, 120);
		}
	}
