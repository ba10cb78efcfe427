using UnityEngine;

/// <summary>
/// The in-game HUD: the top-left text, and the end of the run in Win or Loose mode.
/// </summary>
public class UserInterface : MonoBehaviour {

    public static UserInterface Instance;
    public InterfaceMode Mode;
    public string LeftUpText = "";

    void Awake()
    {
        Instance = this;
    }

    public void Win()
    {
        Mode = InterfaceMode.Win;
    }

    public void Loose()
    {
        Mode = InterfaceMode.Loose;
    }

    void OnGUI()
    {
        GUI.Label(new Rect(10, 10, Screen.width / 2, 30), LeftUpText);
        if ((Mode == InterfaceMode.Win) || (Mode == InterfaceMode.Loose))
        {
            GUI.Label(new Rect(Screen.width / 2 - 50, Screen.height / 2 - 15, 100, 30), Mode.ToString());
        }
    }
}
