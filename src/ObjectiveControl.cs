using UnityEngine;
using System.Collections;

// Stage spawn counts and the objectives: three per objective level.
public class ObjectiveControl
{
	protected static ObjectiveControl instance;
	protected int mode;
	protected int scene;

	// Per objective level: mode and wave to clear, score and coins to reach in a run.
	protected static int[,] objectives = {
		{ 0, 3, 500, 100 },
		{ 0, 5, 1500, 300 },
		{ 0, 8, 3000, 600 },
		{ 1, 3, 5000, 1000 },
		{ 1, 6, 8000, 1500 },
		{ 1, 9, 12000, 2000 },
		{ 2, 3, 16000, 3000 },
		{ 2, 6, 20000, 4000 },
		{ 2, 9, 25000, 5000 },
		{ 2, 12, 30000, 6000 }
	};

	public static ObjectiveControl Instance() {
		if (instance == null)
			instance = new ObjectiveControl();
		return instance;
	}

	public virtual void GetLevel(int _mode, int _scene) {
		mode = _mode;
		scene = _scene;
	}

	public virtual Hashtable GetDataSpawn() {
		return new Hashtable { { "COUNT", 10 + 2 * scene + 5 * mode } };
	}

	// Row of the current objective level, or -1 when every level is cleared.
	protected virtual int Row() {
		int row = (int)UserData.Instance().data[USERDATAKEY.OBJECTIVELEVEL.ToString()] - 1;
		return row < objectives.GetLength(0) ? row : -1;
	}

	protected virtual void SetFlag(int index) {
		Hashtable flags = (Hashtable)UserData.Instance().data[USERDATAKEY.OBJECTIVE.ToString()];
		flags[UserData.OBJECTIVEKEY[index]] = true;
		UserData.Instance().Save();
	}

	// A won wave: the wave objective is met from its mode up.
	public virtual void CheckObjectiveStage(int _mode) {
		int row = Row();
		if (row >= 0 && _mode >= objectives[row, 0] && Control.sceneId + 1 >= objectives[row, 1])
			SetFlag(0);
	}

	public virtual void CheckObjective() {
		int row = Row();
		if (row < 0)
			return;
		if (Control.score >= objectives[row, 2])
			SetFlag(1);
		if (Control.coinGet >= objectives[row, 3])
			SetFlag(2);
	}

	// All three met: next level, flags cleared, the level's objective ball unlocked and shown.
	public virtual void CheckClearObjective() {
		Hashtable flags = (Hashtable)UserData.Instance().data[USERDATAKEY.OBJECTIVE.ToString()];
		for (int i = 0; i < 3; i++)
			if (!(bool)flags[UserData.OBJECTIVEKEY[i]])
				return;
		int row = Row();
		UserData.Instance().data[USERDATAKEY.OBJECTIVELEVEL.ToString()] = row + 2;
		for (int i = 0; i < 3; i++)
			flags[UserData.OBJECTIVEKEY[i]] = false;
		UserData.Instance().UnlockBallStyle(100 + row);
		UserData.Instance().Save();
		GameObject text = (GameObject)Object.Instantiate(Resources.Load("ObjectiveClearText"));
		ObjectiveClearText clearText = (ObjectiveClearText)text.GetComponent(typeof(ObjectiveClearText));
		if (clearText)
			clearText.Init(row, 100 + row);
	}
}
