/*
 * Declares a Unity component exposing one static method, callable without an instance.
 */
using UnityEngine;

public class iPhoneSpeaker : MonoBehaviour
{
	public static void ForceToSpeaker()
	{
	}
}
