using System;
using UnityEngine;

/// <summary>
/// Editor-only marker: the inspector draws the Rect field as a region of the texture. It does
/// nothing at run time.
/// </summary>
[AttributeUsage(AttributeTargets.Field, AllowMultiple = false, Inherited = false)]
public sealed class TextureRectAttribute : PropertyAttribute {
}
