/*
 * Extension method that returns the index of the first valid sprite definition with the given
 * name, or −1 when none matches.
 */
using System;
using UnityEngine;

public static class tk2dHelper
{
    public static int FindSpriteId(this tk2dSpriteCollectionData collection, string spriteName)
    {
        return Array.FindIndex(collection.spriteDefinitions, (tk2dSpriteDefinition def) => def.Valid && def.name == spriteName);
    }
}
