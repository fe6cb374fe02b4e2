// The host's part: builds the scenes in code, as Unity's scene files would, runs frames and takes
// typed commands.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program {

	/// <summary>
	/// Ground blocks and the turret use this layer; Motu's mask is 1 &lt;&lt; 8 = 256.
	/// </summary>
	const int Ground = 8;

	/// <summary>
	/// Array order is the build index: Start 0, Level1 1, Level2 2.
	/// </summary>
	public static readonly (string name, Action build)[] Scenes = {
		("Start", BuildStart), ("Level1", () => BuildLevel(6)), ("Level2", () => BuildLevel(8))
	};

	// The scenes' event triggers and onClick wiring, by command and object name.
	static Dictionary<string, Action> wiring = new Dictionary<string, Action>();

	/// <summary>
	/// LoadScene only marks the scene pending: "wait 2" builds it at the end of its first frame and
	/// runs its Start calls in the second, so the first status shows music playing.
	/// </summary>
	public static void Main () {
		SceneManager.buildList = Scenes;
		SceneManager.LoadScene(0);
		Console.WriteLine(Run("wait 2"));
		string line;
		while((line = Console.ReadLine()) != null){
			Console.WriteLine(Run(line));
		}
	}

	/// <summary>
	/// Runs one command and answers with the status line, or with an error.
	/// </summary>
	public static string Run(string line){
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if(words.Length != 2){
			return "error: type down, up, click, wait or show, and one name or number";
		}
		string name = words[1];
		if(words[0] == "wait"){
			if(!int.TryParse(name, out int frames) || frames < 0){
				return "error: wait takes a number of frames";
			}
			// Each frame adds 0.02 s times timeScale, so "wait 50" is one second; at timeScale 0
			// Update still runs but physics does not.
			for(int i = 0; i < frames; i++){
				Engine.Frame();
			}
		}else if(words[0] == "show"){
			// First active match in creation order: "show Ground" gives the ledge.
			GameObject shown = GameObject.Find(name);
			if(shown == null){
				return "no active object is named " + name;
			}
			Vector3 p = shown.transform.position;
			Console.WriteLine($"{name}: position {p.x:0.00} {p.y:0.00}, z angle {Angle(shown.transform):0.0}, scale x {shown.transform.localScale.x}");
		}else if(words[0] == "down" || words[0] == "up" || words[0] == "click"){
			string error = null;
			// Input reaches the scene inside a frame, after the frame's Start calls.
			Engine.Frame(() => {
				// Prefab pop-ups are inactive, so a button is found only in an instantiated clone,
				// whose children keep their names.
				GameObject target = GameObject.Find(name);
				wiring.TryGetValue(words[0] + " " + name, out Action wired);
				if(target == null){
					error = "no active object is named " + name;
				}else if(words[0] == "click"){
					// Goes to the pointer handler, then the wiring, each if present; with neither,
					// nothing happens and no error is given.
					target.GetComponent<IPointerClickHandler>()?.OnPointerClick(new PointerEventData { selectedObject = target });
					wired?.Invoke();
				}else if(wired == null){
					// Controls are bare named objects, so down and up act only through wiring.
					error = name + " is not an on-screen control";
				}else{
					wired();
				}
			});
			if(error != null){
				return "error: " + error;
			}
		}else{
			return "error: unknown command " + words[0];
		}
		return Status();
	}

	/// <summary>
	/// Gives e.g. "Level1, Life &lt;text&gt;, CoinsLabel &lt;text&gt;, music playing"; a label with
	/// no active object is left out.
	/// </summary>
	static string Status(){
		string status = SceneManager.GetActiveScene().name;
		foreach(string label in new[] { "Life", "CoinsLabel" }){
			GameObject shown = GameObject.Find(label);
			if(shown != null){
				status += ", " + label + " " + shown.GetComponent<Text>().text;
			}
		}
		MusicPlayer player = UnityEngine.Object.FindObjectOfType<MusicPlayer>();
		// Stopped also when no MusicPlayer is active or a pop-up paused it.
		return status + ", music " + (player != null && player.music.isPlaying ? "playing" : "stopped");
	}

	/// <summary>
	/// A z-only turn is (0, 0, sin θ/2, cos θ/2), so doubling Atan2 gives θ: 90° has z = w ≈ 0.707,
	/// Atan2 45°, result 90.
	/// </summary>
	public static float Angle(Transform t){
		return 2 * (float)Math.Atan2(t.rotation.z, t.rotation.w) * Mathf.Rad2Deg;
	}

	/// <summary>
	/// A named object at (x, y) under its parent, with a box collider where a size is given.
	/// </summary>
	static GameObject Make(string name, float x, float y, GameObject parent = null, float width = 0, float height = 0, bool trigger = true){
		// Creation order is list order; a parent is always made before its children, which the
		// engine's one-pass destroy relies on.
		GameObject made = new GameObject(name);
		if(parent != null){
			made.transform.parent = parent.transform;
		}
		made.transform.localPosition = new Vector3(x, y, 0);
		// No width, no collider; colliders are triggers unless trigger is false.
		if(width > 0){
			BoxCollider2D box = made.AddComponent<BoxCollider2D>();
			box.size = new Vector2(width, height);
			box.isTrigger = trigger;
		}
		return made;
	}

	static void Music(){
		MusicPlayer player = Make("MusicPlayer", 0, 0).AddComponent<MusicPlayer>();
		player.music = player.gameObject.AddComponent<AudioSource>();
		// Each public AudioClip field gets a clip named after it, so CoinSound prints "sound:
		// coinClip".
		foreach(FieldInfo clip in typeof(MusicPlayer).GetFields().Where(f => f.FieldType == typeof(AudioClip))){
			clip.SetValue(player, new AudioClip(clip.Name));
		}
	}

	static void CoinTotal(GameObject label){
		label.AddComponent<Text>();
		label.AddComponent<NumberOfCoins>();
	}

	static void BuildStart(){
		Music();
		CoinTotal(Make("CoinsLabel", 0, 0));
		GameObject button = Make("Level1Button", 0, 0);
		button.AddComponent<AudioSource>();
		ButtonScript script = button.AddComponent<ButtonScript>();
		wiring["click Level1Button"] = () => script.LoadLevel("Level1");
	}

	static void BuildLevel(float spawnX){
		Music();
		Make("BoundryBottom", 20, -10, null, 100, 1).AddComponent<Boundry>();
		Make("BoundryTop", 20, 20, null, 100, 1).AddComponent<Boundry>();
		Make("BoundryLeft", -1, 5, null, 1, 40).AddComponent<Boundry>();
		Make("BoundryRight", 45, 5, null, 1, 40).AddComponent<Boundry>();
		// A ledge, a gap from 1 to 4, then the ground up to the right boundary.
		Make("Ground", 0.5f, -0.5f, null, 1, 1, false).layer = Ground;
		// Spans x 4 to 44; both grounds are solid with their top at y 0.
		Make("Ground", 24, -0.5f, null, 40, 1, false).layer = Ground;

		// Physics moves Motu by its Rigidbody2D using the MotuBody child's 1×2 box, whose bottom
		// starts at y 0, above the long ground for spawn x 6 or 8.
		GameObject motu = Make("Motu", spawnX, 1);
		motu.AddComponent<Rigidbody2D>();
		motu.AddComponent<AudioSource>();
		Motu hero = motu.AddComponent<Motu>();
		hero.jumpForce = 10;
		hero.groundRadius = 0.1f;
		hero.whatIsGrounded = new LayerMask { value = 1 << Ground };
		// World y 0: within groundRadius 0.1 plus the ground's half height 0.5 of its centre at y
		// -0.5.
		hero.groundPoints = new[] { Make("GroundPoint", -0.4f, -1, motu).transform, Make("GroundPoint", 0.4f, -1, motu).transform };
		// CheckPoint reacts only to this name.
		Make("MotuBody", 0, 0, motu, 1, 2, false).AddComponent<Animator>();
		Make("Pointer", 0, 2, motu).AddComponent<DirectionPointer>();
		wiring["down LeftButton"] = hero.MoveLeft;
		wiring["up LeftButton"] = () => { hero.ResetVelocityLeft(); hero.ResetMoveAni(); };
		wiring["down RightButton"] = hero.MoveRight;
		wiring["up RightButton"] = () => { hero.ResetVelocityRight(); hero.ResetMoveAni(); };
		wiring["down JumpButton"] = hero.Jump;
		wiring["up JumpButton"] = hero.JumpRest;

		CameraFollow follow = Make("Camera", spawnX, 1).AddComponent<CameraFollow>();
		// The private target field is set by reflection; this throws if it is renamed.
		typeof(CameraFollow).GetField("target", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(follow, motu);

		GameObject levelObjects = Make("LevelObjects", 0, 0);
		foreach(float x in new[] { 10f, 12f }){
			// No body on coins; MotuBody's body is enough for trigger messages.
			GameObject coin = Make("Coin", x, 1, levelObjects);
			coin.AddComponent<CircleCollider2D>().isTrigger = true;
			coin.AddComponent<Animator>();
			coin.AddComponent<AudioSource>();
			coin.AddComponent<Coins>();
		}
		GameObject heart = Make("Heart", 14, 1, levelObjects, 1, 1);
		heart.AddComponent<Animator>();
		heart.AddComponent<AudioSource>();
		heart.AddComponent<Heart>();
		Make("CheckPoint", 17, 1, levelObjects, 1, 2).AddComponent<CheckPoint>();
		GameObject enemy = Make("Enemy", 20, 1, levelObjects);
		enemy.AddComponent<Animator>();
		Make("EnemyTrigger", 0, 0, enemy, 1, 2).AddComponent<EnemyTrigger>();
		// Solid with its own body, so not a wall; over the gap at x 2 to 3 it falls to
		// BoundryBottom.
		GameObject brick = Make("InvisibleBrick", 2.5f, 5, levelObjects, 1, 1, false);
		brick.AddComponent<Rigidbody2D>();
		brick.AddComponent<InvisibleBrick>();

		GameObject bullet = Make("Bullet", 0, 0);
		bullet.AddComponent<Rigidbody2D>().gravityScale = 0.2f;
		bullet.AddComponent<CircleCollider2D>().radius = 0.25f;
		bullet.AddComponent<Bullet>();
		bullet.SetActive(false);
		GameObject turret = Make("Shooter", 28, 1, levelObjects, 1, 2);
		// Motu's ground test counts the turret though its box is a trigger.
		turret.layer = Ground;
		Shooter shooter = turret.AddComponent<Shooter>();
		shooter.bullet = bullet.GetComponent<Bullet>();
		shooter.bulletVelocity = new Vector2(-8, 0);
		// Spans x 22 to 26, short of the turret at 28.
		GameObject area = Make("ShootingArea", 24, 1, levelObjects, 4, 4);
		area.AddComponent<AudioSource>();
		ShootingArea shootingArea = area.AddComponent<ShootingArea>();
		shootingArea.shooter = shooter;
		shootingArea.timeNum = 2;
		shootingArea.repeatRate = 2;
		Make("Door", 35, 1, levelObjects, 1, 2).AddComponent<DoorEntry>();

		GameObject explode = Make("Explode", 0, 0);
		explode.AddComponent<Explode>();
		explode.SetActive(false);
		GameObject life = Make("Life", 0, 0);
		life.AddComponent<Text>();
		life.AddComponent<AudioSource>();
		life.AddComponent<LifeNumber>().explode = explode.GetComponent<Explode>();
		CoinTotal(Make("CoinsLabel", 0, 0));
		foreach(string control in new[] { "LeftButton", "RightButton", "JumpButton", "PauseBtn" }){
			Make(control, 0, 0);
		}

		GameObject wraperObject = Make("LosePopUpWraper", 0, 0);
		wraperObject.AddComponent<Animator>();
		LosePopUpWraper wraper = wraperObject.AddComponent<LosePopUpWraper>();
		wraper.losePopUp = PopUp("LosePopUp", "ResumeAgainBtn", "PlayBtn", "MenuBtn", "TitlePopUp", "TotalCoinsTitle");
		wraper.levelPopUp = PopUp("LevelPopUp", "NextBtn", "PlayBtn", "MenuBtn", "TitlePopUp", "TotalCoinsTitle");
		wraper.pausePopUp = PopUp("PausePopUp", "ResumeBtn", "PlayBtn", "MenuBtn", "TitlePopUp");
		wiring["click PauseBtn"] = wraper.Pause;
	}

	/// <summary>
	/// A pop-up prefab: kept inactive, with its buttons and titles as children.
	/// </summary>
	static LosePopUp PopUp(string name, params string[] parts){
		GameObject popUp = Make(name, 0, 0);
		foreach(string part in parts){
			GameObject made = Make(part, 0, 0, popUp);
			if(part.EndsWith("Btn")){
				made.AddComponent<AudioSource>();
				made.AddComponent<ButtonManger>();
			}else if(part == "TotalCoinsTitle"){
				CoinTotal(made);
			}
		}
		// Inactive, so the prefab gets no Start or Update and Find skips its children.
		popUp.SetActive(false);
		return popUp.AddComponent<LosePopUp>();
	}
}
