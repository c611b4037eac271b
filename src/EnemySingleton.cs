using UnityEngine;

/// <summary>
/// A standard generic singleton pattern. 
/// Extend this class to create your own singleton.
/// </summary>
/// <typeparam name="Instance">Your singleton class</typeparam>
public class EnemySingleton<Instance> : MonoBehaviour
	where Instance : EnemySingleton<Instance>
{
	public static Instance instance;

	/// <summary>
	/// Whether this singleton has to be persistant across scenes.
	/// </summary>
	public bool	isPersistant;

	/// <summary>
	/// When persistent, the first instance survives scene loads and later duplicates are destroyed.
	/// When not persistent, the newest instance always replaces the static reference.
	/// </summary>
	public virtual void Awake () {
		if (isPersistant==true) {
			if (!instance) {
				instance = this as Instance;
			} else {
				DestroyObject (this.gameObject);
			}
			DontDestroyOnLoad (this.gameObject);
		}
		else
		{
			instance = this as Instance;
		}
	}
}
