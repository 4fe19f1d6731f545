/*
 * Logs a single marker line when the splash object starts.
 */
using UnityEngine;

public class SplashScript : MonoBehaviour
{
	public virtual void Start() { Debug.Log("[splash]"); }
}
