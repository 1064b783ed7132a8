/*
 * Creates one T per closed generic type on the first read of Instance; the lock ensures that
 * concurrent first reads create only one.
 */
namespace SyleRen
{
	/// <summary>
	/// 타입별 단일 인스턴스
	/// </summary>
	public static class SingletonWrapper<T> where T : new()
	{
		static readonly object lockObject = new object();
		static T instance;
		static bool isCreated;

		public static T Instance
		{
			get
			{
				lock (lockObject)
				{
					if (!isCreated)
					{
						instance = new T();
						isCreated = true;
					}
					return instance;
				}
			}
		}
	}
}
