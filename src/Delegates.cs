/// <summary>
/// Callback signatures: only the venue callback takes data, and only the notification callback
/// returns a bool.
/// </summary>
public delegate void IPad3AssetsReadyDelegate();
public delegate void UnPauseDelegate();
public delegate void HardButtonPressedEventHandler();
public delegate void RetrieveVenuesDelegate(FoursquareVenueList venueList);
public delegate void ShapshotTakenDelegate();
public delegate bool NotificationDelegate(object obj);
