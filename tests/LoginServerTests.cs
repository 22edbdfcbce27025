// The online pages and StatsWorld against the login server stand-in, started in this process.
using System;
using System.Net;
using System.Threading;
using UnityEngine;
using Xunit;

public class LoginServerTests
{
	static void Until(Func<bool> done)
	{
		for (int i = 0; i < 500 && !done(); i++) { EngineLoop.Step(0.02f); Thread.Sleep(10); }
		Assert.True(done());
	}

	static bool Shown(string kind, string text) { return GUI.LastPass.Exists(d => d.kind == kind && d.text == text); }

	[Fact]
	public void Register_then_login_refuses_a_wrong_password_and_accepts_the_right_one_then_StatsWorld_shows_points()
	{
		EngineLoop.Reset();
		int port = Game.FreePort();
		LoginServer server = new LoginServer(port);
		server.Start();
		try
		{
			GameInfo.urlHeader = "http://127.0.0.1:" + port + "/HopRace/";
			GameInfo.myGameData = new GameInfo.myGameData_data { name = "Froggy", onlineId = "", onlinePw = "" };
			// Prefabs: children of an inactive holder, so their clones wake and the originals do not.
			GameObject prefabs = new GameObject("Prefabs");
			prefabs.SetActive(false);
			GameObject[] pages = new GameObject[11];
			for (int i = 0; i < pages.Length; i++) { pages[i] = new GameObject("Page" + i); pages[i].transform.parent = prefabs.transform; }
			pages[6].name = "OnlineLogin";
			GameObject mark = new GameObject("RememberMark");
			mark.transform.parent = pages[6].transform;
			((OnlineLogin)pages[6].AddComponent(typeof(OnlineLogin))).rememberMark = mark;
			pages[7].name = "OnlineNew";
			pages[7].AddComponent(typeof(OnlineNew));
			MultiPlayerController mpc = (MultiPlayerController)new GameObject("_GameEngine").AddComponent(typeof(MultiPlayerController));
			mpc.Coms = new GameObject[0];
			mpc.Pages = pages;

			mpc.MenuSwitcher("onlineNew");
			EngineLoop.Step(0.02f);
			OnlineNew newPage = (OnlineNew)GameObject.Find("OnlineNew(Clone)").GetComponent(typeof(OnlineNew));
			newPage.newId = "frog1";
			newPage.newPw = "secret";
			mpc.MenuSwitcher("onlineNewBtn");
			Until(() => GameObject.Find("OnlineLogin(Clone)") != null);
			EngineLoop.Step(0.02f);
			OnlineLogin login = (OnlineLogin)GameObject.Find("OnlineLogin(Clone)").GetComponent(typeof(OnlineLogin));
			Assert.Equal("frog1", login.loginId);

			login.loginPw = "wrong";
			mpc.MenuSwitcher("onlineLoginBtn");
			Until(() => Shown("label", "Wrong ID or password"));
			Assert.NotNull(GameObject.Find("OnlineLogin(Clone)"));

			login.loginPw = "secret";
			mpc.MenuSwitcher("onlineRemember");
			mpc.MenuSwitcher("onlineLoginBtn");
			Until(() => GameObject.Find("Page8(Clone)") != null);
			Assert.Equal("frog1", GameInfo.myGameData.onlineId);
			Assert.Equal("secret", GameInfo.myGameData.onlinePw);
			Assert.Equal(0, GameInfo.onlinePoint);

			using (WebClient web = new WebClient())
				web.UploadString(GameInfo.urlHeader + "SetPoint.php", "login_hash=" + GameInfo.hashCode + "&onlineId=frog1&rank=0&players=4");
			GUISkin skin = new GUISkin();
			skin.customStyles = new GUIStyle[7];
			GameObject stats = new GameObject("StatsWorld");
			stats.SetActive(false);
			((StatsWorld)stats.AddComponent(typeof(StatsWorld))).menuSkin = skin;
			stats.SetActive(true);
			Until(() => GUI.LastPass.FindAll(d => d.kind == "button" && d.text == "frog1").Count == 2);
			Assert.Equal(2, GUI.LastPass.FindAll(d => d.kind == "button" && d.text == "3").Count);
		}
		finally { server.Stop(); }
	}
}
