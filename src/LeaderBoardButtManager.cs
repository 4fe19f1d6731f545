using UnityEngine;

// The friends' ranking list, seen through the clip camera.
public class LeaderBoardButtManager : MonoBehaviour
{
	public static LeaderBoardButtManager instance;
	public int numOfFriend;

	public virtual void Awake() { instance = this; }

	public virtual void ActiveButtonListMask(string screen)
	{
		if (numOfFriend > 0) Clip.instance.OpenCam();
	}

	public virtual void CloseLeaderboard()
	{
		Clip.instance.CloseCam();
		Destroy(gameObject);
	}
}
