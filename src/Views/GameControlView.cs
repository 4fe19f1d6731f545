using UnityEngine;

// The play field: stage holder, spawner, cannon and ball, cameras, sound, pools and services.
public static partial class Views
{
	static GameObject GameControl()
	{
		GameObject root = new GameObject("GameControl");
		Obj("SceneControl", root);
		root.AddComponent<GameSceneControl>();

		CannonSpawn spawn = Add<CannonSpawn>("CannonSpawn", root);
		spawn.spawnPoints = new Transform[spawn.spawnSize];
		for (int i = 0; i < spawn.spawnPoints.Length; i++)
			spawn.spawnPoints[i] = At(Obj("SpawnPoint" + i, spawn.gameObject), i * 0.5f - 2.25f, -1.5f, 100).transform;

		ControlCannon cannon = Add<ControlCannon>("Cannon", root);
		cannon.ballPrefab = (GameObject)Resources.Load("Ball");
		cannon.ball = Ball();
		cannon.ball.transform.parent = cannon.transform;
		GameObject gauge = Obj("BallGauge", root);
		gauge.tag = "BallGauge";
		gauge.AddComponent<BallGauge>();

		Add<ObjectPool>("ObjectPool", root);
		Add<SpellContainner>("SpellContainner", root);
		Add<TaskControl>("TaskControl", root);
		Add<HuaWeiSdkManager>("HuaWeiSdkManager", root);

		Add<MoveCam>("MainCamera", root);
		GameObject ui = Obj("UICam", root);
		ui.AddComponent<Camera>().orthographicSize = 3;
		ui.AddComponent<UICam>();
		GameObject clip = Obj("Clip", root);
		clip.AddComponent<Camera>().enabled = false;
		clip.AddComponent<Clip>();

		SoundBank bank = Add<SoundBank>("SoundBank", root);
		bank.audioSource = bank.gameObject.AddComponent<AudioSource>();
		bank.sound = new AudioClip[43];
		for (int i = 0; i < bank.sound.Length; i++)
			bank.sound[i] = new AudioClip("sfx_" + i, 0.5f);
		Add<AudioSource>("MainAudioSource", root).gameObject.AddComponent<MainAudioSource>();
		return root;
	}

	// The kicked ball: the cannon's prefab; rounds destroy it by tag and the cannon makes a new one.
	static GameObject Ball()
	{
		GameObject ball = new GameObject("Ball");
		ball.tag = "Ball";
		ball.AddComponent<MeshRenderer>();
		ball.AddComponent<Ball>();
		return ball;
	}

	// A stage takes its asset's name, as a prefab does ("stage_01(Clone)" once instantiated).
	static GameObject Stage(string name)
	{
		GameObject stage = new GameObject(name);
		Obj("sky", stage);
		return stage;
	}

	static GameObject Enemy(string name, int point, int coin)
	{
		GameObject enemy = new GameObject(name);
		enemy.tag = "Enemy";
		Enemy e = enemy.AddComponent<Enemy>();
		e.point = point;
		e.coin = coin;
		e.boss = name.StartsWith("EnemyBoss");
		return enemy;
	}
}
