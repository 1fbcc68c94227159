/*
 * Serializable record of an event's name, award type, texture and availability.
 */
using UnityEngine;

[System.Serializable]
public class InternetSharingEvents
{
		public string EventName;
		public TypesOfFreeAwards typesoffreeawards;
		public Texture2D EventTexture;
		public bool IsAvailable;
}
