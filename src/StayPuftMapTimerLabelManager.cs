/*
 * Each frame, shows StayPuft's remaining cycle time as hours, minutes and seconds, padded to two
 * digits. Hours come from TimeSpan.Hours, so whole days drop out (0–23).
 */
using UnityEngine;

public class StayPuftMapTimerLabelManager : MonoBehaviour
{
    [SerializeField]
    private UILabel hoursLabel, minutesLabel, secondsLabel;
    

    private void Update()
    {
        System.TimeSpan time = System.TimeSpan.FromSeconds(
            StayPuftStats.Instance.TimeRemainingInCycle);
        
        hoursLabel.text = FormatTime(time.Hours);
        minutesLabel.text = FormatTime(time.Minutes);
        secondsLabel.text = FormatTime(time.Seconds);
    }
    
    private string FormatTime(int val)
    {
        // For example, 7 becomes "07" and 12 stays "12".
        if( val >= 10)
            return val.ToString();
        
        return "0"+val.ToString();
    }
}
