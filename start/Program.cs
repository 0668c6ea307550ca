// The host, as Unity's player: it loads scene 0, then reads standard input, a command a line. "N keys..." holds the
// keys (left, right, jump) for N frames, "click TEXT" clicks a menu button, "show" prints the scene as the renderer
// stand-in would draw it. After each line it prints the state: level, player position, A/B/C levels, GUI texts.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
Scenes.Register();
Application.LoadLevel(0);
for (string line; (line = Console.ReadLine()) != null;)
{
	string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
	if (words.Length == 0)
	{
		continue;
	}
	if (words[0] == "click")
	{
		Engine.click = string.Join(" ", words.Skip(1));
		Engine.Step(1);
	}
	else if (words[0] == "show")
	{
		Show();
	}
	else
	{
		Engine.Step(int.Parse(words[0]), words.Skip(1).ToArray());
	}
	Console.WriteLine(State());
}

static void Show()
{
	foreach (GameObject shown in Engine.objects)
	{
		string line = $"{shown.name} at {shown.transform.position} scale {shown.transform.localScale} layer {shown.layer}";
		Animation animation = shown.GetComponent<Animation>();
		if (animation && animation.playing != null)
		{
			line += " clip " + animation.playing;
		}
		foreach (Renderer renderer in shown.components.OfType<Renderer>())
		{
			line += (renderer.enabled ? "" : " hidden") + string.Concat(renderer.material.values.Select(v => $" {v.Key} {v.Value}"));
		}
		foreach (AudioSource source in shown.components.OfType<AudioSource>())
		{
			line += $" {source.clip?.name} volume {source.volume:F2}";
		}
		Console.WriteLine(line);
	}
}

static string State()
{
	string state = "level " + Application.loadedLevel;
	GameObject player = GameObject.FindWithTag("Player");
	if (player)
	{
		Collector collector = player.GetComponent<Collector>();
		state += $" player {player.transform.position} A {collector.GetA():F3} B {collector.GetB():F3} C {collector.GetC():F3}";
	}
	return state + " gui [" + string.Join(", ", Engine.texts) + "]";
}
