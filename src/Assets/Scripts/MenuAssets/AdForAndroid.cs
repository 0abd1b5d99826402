/*
 * Creates one ad wrapper up front and exposes it read-only as AppNext.
 */
using UnityEngine;

public class AdForAndroid
{
    public AdForAndroid()
    {
        AppNext = new AdAppNext();
    }

    public AdAppNext AppNext { get; private set; }
}
