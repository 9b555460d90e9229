/*
 * Formats a time in seconds as two-digit seconds and hundredths, so that 5.25 gives 05:25.
 */
using UnityEngine;

public class Toolbox : MonoBehaviour {

    /* Displays time in SS:cS */
    public static string GetStringFromTime( float time )
    {
        System.TimeSpan timespan= System.TimeSpan.FromSeconds( time );
        return string.Format("{1:D2}:{2:D2}",timespan.Minutes,timespan.Seconds,timespan.Milliseconds/10);
    }
}
