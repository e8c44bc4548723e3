using UnityEngine;

/// <summary>
/// Controls the alert box that flashes warnings
/// </summary>
public class AlertBox : MonoBehaviour
{
	/// <summary>
	/// Set in Start, so it stays null until this object has started.
	/// </summary>
	public static AlertBox instance;
	
	[SerializeField]
	private UILabel label;
	
	[SerializeField]
	private Vector3 position = new Vector3(0, -377.5607f, 0);
	
	#region Unity Functions
	/// <summary>
	/// Start process phase
	/// </summary>
	private void Start()
	{
		instance = this;

		transform.localPosition = position;
		// The box starts hidden at zero scale. Open and Close only tween the scale between 0 and
		// 1.
		transform.localScale = Vector3.zero;
	}
	#endregion
	
	/// <summary>
	/// Sets the text and opens the alert box
	/// </summary>
	/// <param name='text'>
	/// The warning text to be shown
	/// </param>
	public void OpenWithText(string text)
	{
		label.text = text;
		Open();
	}
	
	/// <summary>
	/// Opens the alert box
	/// </summary>
	public void Open()
	{
		TweenScale.Begin(gameObject, 0.2f, Vector3.one);
	}

	/// <summary>
	/// Closes the alert box
	/// </summary>
	public void Close()
	{
		TweenScale.Begin(gameObject,0.2f,Vector3.zero);
	}
}
