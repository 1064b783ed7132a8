using System;

namespace SyleRen.TimeUtil
{
	/// <summary>
	/// 매 프레임 경과 시간으로 갱신되는 객체
	/// </summary>
	public interface IDeltaTimeUpdatable
	{
		void Update(TimeSpan deltaTime);
	}
}
