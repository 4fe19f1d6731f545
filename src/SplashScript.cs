using UnityEngine;

public class SplashScript : MonoBehaviour { }
