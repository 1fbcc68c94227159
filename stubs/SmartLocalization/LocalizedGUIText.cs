// Stands in for the SmartLocalization plugin's LocalizedGUIText component (only its enabled flag is used).
using UnityEngine;

namespace SmartLocalization
{
	/// <summary>
	/// Marker component; the scripts only switch it off.
	/// </summary>
	public class LocalizedGUIText : MonoBehaviour
	{
	}
}
