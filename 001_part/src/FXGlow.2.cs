using UnityEngine;

public partial class FXGlow {
	
	/// <summary>
	/// Samples per BlurQuad; DrawBlur batches them by texture unit.
	/// </summary>
	const int kBlurSamples = 8;
	
	/// <summary>
	/// Spreads the samples along the offset from (x1,y1) to (x2,y2); sample i is shifted by
	/// t = i/kBlurSamples of that offset and its colour goes from 'from' to 'to' by t to the
	/// power m_Falloff.
	/// </summary>
	void BlurQuad(float x1, float y1, float x2, float y2, Material mat, Color from, Color to, bool clear){
		BlurData[] blurs = new BlurData[kBlurSamples];
		for(int i = 0; i < kBlurSamples; i++){
			float t = (float)i / (float)kBlurSamples;
			float dx = Mathf.Lerp(x1, x2, t);
			float dy = Mathf.Lerp(y1, y2, t);
			Color c = Color.Lerp(from, to, Mathf.Pow(t, m_Falloff));
			// The unshifted coordinates are (0,0) - (1,1), as in DrawQuad.
			blurs[i] = new BlurData(dx, dy, 1.0f + dx, 1.0f + dy, c);
		}
		DrawBlur(blurs, mat, clear);
	}
}
