/*
 * Every _TimeInterval seconds, samples the AudioSource's 128-bin spectrum, reduces it to four
 * log-magnitude bands and six derived levels, and passes them to delegateFunction. Between
 * intervals Update only advances the timer. The same returnArray is reused, so a receiver that
 * keeps it sees it overwritten at the next interval.
 */
using UnityEngine;

public class SpectrumAnalyzer : MonoBehaviour
{
	public float _TimeInterval = 0.5f;
	
	public delegate void SpectrumAnalyzerDelegate(float[] volumeArr);

	public SpectrumAnalyzerDelegate delegateFunction;
	
	float freq1SetVariance = 0;
	float freq2SetVariance = 0;
	float freq3SetVariance = 0;
	float freq4SetVariance = 0;
	
	private float[] returnArray = new float[6];
	private float mfCount;
	
	void Start ()
	{
	}

	void Update ()
	{
		if(mfCount < _TimeInterval)
		{
			mfCount +=Time.deltaTime;
			return;
		}
		
		freq1SetVariance = 0;
		freq2SetVariance = 0;
		freq3SetVariance = 0;
		freq4SetVariance = 0;
		
		mfCount = 0;

		int length = 128;
		float[] rawSpectrum = GetComponent<AudioSource>().GetSpectrumData(length, 0, FFTWindow.BlackmanHarris);

		// Through i - 1 the loop reads bins 0 to 125. Values of i up to 32 give bins 0 to 31 for
		// band one, and so on, so band four sums 30 bins while every band is divided by 32 below.
		for (int i = 1; i < length - 1; i++)
		{
			float value = Mathf.Log(rawSpectrum[i - 1]);
			
			if( i <= (length/4) )
			{
				freq1SetVariance += value;
			} else if ( i <= (length/2) ) 
			{
				freq2SetVariance += value;
			} else if ( i <= ((3*length)/4) ) 
			{
				freq3SetVariance += value;
			} else if ( i <= (length/1) ) 
			{
				freq4SetVariance += value;
			}	
		}

		freq1SetVariance = freq1SetVariance/(length/4);
		freq2SetVariance = freq2SetVariance/(length/4);
		freq3SetVariance = freq3SetVariance/(length/4);
		freq4SetVariance = freq4SetVariance/(length/4);
		
		//Get Absolute Values.
		freq1SetVariance = Mathf.Abs(freq1SetVariance);
		freq2SetVariance = Mathf.Abs(freq2SetVariance);
		freq3SetVariance = Mathf.Abs(freq3SetVariance);
		freq4SetVariance = Mathf.Abs(freq4SetVariance);
		
		returnArray[0] = freq1SetVariance/(10);
		returnArray[1] = freq2SetVariance/(20);
		returnArray[2] = freq3SetVariance/(20);
		returnArray[3] = freq4SetVariance/(20);
		returnArray[4] = (freq2SetVariance - 5)/(10);
		returnArray[5] = (freq3SetVariance - 5)/(10);
		
		if(delegateFunction != null)
		{
			delegateFunction(returnArray);
		}
	}
}
