/*
 * Holds two tasks; on Awake, each task whose pref "Zombie:Task" plus its index exists is replaced
 * by the parsed saved text, and any other task keeps its 1000-coin default.
 */
using System;
using UnityEngine;

// One free-coins task: its reward and the time it was last taken, saved as "reward|time".
[Serializable]
public class TaskData
{
	public int rewardCount = 1000;
	public int everyDayTime;

	public override string ToString() {
		return rewardCount + "|" + everyDayTime;
	}

	public static TaskData Parse(string text) {
		string[] parts = text.Split('|');
		TaskData task = new TaskData();
		task.rewardCount = int.Parse(parts[0]);
		// Both parts must parse as integers; text without a '|' has no parts[1] and throws.
		task.everyDayTime = int.Parse(parts[1]);
		return task;
	}
}

[Serializable]
public class TaskControl : MonoBehaviour
{
	public TaskData[] mtaskdata = { new TaskData(), new TaskData() };

	public virtual void Awake() {
		for (int i = 0; i < mtaskdata.Length; i++)
			if (PlayerPrefs.HasKey("Zombie:Task" + i))
				mtaskdata[i] = TaskData.Parse(PlayerPrefs.GetString("Zombie:Task" + i));
	}
}
