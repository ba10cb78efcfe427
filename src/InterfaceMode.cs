/*
 * Lists the screens or states the user interface can be in.
 */
using UnityEngine;

public enum InterfaceMode
{
    None,
    MainMenu, 
    Settings,
    LevelSelect,
    MultiplayerSelect,
    Lobby,
    Game,
    GameMenu,
    Win,
    Loose
}
