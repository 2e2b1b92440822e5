// The start: does the host's part, as the engine would. It answers the connection check on this
// machine, builds the boot scene, steps frames at 60 a second, completes the remote settings fetch,
// answers the notice and consent panels as a user would, builds the menu when it loads, and prints
// what a player would see until the menu has opened.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
	/// <summary>Answers every request on 127.0.0.1 with the given status; returns the page's address.</summary>
	public static string Serve(int status = 200)
	{
		var free = new TcpListener(IPAddress.Loopback, 0);
		free.Start();
		string page = "http://127.0.0.1:" + ((IPEndPoint)free.LocalEndpoint).Port + "/";
		free.Stop();
		var listener = new HttpListener();
		listener.Prefixes.Add(page);
		listener.Start();
		new Thread(() =>
		{
			while (true)
			{
				HttpListenerResponse response = listener.GetContext().Response;
				response.StatusCode = status;
				response.OutputStream.Write("<html>connected</html>"u8);
				response.Close();
			}
		}) { IsBackground = true }.Start();
		return page;
	}

	public static GameObject Panel(string name)
	{
		var panel = new GameObject(name);
		panel.SetActive(false);
		return panel;
	}

	public static Init Boot(string page)
	{
		var init = new GameObject("Init").AddComponent<Init>();
		init.connectionPage = page;
		init.bar = new GameObject("bar").AddComponent<Image>();
		init.bar.transform.SetParent(Panel("barPanel").transform);
		init.FailedInternet = Panel("FailedInternet");
		init.gdpr = Panel("gdpr");
		init.internetNotif = Panel("internetNotif");
		return init;
	}

	public static MenuUI Menu()
	{
		var menu = new GameObject("MenuUI").AddComponent<MenuUI>();
		menu.start = new GameObject("start").AddComponent<Button>();
		menu.lButton = Panel("left").AddComponent<Button>();
		menu.choosePanel = new GameObject("choosePanel").transform;
		for (int i = 0; i < 12; i++)
			new GameObject("map" + i).transform.SetParent(menu.choosePanel);
		foreach (string button in new[] { "play", "onlin", "quit" })
			new GameObject("Text").AddComponent<Text>().transform.SetParent(new GameObject(button).transform);
		menu.mod = Panel("mod");
		menu.multPanel = Panel("multiplayer");
		menu.blk = new GameObject("black").AddComponent<Image>();
		menu.eliptext = new GameObject("ellipsis").AddComponent<Text>();
		return menu;
	}

	static void Main()
	{
		Init init = Boot(Serve());
		MenuUI menu = null;
		var shown = new HashSet<string>();
		string scene = null;
		float progress = 0;
		for (int frame = 1; menu == null || menu.blk.fadeAlpha != 0; frame++)
		{
			Engine.Frame(1 / 60f);
			if (frame == 60)
				RemoteSettings.Complete(true, 200, new Dictionary<string, bool> { ["Universal"] = false, ["Fnafabke"] = false, ["Granabke"] = false });
			foreach (string panel in new[] { "FailedInternet", "internetNotif", "gdpr", "barPanel", "mod", "multiplayer" })
				if (GameObject.Find(panel) != null && shown.Add(panel))
					Console.WriteLine("shows " + panel);
			if (init && init.loadProgress != progress)
				Console.WriteLine("loading " + (progress = init.loadProgress) + "%");
			if (init && init.internetNotif.activeSelf)
				init.internetNotif.SetActive(false);
			if (init && init.gdpr.activeSelf)
			{
				init.GDPRConsent("1");
				init.gdpr.SetActive(false);
			}
			if (SceneManager.loadedScene != scene)
			{
				Console.WriteLine("scene " + (scene = SceneManager.loadedScene) + " loads");
				if (scene == "Menu")
					menu = Menu();
			}
			if (frame > 60 * 60)
				throw new TimeoutException("the menu did not open");
		}
		Console.WriteLine("menu open, showing " + menu.choosePanel.Cast<Transform>().Single(t => t.gameObject.activeSelf).name);
	}
}
