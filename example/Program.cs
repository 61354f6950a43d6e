// Plays the engine's part: builds the scenes and runs frames on typed lines (see README.md).
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
	public static void Main()
	{
		// Scenes are chosen by build index, 0 the menu and 1 the level; loading one clears all
		// objects before its method rebuilds them.
		SceneManager.scenes = new Action[] { Menu, Level };
		SceneManager.LoadScene(0);
		Application.quitting = false;
		// The loop's step writes an empty line after each printout, so printed scenes are
		// separated by a blank line. The loop stops at end of input or once quitting is set.
		for (string line; !Application.quitting && (line = Console.ReadLine()) != null; Console.WriteLine())
		{
			// This is looked up again for every line because loading a scene replaces all objects.
			// Level calls Menu, so buttons exist in both scenes.
			var buttons = GameObject.Find("buttons").GetComponent<LoadLevelUtil>();
			// "quit" gives null and one number loads that scene. Otherwise the numbers are
			// Horizontal, Vertical, mouse x, mouse y, Fire1 and frame count, so "0 0 0 10 1 9"
			// fires toward mouse (0, 10) for 9 frames.
			float[] v = line == "quit" ? null : Array.ConvertAll(line.Split(' '), float.Parse);
			if (v == null)
				buttons.ExitGame();
			else if (v.Length == 1)
				buttons.LoadLevel((int)v[0]);
			else
			{
				(Input.axes["Horizontal"], Input.axes["Vertical"], Input.mousePosition, Input.axes["Fire1"]) = (v[0], v[1], new(v[2], v[3], 0), v[4]);
				for (int frame = 0; frame < v[5]; frame++)
					GameObject.RunFrame();
			}
			foreach (GameObject o in GameObject.active)
				Console.WriteLine($"{o.name} {o.transform.position} {o.transform.eulerAngles.y:F0} {o.transform.localScale} {o.GetComponent<Text>()?.text}");
		}
	}

	static void Menu() => Make("buttons").AddComponent<LoadLevelUtil>();

	static void Level()
	{
		Make("ground", 0, -0.5f).AddComponent<Collider>().size = new(40, 1, 40);
		Make("wall", 2, 1, 10).AddComponent<Collider>().size = new(0.5f, 2, 3);
		Make("crate", -4, 0.5f, -4).AddComponent<Collider>().gameObject.AddComponent<Rigidbody>();
		// These start inactive, so they run nothing and don't print. Instantiate copies them into
		// new objects, which start active.
		GameObject explosion = Make("explosion"), projectile = Make("projectile"), panel = Make("gameOverPanel");
		explosion.AddComponent<Explosion>()._duration = 0.5f;
		explosion.activeSelf = projectile.activeSelf = panel.activeSelf = false;

		GameObject Tank(string name, float z)
		{
			var tank = Make(name, 0, 0.5f, z);
			var attack = tank.AddComponent<Attack>();
			// The pivot is 0.3 above a body at 0.5, giving a world y of 0.8. The spawn point is 1
			// ahead of the pivot and turns with it.
			attack.turretPivot = Make(name + ".turretPivot", 0, 0.3f, 0, tank);
			attack.attackSpawn = Make(name + ".attackSpawn", 0, 0, 1, attack.turretPivot);
			(attack.projectile, attack.explosion) = (projectile, explosion);
			return tank;
		}
		var player = Tank("playerCharacter", 0);
		player.tag = "Player";
		player.AddComponent<CharacterController>();
		var control = player.AddComponent<charControl>();
		control.gameOverPanel = panel;
		(control.healthText = player.AddComponent<Text>()).text = "Health: 100";
		var enemy = Tank("enemy", 10);
		enemy.AddComponent<Collider>();
		enemy.AddComponent<NavMeshAgent>().stoppingDistance = 2;
		var hunter = enemy.AddComponent<enemyController>();
		(hunter.deathExplosion, hunter.gameOverPanel) = (explosion, panel);
		var rig = Make("cameraRig").AddComponent<camController>();
		(rig.target, rig.trackingSpeed) = (player, 2);
		// The MainCamera tag lets Camera.main find it.
		Make("camera", 0, 20, 0, rig.gameObject).AddComponent<Camera>().gameObject.tag = "MainCamera";
		Menu();
	}

	static GameObject Make(string name, float x = 0, float y = 0, float z = 0, GameObject parent = null)
	{
		var made = new GameObject(name);
		(made.transform.parent, made.transform.localPosition) = (parent?.transform, new(x, y, z));
		return made;
	}
}
