/*
 * Maps each trick shot to its display label. None and any unlisted value throw
 * NotImplementedException, so callers must filter out None first, and a new TrickShot needs its
 * own case here.
 */
using System;

public static class TrickShotsNames{
    public static string GetName(TrickShot trickShot)
    {
        switch (trickShot)
        {
            case TrickShot.None:
                throw new NotImplementedException();
            case TrickShot.Clean:
                return "Clean Shot";
            case TrickShot.OffBoard:
                return "Off The Board";
            case TrickShot.High:
                return "High Shot";
            case TrickShot.BuzzBeater:
                return  "Buzzer Beater";
            case TrickShot.Upward:
                return "Upward Shot";
            case TrickShot.FastPace:
                return "Fast Pace";
            default:
                throw new NotImplementedException();
        }
    }
}
