using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

using ChartboostSDK;

public enum AppType
{
    /// <summary>
    /// Values are explicit, so the int form stays fixed.
    /// </summary>
    Sniper = 0,
    Wars = 1,
    Clash = 2
}

/// <summary>
/// Callback with no arguments and no result.
/// </summary>
public delegate void JumpDelegate();
