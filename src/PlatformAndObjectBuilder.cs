/*
 * Serializable pairing of an ApiSelektorScr platform value with a game object.
 */
using System;
using UnityEngine;
[Serializable]
public class PlatformAndObjectBuilder
{
    public ApiSelektorScr.Platforms ObjectPlatform;
    public GameObject ApiObject;
}
