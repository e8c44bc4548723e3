using UnityEngine;

/// <summary>
/// Animates a bounce on a GameObject
/// </summary>
public class BounceScript : MonoBehaviour
{
#region member variables
	[SerializeField]
	private bool isAutomatic;
	
	[SerializeField]
	private float timeBetweenBounces = 2.0f;
	//pixels per second per second
	[SerializeField]
	private float acceleration = 0.4f;
	//pixels per second
	[SerializeField]
	private float initialVelocity = -4.0f;
	
	[SerializeField]
	private float bounceFactor = 0.5f;
	
	/// <summary>
	/// Compared with the absolute velocity after each bounce. Below it, the velocity is set to zero
	/// and the object rests.
	/// </summary>
	[SerializeField]
	private int minimumVelocity = 125;
	
	private float initialPosition;
	
	private bool activated = false;
	private bool repeating = false;
	
	private float velocity;
	
	private float counter = 0;
#endregion
	
#region Unity functions
	/// <summary>
	/// Awake this instance.
	/// </summary>
	private void Awake()
	{
		initialPosition = transform.localPosition.y;
		velocity = initialVelocity;
	}
	
	/// <summary>
	/// Start this instance.
	/// </summary>
	private void Start()
	{
		if(isAutomatic)
		{
			BeginRepeating();
		}
	}

	/// <summary>
	/// Update this instance.
	/// </summary>
	private void Update()
	{
		if(activated)
		{
			counter += Time.deltaTime;
			
			//pause at the start position if repeating
			if(counter > timeBetweenBounces && repeating)
			{
				// A new bounce starts only once the object sits exactly at its start height, so
				// the pause lasts until it has settled.
				if(transform.localPosition.y == initialPosition)
				{
					counter = 0;
					velocity = initialVelocity;
				}
			}
			else
			//if not repeating, stop bouncing once it is back at rest
			if(counter > timeBetweenBounces && !repeating && transform.localPosition.y == initialPosition && velocity == 0)
			{
				// This frame's movement still runs after the bounce is deactivated.
				activated = false;
			}
			
			Vector3 myPosition = transform.localPosition;
			myPosition.y += velocity * Time.deltaTime;
			velocity += acceleration * Time.deltaTime;
			
			//If the object has bounced too far
			if(IsPastBounds(myPosition))
			{
				myPosition.y = initialPosition;
				// The bounce reverses direction and loses speed: with bounceFactor 0.5, a velocity
				// of 300 comes back as -150.
				velocity = -velocity * bounceFactor;
				
				if(Mathf.Abs(velocity) < minimumVelocity)
				{
					velocity = 0;
				}
			}
			
		    transform.localPosition = myPosition;
		}
	}
#endregion
	
	/// <summary>
	/// Checks if the object has gone too far
	/// </summary>
	/// <returns>
	/// True if the object went too far, based on the starting velocity.
	/// </returns>
	private bool IsPastBounds(Vector3 vec)
	{
		bool initialVelocityIsPositive = initialVelocity > 0 ? true : false;
		
		if( initialVelocityIsPositive && vec.y < initialPosition )
		{
			return true;
		}
		else if(!initialVelocityIsPositive && vec.y > initialPosition  )
		{
			return true;
		}
		return false;
	}
	
#region Public functions
	/// <summary>
	/// Begins the repeat bouncing.
	/// </summary>
	public void BeginRepeating()
	{
		// The current height becomes the rest position, so call this while the object is at rest.
		initialPosition = transform.localPosition.y;
		repeating = true;
		activated = true;
	}
	
	/// <summary>
	/// Makes the object bounce one time
	/// </summary>
	public void Bounce()
	{
		initialPosition = transform.localPosition.y;
		counter = 0;
		velocity = initialVelocity;
		activated = true;
		repeating = false;
	}

	/// <summary>
	/// Stops this instance.
	/// </summary>
	public void Stop()
	{
		activated = false;
		repeating = false;
	}
	
	/// <summary>
	/// Reset this instance.
	/// </summary>
	public void Reset()
	{
		activated = false;
		repeating = false;
		
		Vector3 pos = transform.localPosition;
		pos.y = initialPosition;
		transform.localPosition = pos;
	}
	
	/// <summary>
	/// Determines whether this instance is activated.
	/// </summary>
	/// <returns>
	/// <c>true</c> if this instance is activated; otherwise, <c>false</c>.
	/// </returns>
	public bool IsActivated()
	{
		return activated;
	}
#endregion
}
