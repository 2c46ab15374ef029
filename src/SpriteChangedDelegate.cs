/*
 * Delegate type for a handler given one Sprite, returning nothing.
 */
using UnityEngine;

public delegate void SpriteChangedDelegate(Sprite sprite);
