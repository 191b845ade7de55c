/*
 * Declares a callback type that receives a URL string and a Unity AssetBundle.
 */
using UnityEngine;

public delegate void AssetLoaderEvent(string aURL, AssetBundle aBundle);
