/*
 * Holds one global flag, true by default, shared statically across the whole application.
 */
using UnityEngine;


public static class singletonUtil
{
    public static bool isApplicationLive = true;
}
