using System;
using UnityEngine;


// This attribute will produce a sorted list for an enum in the Unity Editor Inspector.
[AttributeUsage(AttributeTargets.Field, AllowMultiple = false, Inherited = false)]
public sealed class EnumAlphabeticalSortedAttribute : PropertyAttribute {
    /// <summary>
    /// Enum type to list, with an optional delimiter shown in the list.
    /// </summary>
    public System.Type Type;
    public bool ShowDelimitter = true;
}
