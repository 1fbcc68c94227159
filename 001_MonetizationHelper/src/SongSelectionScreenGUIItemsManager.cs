/*
 * Holds the inspector-assigned references for a song selection screen: buttons and toggles for the
 * in-game and Ipod players, textures that mark a player disabled or switch between play and pause,
 * and the text for the current song name.
 */
using System.Collections.Generic;
using UnityEngine;
using SmartLocalization;

public class SongSelectionScreenGUIItemsManager : GUIItemsManager
{

    public GUIToggleButton GameMusicPlayerToogleButtons;

    public List<GUIItemButton> GameMusicPlayerButton = new List<GUIItemButton>();

    public List<GUIItemButton> IpodMusicPlayerButton = new List<GUIItemButton>();
    public List<GUIToggleButton> IpodMusicPlayerToogleButtons = new List<GUIToggleButton>();

    public GUIItemButton GamePlayerDisableTexture;
    public GUIItemButton IpodPlayerDisableTexture;
    public GUITexture Gameplayer;
    public GUITexture Ipodplayer;

    public Texture NormalTexture;
    public Texture DisableTexture;

    public Texture2D PlayTexture;
    public Texture2D PauseTexture;

    public GUIItemButton PlayPauseButton;

    public GUIText SongName;
    string songname;

}
