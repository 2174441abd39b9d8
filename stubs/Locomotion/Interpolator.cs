// Stand-in for the locomotion library's Interpolator base class, written for this project.

/// <summary>Turns a query point into one weight per sample point.</summary>
public abstract class Interpolator
{
	public float[][] samples;

	public Interpolator(float[][] samples)
	{
		this.samples = samples;
	}

	public abstract float[] Interpolate(float[] output, bool normalize);

	/// <summary>All the weight on the only sample, or on the sample equal to the query; null otherwise.</summary>
	public float[] BasicChecks(float[] output)
	{
		if (samples.Length == 1) return new float[] { 1 };
		for (int s = 0; s < samples.Length; s++)
		{
			bool same = samples[s].Length == output.Length;
			for (int i = 0; same && i < output.Length; i++) same = samples[s][i] == output[i];
			if (same)
			{
				float[] weights = new float[samples.Length];
				weights[s] = 1;
				return weights;
			}
		}
		return null;
	}
}
