using System;

/// <summary>
/// Marks the settings data classes that the auto-code tool writes; the game itself does not read it.
/// </summary>
[AttributeUsage(AttributeTargets.Class)]
public class VALMEMEX_AutoCodeGeneratorAttribute : Attribute
{
}
