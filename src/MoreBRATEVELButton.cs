/*
 * Opens the more-games web page when clicked.
 */
using UnityEngine;

public class MoreBRATEVELButton : MonoBehaviour {

    void OnClick() {
        BRATEVELShowWebPage.ShowMoreGames();
    }
}
