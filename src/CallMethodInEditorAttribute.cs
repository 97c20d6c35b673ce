using System;
using UnityEngine;

/// <summary>
/// Editor-only marker: the inspector re-runs the component's setup when the field changes. It
/// does nothing at run time.
/// </summary>
[AttributeUsage(AttributeTargets.Field, AllowMultiple = false, Inherited = false)]
public sealed class CallMethodInEditorAttribute : PropertyAttribute {
}
