/*
 * Keeps one LastInputOrigin component alive across scene loads and exposes a LastInput value
 * naming either the gamepad or the mouse.
 */
using UnityEngine;

public class LastInputOrigin : MonoBehaviour
{
	public enum eInputOrigin
	{
		Gamepad,
		Mouse
	}

	public LastInputOrigin.eInputOrigin LastInput { get; private set; }

	/// <summary>
	/// The first access to Instance runs this constructor, which builds a new GameObject carrying
	/// the component; StartScript touches Instance during startup so this happens then.
	/// </summary>
	static LastInputOrigin()
	{
		LastInputOrigin.Instance = new GameObject("LastInputOrigin").AddComponent<LastInputOrigin>();
	}

	public static LastInputOrigin Instance { get; private set; }

	/// <summary>
	/// Keeps the self-made GameObject from being destroyed when a new scene loads.
	/// </summary>
	private void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}

	private void Update()
	{
	}
}
