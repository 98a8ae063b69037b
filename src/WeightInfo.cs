/// <summary>
/// 权重表: each key owns an inclusive range of numbers; GetWeightKey draws a number from 0 to the
/// highest max and returns the key whose range holds it.
/// </summary>
public class WeightInfo
{
	public class Weight
	{
		public int key;
		public int min;
		public int max;

		public Weight(int key, int min, int max)
		{
			this.key = key;
			this.min = min;
			this.max = max;
		}
	}

	private Weight[] weights;
	private int maxValue;

	public WeightInfo(Weight[] weights)
	{
		this.weights = weights;
		maxValue = 0;
		for (int i = 0; i < weights.Length; i++)
		{
			if (weights[i].max > maxValue)
			{
				maxValue = weights[i].max;
			}
		}
	}

	/// <summary>
	/// Returns the key whose range holds the drawn number, or the first key when no range does.
	/// </summary>
	public int GetWeightKey()
	{
		int seed = UnityEngine.Random.Range(0, maxValue + 1);
		for (int i = 0; i < weights.Length; i++)
		{
			if (seed >= weights[i].min && seed <= weights[i].max)
			{
				return weights[i].key;
			}
		}
		return weights[0].key;
	}
}
