/*
 * Initializes ChartBoostBinding once at scene start with the app id and signature constants.
 */
using UnityEngine;

public class ChartBoostStarter : MonoBehaviour {

    private const string CHARTBOOST_APP_ID = "YOUR_CHARTBOOST_APP_ID";
    private const string CHARTBOOST_APP_SIG = "YOUR_CHARTBOOST_APP_SIGNATURE";

	// Use this for initialization
	void Start () {
        ChartBoostBinding.init(CHARTBOOST_APP_ID, CHARTBOOST_APP_SIG);
	}
}
