// The start. With no engine here, this does the engine's part and no more: it builds the level scene
// on the engine stand-in in stubs/, then runs it frame by frame on the player's actions, read from
// standard input one a line, and prints after each one what the screen shows.
// Its arguments, such as Bus=2 control=3 level=12, are the PlayerPrefs that the main menu stores.
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	static readonly string[] buttons = { "Pause", "resume", "next", "restart", "mainmenu" };
	public static gameplan plan;

	public static void Main(string[] args)
	{
		foreach (string arg in args)
		{
			string[] pref = arg.Split('=');
			PlayerPrefs.SetInt(pref[0], int.Parse(pref[1]));
		}
		BuildScene();
		Engine.Frame();
		System.Console.WriteLine(Report());
		string line;
		while (!Engine.quit && Engine.sceneRequested == null && (line = System.Console.ReadLine()) != null)
			System.Console.WriteLine(Act(line));
	}

	/// <summary>Builds the level scene the way the scene file holds it, and returns its gameplan.</summary>
	public static gameplan BuildScene()
	{
		Engine.NewScene();
		for (int bus = 1; bus <= 3; bus++)
			new GameObject("Bus" + bus).AddComponent<RCCCarControllerV2>();
		plan = new GameObject("gameplan").AddComponent<gameplan>();
		plan.playercam = new GameObject("Camera");
		plan.playercam.AddComponent<RCCCarCamera>();
		plan.lvlcomp = new GameObject("lvlcomp");
		plan.lvlfail = new GameObject("lvlfail");
		plan.PausePanel = new GameObject("PausePanel");
		plan.lvlcomp.SetActive(false);
		plan.lvlfail.SetActive(false);
		plan.PausePanel.SetActive(false);
		plan.controls = new GameObject("controls");
		plan.buttonleft = Child(plan.controls, "buttonleft");
		plan.buttonright = Child(plan.controls, "buttonright");
		plan.buttonleft.AddComponent<Image>();
		plan.buttonright.AddComponent<Image>();
		plan.timertext = new GameObject("timer").AddComponent<Text>();
		plan.Positiontransform = new Transform[30];
		for (int n = 1; n <= 30; n++)
		{
			GameObject level = new GameObject("level" + n);
			level.SetActive(false);
			typeof(gameplan).GetField(level.name).SetValue(plan, level);
			Transform spawn = Child(level, "spawn" + n).transform;
			spawn.position = new Vector3(n * 10, 0, n * 20);
			spawn.rotation = Quaternion.Euler(new Vector3(0, n * 12, 0));
			plan.Positiontransform[n - 1] = spawn;
			for (int k = 1; k <= 5; k++)
				Child(level, "Target" + k).AddComponent<Collider>();
			foreach (string zone in new[] { "comp", "BrakeZone" })
			{
				GameObject trigger = Child(level, zone);
				trigger.tag = zone;
				trigger.AddComponent<Collider>();
			}
		}
		new GameObject("StartApp").AddComponent<StartAppBackPlugin>();
		tyre decoration = new GameObject("decoration").AddComponent<tyre>();
		decoration.wheelTransform = new[] { Child(decoration.gameObject, "wheel1"), Child(decoration.gameObject, "wheel2") };
		return plan;
	}

	static GameObject Child(GameObject parent, string name)
	{
		GameObject child = new GameObject(name);
		child.transform.parent = parent.transform;
		return child;
	}

	/// <summary>
	/// Does one of the player's actions, lets the frames it takes pass, loads a scene that was asked
	/// for, and says what the screen shows then.
	/// </summary>
	public static string Act(string line)
	{
		string[] word = line.Trim().Split(' ');
		float seconds;
		KeyCode key;
		if (word.Length != 2)
			return "unknown action: " + line;
		if (word[0] == "wait" && float.TryParse(word[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
			Engine.Run(seconds);
		else if (word[0] == "enter" || word[0] == "stay")
		{
			GameObject other = GameObject.Find(word[1]);
			Collider collider = other == null ? null : other.GetComponent<Collider>();
			if (collider == null)
				return "no active trigger " + word[1];
			plan.gameObject.SendMessage(word[0] == "enter" ? "OnTriggerEnter" : "OnTriggerStay", collider);
			Engine.Frame();
		}
		else if (word[0] == "key" && System.Enum.TryParse(word[1], out key))
		{
			Engine.ReleaseKey(key);
			Engine.Frame();
		}
		else if (word[0] == "press" && System.Array.IndexOf(buttons, word[1]) >= 0)
		{
			// A tap is taken within a frame, and a scene load it asks for follows at that frame's end.
			typeof(gameplan).GetMethod(word[1]).Invoke(plan, null);
		}
		else
			return "unknown action: " + line;

		string load = "";
		if (Engine.sceneRequested is int)
		{
			BuildScene();
			Engine.Frame();
			load = " | scene loaded again";
		}
		else if (Engine.sceneRequested != null)
			load = " | scene " + Engine.sceneRequested + " asked for (no part of this code; the run ends)";
		return Report() + load + (Engine.quit ? " | app quits" : "");
	}

	static string Report()
	{
		Text timer = plan.timertext;
		string colour = timer.color.Equals(Color.red) ? "red" : timer.color.Equals(Color.blue) ? "blue" : "start colour";
		string panels = "";
		foreach (GameObject panel in new[] { plan.lvlcomp, plan.lvlfail, plan.PausePanel, plan.controls })
			if (panel.activeSelf)
				panels += " " + panel.name;
		bool arrows = plan.controls.activeSelf && plan.buttonleft.GetComponent<Image>().enabled;
		Transform car = plan.playercam.GetComponent<RCCCarCamera>().playerCar;
		string targets = "";
		for (int k = 1; k <= 5; k++)
		{
			GameObject target = (GameObject)typeof(gameplan).GetField("Target" + k).GetValue(plan);
			if (target != null && target.activeInHierarchy)
				targets += " " + k;
		}
		string unlocked = "";
		for (int n = 1; n <= 31; n++)
			if (PlayerPrefs.GetInt("Level" + n) == 1)
				unlocked += " Level" + n;
		return string.Format("timer {0} {1} | on:{2} | arrows {3} | timeScale {4} | camera on {5} at {6} {7}, wheel {8}"
			+ " | targets{9} | brakezone {10} | selectionopen {11} | unlocked{12} | interstitials {13}, back-key ads {14} | wheel1 {15}",
			timer.text, colour, panels, arrows ? "shown" : "hidden", Time.timeScale, car.gameObject.name, car.position,
			car.rotation, car.gameObject.GetComponent<RCCCarControllerV2>().steeringWheelControl ? "on" : "off",
			targets, gameplan.brakezone, PlayerPrefs.GetInt("selectionopen"), unlocked,
			AdsManager.Instance.shown, StartApp.StartAppWrapper.shown, GameObject.Find("wheel1").transform.rotation);
	}
}
