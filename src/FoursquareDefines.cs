/*
 * String keys for reading Foursquare venue-search JSON: the response and meta envelope, the error
 * code and error type, and per-venue fields such as id, name, location coordinates, distance,
 * stats counts and categories.
 */
using UnityEngine;

public class FoursquareDefines
{
    public static readonly string RESPONSE = "response";

    public static readonly string META = "meta";
    public static readonly string CODE = "code";
    public static readonly string ERROR_TYPE = "errorType";
    /// <summary>
    /// Not a key but the errorType value that marks an exceeded request quota.
    /// </summary>
    public static readonly string QUOTA_ERROR_TYPE = "rate_limit_exceeded";

    public static readonly string VENUES = "venues";
    public static readonly string VENUE_ID = "id";
    public static readonly string VENUE_NAME = "name";
    public static readonly string LOCATION = "location";
    public static readonly string LONGITUDE = "lng";
    public static readonly string LATITUDE = "lat";
    public static readonly string DISTANCE = "distance";
    public static readonly string STATS = "stats";
    public static readonly string CHECKINS_COUNT = "checkinsCount";
    public static readonly string USERS_COUNT = "usersCount";
    public static readonly string CATEGORIES = "categories";
    /// <summary>
    /// Key of the boolean that flags a category as the venue's primary one.
    /// </summary>
    public static readonly string PRIMARY_CATEGORY = "primary"; /*boolean*/
}
