/*
 * Holds one AdForAndroid, which the static constructor creates the first time Ad is used.
 */
using UnityEngine;

public static class Ad
{
    static Ad()
    {
        ForAndroid = new AdForAndroid();
    }

    public static AdForAndroid ForAndroid { get; private set; }
}
