using UnityEngine;

/// <summary>
/// 모노 싱글톤 : 단일 클래스
/// 해당 클래스를 상속받아 싱글톤 인스턴스로 만들 수 있다.
/// Singleton instance을 생성하는 Pattern
/// </summary>

public abstract class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T>{
	public static T instance;

	/// <summary>
	/// The instance is looked up in the scene rather than taken from this. Init then runs on
	/// whatever object was found.
	/// </summary>
	private void Awake() {
		// 인스턴스에 능력을 불러오고
		instance = FindObjectOfType(typeof(T)) as T;
		// 능력을 실행한다.
		instance.Init();
	}

	public virtual void Init() {
	}

	private void OnApplicationQuit() {
		// 초기화한다.
		instance = null;
	}
}
