using System.Collections;
using UnityEngine;

// 가중치를 가진 후보 하나 (uid 와 뽑힐 비중)
public class RandomSource
{
	public int m_UID;
	public int m_RandomFactor;
}

public static class RandomUtil
{
	// arg_Sources (RandomSource) 에서 비중에 따라 하나를 뽑는다. arg_Total: 비중의 합
	public static RandomSource PickOne(int arg_Total, ArrayList arg_Sources)
	{
		int pick = Random.Range(0, arg_Total);
		foreach (RandomSource source in arg_Sources)
		{
			if (pick < source.m_RandomFactor)
				return source;
			pick -= source.m_RandomFactor;
		}
		return arg_Sources.Count > 0 ? (RandomSource)arg_Sources[arg_Sources.Count - 1] : null;
	}
}
