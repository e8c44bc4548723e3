/// <summary>
/// Called when a transition sprite has finished fading in.
/// </summary>
public delegate void FadeInCompleteDelegate();
