/*
 * Shows a volume level as a column of units by enabling the renderers of every unit up to a
 * computed index.
 */
using UnityEngine;

public class EqualizerBar : MonoBehaviour
{
	
	public float _VolumeLevel;
	public Vector2 _VolumeCutoffs = new Vector2  (0,1);
	private float mfVolumeWindow = 1;
	public GameObject[] _EqualizerUnits;
	public Equalizer _Equalizer;
	
	void Start ()
	{
		mfVolumeWindow = _VolumeCutoffs.y - _VolumeCutoffs.x;
	}

	public void setVolumeLevel( float pVolumeLevel ) 
	{
		_VolumeLevel = pVolumeLevel;
		
		float aNumber = _VolumeLevel - _VolumeCutoffs.x;
		if(aNumber<0) 
		{
			aNumber = 0;
		}
		if(aNumber > mfVolumeWindow )
		{
			aNumber = mfVolumeWindow;
		}
		
		if(_EqualizerUnits.Length == 0)
		{
			return;
		}
		// Example with cutoffs 0 to 1 and four units: a level of 0.3 gives (1 - 0.3) / 0.25 = 2.8,
		// which is cast to 2, so units 0 to 2 render; a level of 1 shows only unit 0.
		float aEquUnit = mfVolumeWindow / _EqualizerUnits.Length;
		int aRtnNumber = (int)((mfVolumeWindow-aNumber)/ aEquUnit);
		
		setEqualizerLevel(aRtnNumber);
	}
	
	private void setEqualizerLevel( int plevel)
	{
		for(int i=0; i < _EqualizerUnits.Length; i++) {
			if(i <= plevel) {
				_EqualizerUnits[i].GetComponent<Renderer>().enabled = true;
			} else {
				_EqualizerUnits[i].GetComponent<Renderer>().enabled = false;
			}  			
		}
	}
}
