using UnityEngine;

/// <summary>
/// Screen sizes the interface is laid out in. A default button is a tenth of the screen each way.
/// </summary>
public static class Interface {

    public static Rect FullScreen
    {
        get { return new Rect(0, 0, Screen.width, Screen.height); }
    }

    public static float defaultButtonSizeX
    {
        get { return Screen.width * 0.1f; }
    }

    public static float defaultButtonSizeY
    {
        get { return Screen.height * 0.1f; }
    }
}
