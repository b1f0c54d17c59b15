/*
 * Animates a bar display and a material from the 14 spectrum bands that MainMenu exposes. Each
 * frame it tints mat from bands 0 and 2 and sets each bar's height to three times its band,
 * clamped to a range. Bars take their width and depth from bar 0.
 */
using UnityEngine;

public class LevelUIWave : MonoBehaviour {

	/// <summary>
	/// Needs at least 14 entries; entry i shows band i.
	/// </summary>
	public Transform[] samplesTransform;

	public Material mat;


	void Update () {

		// Red is fixed at 1, green follows band 0 and blue band 2, each clamped to 0..1; alpha is
		// kept. Each GetSpectrumValue call builds a new array.
		mat.color = new Color(1.0f, Clamp (GameManager.mainMenu.GetSpectrumValue()[0],0.0f,1.0f), Clamp(GameManager.mainMenu.GetSpectrumValue()[2],0.0f,1.0f), mat.color.a);

	   	// Height is band times 3, kept in 0.1..1.3: a band of 0.2 gives 0.6, 0.5 gives 1.5 capped
	   	// to 1.3, 0.01 gives 0.03 raised to 0.1.
	   	samplesTransform[0].localScale = new Vector3(samplesTransform[0].localScale.x, Clamp(GameManager.mainMenu.GetSpectrumValue()[0]*3.0f,0.1f,1.3f), samplesTransform[0].localScale.z);
		samplesTransform[1].localScale = new Vector3(samplesTransform[0].localScale.x, Clamp(GameManager.mainMenu.GetSpectrumValue()[1]*3.0f,0.1f,1.3f), samplesTransform[0].localScale.z);
		samplesTransform[2].localScale = new Vector3(samplesTransform[0].localScale.x, Clamp(GameManager.mainMenu.GetSpectrumValue()[2]*3.0f,0.1f,1.3f), samplesTransform[0].localScale.z);
		samplesTransform[3].localScale = new Vector3(samplesTransform[0].localScale.x, Clamp(GameManager.mainMenu.GetSpectrumValue()[3]*3.0f,0.1f,1.3f), samplesTransform[0].localScale.z);
		samplesTransform[4].localScale = new Vector3(samplesTransform[0].localScale.x, Clamp(GameManager.mainMenu.GetSpectrumValue()[4]*3.0f,0.1f,1.3f), samplesTransform[0].localScale.z);
		samplesTransform[5].localScale = new Vector3(samplesTransform[0].localScale.x, Clamp(GameManager.mainMenu.GetSpectrumValue()[5]*3.0f,0.1f,1.3f), samplesTransform[0].localScale.z);
		samplesTransform[6].localScale = new Vector3(samplesTransform[0].localScale.x, Clamp(GameManager.mainMenu.GetSpectrumValue()[6]*3.0f,0.1f,1.3f), samplesTransform[0].localScale.z);
		samplesTransform[7].localScale = new Vector3(samplesTransform[0].localScale.x, Clamp(GameManager.mainMenu.GetSpectrumValue()[7]*3.0f,0.1f,1.3f), samplesTransform[0].localScale.z);
		// Bars 8 and 9 cap at 0.45 instead of 1.3.
		samplesTransform[8].localScale = new Vector3(samplesTransform[0].localScale.x, Clamp(GameManager.mainMenu.GetSpectrumValue()[8]*3.0f,0.1f,0.45f), samplesTransform[0].localScale.z);
		samplesTransform[9].localScale = new Vector3(samplesTransform[0].localScale.x, Clamp(GameManager.mainMenu.GetSpectrumValue()[9]*3.0f,0.1f,0.45f), samplesTransform[0].localScale.z);

		samplesTransform[10].localScale = new Vector3(samplesTransform[0].localScale.x, Clamp(GameManager.mainMenu.GetSpectrumValue()[10]*3.0f,0.1f,1.3f), samplesTransform[0].localScale.z);
		samplesTransform[11].localScale = new Vector3(samplesTransform[0].localScale.x, Clamp(GameManager.mainMenu.GetSpectrumValue()[11]*3.0f,0.1f,1.3f), samplesTransform[0].localScale.z);
		samplesTransform[12].localScale = new Vector3(samplesTransform[0].localScale.x, Clamp(GameManager.mainMenu.GetSpectrumValue()[12]*3.0f,0.1f,1.3f), samplesTransform[0].localScale.z);
		samplesTransform[13].localScale = new Vector3(samplesTransform[0].localScale.x, Clamp(GameManager.mainMenu.GetSpectrumValue()[13]*3.0f,0.1f,1.3f), samplesTransform[0].localScale.z);


	}

	/// <summary>
	/// Returns max above the range, min below it, else the value; NaN fails both tests and comes
	/// back unchanged.
	/// </summary>
	float Clamp(float value, float min, float max)
	{
		float result =0;

		if(value>max)
		result = max;
		else
		if(value<min)
		result = min;
		else
			result = value;

		return result;
	}
}
