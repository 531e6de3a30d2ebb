using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The engine's part at run time: touches, swipes, contacts, the back key and time, from typed
/// commands, and one line of what the game shows.
/// </summary>
public partial class GameScene
{
	/// <summary>Runs one command; returns an error, or "" when it ran.</summary>
	public string run(string command)
	{
		string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return "";
		float[] numbers = new float[words.Length - 1];
		bool numeric = true;
		for (int i = 1; i < words.Length; i++)
			numeric &= float.TryParse(words[i], NumberStyles.Float, CultureInfo.InvariantCulture, out numbers[i - 1]);
		switch (words[0])
		{
			case "tap": return words.Length == 2 ? tap(words[1]) : "usage: tap NAME";
			case "hit": return words.Length == 2 ? hit(words[1]) : "usage: hit NAME";
			case "show": return words.Length == 2 ? show(words[1]) : "usage: show NAME";
			case "swipe": return words.Length == 5 && numeric ? swipe(numbers) : "usage: swipe X1 Y1 X2 Y2";
			case "wait":
				if (words.Length != 2 || !numeric || numbers[0] < 0) return "usage: wait SECONDS";
				EngineHost.wait(numbers[0]);
				return "";
			case "key":
				if (words.Length != 2 || words[1] != "escape") return "usage: key escape";
				Input.keysHeld.Add(KeyCode.Escape);
				EngineHost.frame();
				Input.keysHeld.Remove(KeyCode.Escape);
				return "";
			default: return "unknown command " + words[0] + " (tap, hit, show, swipe, wait, key, quit)";
		}
	}

	/// <summary>A touch pressed and released on the object: its bound method, or its pointer handlers.</summary>
	string tap(string name)
	{
		GameObject target = GameObject.Find(name);
		if (target == null) return "nothing named " + name + " is shown";
		Collider2D touchCollider = target.GetComponent<Collider2D>();
		if (touchCollider != null && !touchCollider.enabled) return name + " takes no touches now";
		if (buttons.TryGetValue(target, out Action press))
		{
			press();
			EngineHost.frame();
			return "";
		}
		IPointerDownHandler down = target.GetComponent<IPointerDownHandler>();
		IPointerUpHandler up = target.GetComponent<IPointerUpHandler>();
		if (down == null && up == null) return name + " is not a button";
		PointerEventData touch = new PointerEventData { position = StateManager.instance.currentState.stateCamera.WorldToScreenPoint(target.transform.position) };
		Input.mousePosition = touch.position;
		if (down != null) down.OnPointerDown(touch);
		EngineHost.frame();
		if (up != null) up.OnPointerUp(touch);
		EngineHost.frame();
		return "";
	}

	/// <summary>A touch on the game view at screen point 1, dragged over five frames to point 2, then released.</summary>
	string swipe(float[] p)
	{
		Camera view = StateManager.instance.currentState.stateCamera;
		SwipeGesture gesture = view.GetComponent<SwipeGesture>();
		if (gesture == null || !gesture.gameObject.activeInHierarchy) return "no game view on this screen";
		PointerEventData touch = new PointerEventData { position = new Vector2(p[0], p[1]) };
		Input.mousePosition = touch.position;
		gesture.OnPointerDown(touch);
		EngineHost.frame();
		for (int i = 1; i <= 5; i++)
		{
			Input.mousePosition = new Vector3(p[0] + (p[2] - p[0]) * i / 5, p[1] + (p[3] - p[1]) * i / 5, 0);
			EngineHost.frame();
		}
		touch.position = Input.mousePosition;
		gesture.OnPointerUp(touch);
		EngineHost.frame();
		return "";
	}

	/// <summary>
	/// The ball touches the object: trigger messages for its trigger colliders, then collision
	/// messages and a bounce for its solid ones, to both sides; the contact ends a frame later.
	/// </summary>
	string hit(string name)
	{
		// With time stopped the engine steps no physics, so nothing can touch.
		if (Time.timeScale == 0) return "time is stopped";
		GameObject ball = CharacterManager.instance.inGameCurrentBallInstance;
		if (ball == null || !ball.activeInHierarchy) return "no ball in play";
		GameObject target = GameObject.Find(name) ?? GameObject.Find(name + "(Clone)");
		if (target == null) return "nothing named " + name + " is shown";
		List<Collider2D> touched = new List<Collider2D>(Array.FindAll(target.GetComponentsInChildren<Collider2D>(), c => c.enabled));
		if (touched.Count == 0) return name + " has no collider on";
		touched.Sort((a, b) => b.isTrigger.CompareTo(a.isTrigger));
		contact(ball, touched, "Enter2D");
		EngineHost.frame();
		contact(ball, touched, "Exit2D");
		EngineHost.frame();
		return "";
	}

	static void contact(GameObject ball, List<Collider2D> colliders, string phase)
	{
		foreach (Collider2D c in colliders)
		{
			if (c == null || !c.gameObject.activeInHierarchy || !ball.activeInHierarchy) continue;
			if (c.isTrigger)
			{
				c.gameObject.SendMessage("OnTrigger" + phase, ball.GetComponent<Collider2D>());
				ball.SendMessage("OnTrigger" + phase, c);
				continue;
			}
			c.gameObject.SendMessage("OnCollision" + phase, new Collision2D { gameObject = ball, rigidbody = ball.rigidbody2D });
			ball.SendMessage("OnCollision" + phase, new Collision2D { gameObject = c.gameObject, rigidbody = c.rigidbody2D });
			if (phase == "Enter2D") bounce(ball, c);
		}
	}

	/// <summary>Sends the ball away from the side of the collider it is on: its box's size decides which side.</summary>
	static void bounce(GameObject ball, Collider2D c)
	{
		Vector3 offset = ball.transform.position - c.transform.position;
		Vector2 half = c is BoxCollider2D box ? box.size / 2 : new Vector2(0.5f, 0.5f);
		Vector2 velocity = ball.rigidbody2D.velocity;
		if (Mathf.Abs(offset.x / half.x) > Mathf.Abs(offset.y / half.y)) velocity.x = Mathf.Sign(offset.x) * Mathf.Abs(velocity.x);
		else velocity.y = Mathf.Sign(offset.y) * Mathf.Abs(velocity.y);
		ball.rigidbody2D.velocity = velocity;
	}

	/// <summary>
	/// Prints one line about the object, shown or hidden: its position, and what its text, sprite,
	/// image, material and sound show; a disabled sprite or image is not drawn.
	/// </summary>
	string show(string name)
	{
		GameObject target = EngineHost.find(name) ?? EngineHost.find(name + "(Clone)");
		if (target == null) return "nothing named " + name + " is shown";
		string line = target.name + (target.activeInHierarchy ? " shown" : " hidden") + " at " + target.transform.position;
		Text text = target.GetComponent<Text>();
		if (text != null) line += " text=\"" + text.text + "\"";
		SpriteRenderer renderer = target.GetComponent<SpriteRenderer>();
		if (renderer != null) line += " sprite=" + nameOf(renderer.sprite) + (renderer.enabled ? "" : " (disabled)");
		Image image = target.GetComponent<Image>();
		if (image != null) line += " image=" + nameOf(image.sprite) + (image.enabled ? "" : " (disabled)");
		MeshRenderer meshRenderer = target.GetComponent<MeshRenderer>();
		if (meshRenderer != null) line += " material=" + nameOf(meshRenderer.material);
		AudioSource audio = target.GetComponent<AudioSource>();
		if (audio != null)
			line += string.Format(CultureInfo.InvariantCulture, " clip={0} volume={1:0.##} pitch={2:0.##}", nameOf(audio.clip), audio.volume, audio.pitch);
		Console.WriteLine(line);
		return "";
	}

	static string nameOf(UnityEngine.Object art) { return art == null ? "-" : art.name; }

	/// <summary>One line of what the game shows.</summary>
	public string status()
	{
		Helmet helmet = HelmetManager.instance.currentHelmet;
		GameObject ball = CharacterManager.instance.inGameCurrentBallInstance;
		string ballText = "ball=-";
		if (ball != null && ball.activeInHierarchy)
			ballText = "hp=" + ball.GetComponent<BallHpManagement>().hp + " ball=" + ball.transform.position + " v=" + ball.rigidbody2D.velocity;
		string line = string.Format(CultureInfo.InvariantCulture,
			"state={0} score={1:0.0} high={2:0.0} run={3} bank={4} platforms={5} helmet={6} L{7}/{8} world={9} {10} timeScale={11:0.00} net={12} version={13}",
			StateManager.instance.currentState.stateName, ScoreManager.instance.getScore(), ScoreManager.instance.getHighScore(),
			MoneyManager.instance.runMoney, MoneyManager.instance.bankMoney, PlatformsManager.instance.platformsLeft,
			helmet.helmetName, helmet.level, helmet.inGameLevel, WorldManager.instance.actualCurrentWorldNumber, ballText, Time.timeScale,
			NetworkInterface.status, OpenIABInterface.status);
		if (AudioSource.played.Count > 0) line += " sounds=" + string.Join(",", AudioSource.played);
		AudioSource.played.Clear();
		return line;
	}
}
