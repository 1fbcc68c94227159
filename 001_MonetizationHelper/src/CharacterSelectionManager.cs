/*
 * Keeps one selected character among characterselect and saves each selection as an integer under
 * "CharacterSelected" plus the index. It also shows the selected character's avatar and name in
 * the UI.
 */
using UnityEngine;

[System.Serializable]
public class CharacterSelect
{
		public string ItemName;
		public string CharacterName;
		public bool isSelected;
		public Texture2D CharacterAvatar;
}


public class CharacterSelectionManager : MonoBehaviour 
{
		public CharacterSelect[] characterselect;
		public GameSaveManager gamesavemanager;
		private int Setcount = 1;
		
		/// <summary>
		/// Reads the saved flags: a stored 1 selects an entry, and any other value deselects it.
		/// </summary>
		void Start()
		{
				for(int i=0;i<characterselect.Length;i++)
				{
						if(gamesavemanager.UpdateIntDataInDevice("CharacterSelected"+i,1,true)==1)
						{
								characterselect[i].isSelected = true;
						}
						else
						{
								characterselect[i].isSelected = false;
						}
				}
		}
		

		
		/// <summary>
		/// Selects only the entry at index, saving 1 for it and 0 for every other entry. An
		/// out-of-range index leaves no entry selected.
		/// </summary>
		public void SelecteCharacter(int index)
		{
				for(int i=0;i<characterselect.Length;i++)
				{
						if(i != index)
						{
								characterselect[i].isSelected = false;
								gamesavemanager.UpdateIntDataInDevice("CharacterSelected"+i,0,false);			
						}
						else
						{
								characterselect[i].isSelected = true;
								gamesavemanager.UpdateIntDataInDevice("CharacterSelected"+i,1,false);
						}
				}
		}
		
		/// <summary>
		/// Uses the avatar for the background and for all four button states; if several entries
		/// are selected the last one wins.
		/// </summary>
		public void CheckCharacterSelected(GUITexture bgtexture,GUIItemButton itembutton,GUIText CharacterName)
		{
				for(int i=0;i<characterselect.Length;i++)
				{
						if(characterselect[i].isSelected == true)
						{
								bgtexture.texture = characterselect[i].CharacterAvatar;
								CharacterName.text = characterselect[i].CharacterName;
								itembutton._texNormalState = characterselect[i].CharacterAvatar;
								itembutton._texSelectedState = characterselect[i].CharacterAvatar;
								itembutton._texHoverState = characterselect[i].CharacterAvatar;
								itembutton._texDisabledState = characterselect[i].CharacterAvatar;
						}
				}
		}
}
