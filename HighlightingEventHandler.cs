/*
 * Declares a delegate type for callbacks that take two boolean flags.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Any void method taking two bool parameters can be assigned to this delegate.
/// </summary>
public delegate void HighlightingEventHandler(bool state, bool zWrite);
