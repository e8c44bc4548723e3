/*
 * Counts a busted ghost only when the battle's location contains one of the configured names. Both
 * sides are upper-cased, so the match ignores case.
 */
using System;
using System.Linq;
using UnityEngine;

public class BustNGhostsAtLocationsMission : BustNGhostsMission
{
    [SerializeField]
    string[] bustingLocations = new String[] {"Hotel"};
    protected override void GhostBusted( BattleResultData battleResultData )
    {
       // This is a substring match: a location of "Grand Hotel Lobby" matches the entry "hotel".
       // The break means one battle adds at most one, even if several entries match.
       string location = battleResultData.GetValueWithKey( BattleResultData.BATTLE_CATEGORY_LOCATION ).ToString().ToUpper();
        foreach(string loc in bustingLocations)
        {
            if(location.Contains(loc.ToUpper()))
            {
                this.CurrentProgress ++;
                break;
            }
        }
    }
}
